/*
 * Shows one close-up that starts closed and, once Data.OpenHole is set, shows an open view holding
 * two items that can be taken. The CurrentImageIndex getter sets CurrentState from OpenHole and
 * picks the base and overlay images. Tap then uses that CurrentState to choose the tap-area set
 * and the action. In the closed state, selecting item 7 starts OpenIterator, which plays a
 * two-step animation, sets OpenHole and removes item 7; with no item selected, Locked plays a
 * refusal message. The isOpening and isLock flags make Tap ignore input while either coroutine
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom15 : SpotBase
{
    /// <summary>
    /// True from the start of OpenIterator until just after OpenHole is set. The getter shows the
    /// animation overlays only while it is true, and Tap rejects taps meanwhile.
    /// </summary>
    private bool isOpening;
    /// <summary>
    /// Animation step that the getter reads while isOpening is true: 0 adds overlay Zoom15_A, 1
    /// adds Zoom15_B, and any other value adds none.
    /// </summary>
    private int openIndex;
    /// <summary>
    /// Tap ignores taps while this is true. Locked sets it, and sets it back to false when its message ends.
    /// Initialize, which the zoom redraw runs at its end, clears it too.
    /// </summary>
    private bool isLock;

    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        // base.Initialize runs first, then the animation fields and the lock go back to their idle
        // values.
        base.Initialize();
        this.isOpening = false;
        this.isLock = false;
        this.openIndex = 0;
        // One tap-area list per state, indexed by CurrentState. Index 0 holds the closed-view area
        // and index 1 the two open-view areas, whose order sets the index Tap switches on.
        this.tapAres = new IList<Rect>[]
        {
            new[]
            {
                new Rect(47.0f, 144.0f, 428.0f, 302.0f),
            },
            new[]
            {
                new Rect(249.0f, 284.0f, 94.0f, 101.0f),
                new Rect(172.0f, 276.0f, 82.0f, 96.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            // Tap indexes tapAres with this value, so it relies on the getter having run for the
            // current OpenHole. An open hole takes priority over any animation state.
            CurrentState = (Data.OpenHole ? 1 : 0);

            var subImages = new List<int>();
            switch (CurrentState)
            {
                // 1:開けた状態
                case 1:
                    // As in Zoom08, Zoom09 and Zoom38, an overlay is added once its item is
                    // taken: 49 after GetItem3, 50 after GetItem5.
                    if (Data.GetItem3) { subImages.Add(StateImages.Zoom15_D); }
                    if (Data.GetItem5) { subImages.Add(StateImages.Zoom15_E); }
                    CurrentSubImages = subImages;
                    return StateImages.Zoom15_C;
                // 0:開けてない状態
                default:

                    // 開く演出
                    if (isOpening)
                    {
                        switch (openIndex)
                        {
                            case 0:
                                subImages.Add(StateImages.Zoom15_A);
                                break;
                            case 1:
                                subImages.Add(StateImages.Zoom15_B);
                                break;
                            default:
                                break;
                        }
                    }
                    CurrentSubImages = subImages;
                    return StateImages.Zoom15;
            }
        }
    }

    // タップ処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        // 開く演出中か、ロック中か
        if (this.isOpening || this.isLock) { return false; }

        // Edges count as inside: a point hits when x ≤ px ≤ x+width and y ≤ py ≤ y+height. The
        // first matching area wins, so in the open state the point (250, 300) lies in both areas
        // and resolves to index 0.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }
        // The areas in each list are distinct, so IndexOf gives the matched area's position in its
        // list.
        var index = this.tapAres[CurrentState].IndexOf(tapArea);

        // 何番目の道具が選ばれているか
        var selectSceneItem = Data.OwnItemIndexs[ViewModels.Main.SelectItemIndex];

        // ゾーンで状態を返す
        switch (CurrentState)
        {

            // 1:開けた状態
            case 1:
                switch (index)
                {
                    // 新聞(右)
                    case 1:
                        // Each item can be taken once; after that the tap falls through to return
                        // false.
                        if (!Data.GetItem3)
                        {
                            Data.GetItem3 = true;
                            ViewModels.Main.AddItem(3);
                            ViewModels.Main.UpdateMainView();
                            return true;
                        }
                        break;
                    // かざぐるま
                    default:
                        if (!Data.GetItem5)
                        {
                            Data.GetItem5 = true;
                            ViewModels.Main.AddItem(5);
                            ViewModels.Main.UpdateMainView();
                            return true;
                        }
                        break;
                }

                break;

            // 0:開けてない状態
            default:
                // ペンチ
                if (ViewModels.Main.IsItemSelected && selectSceneItem == 7)
                {
                    // Selecting item 7 starts the opening sequence. The coroutine keeps running
                    // after Tap returns.
                    ViewModels.Main.StartCoroutine(OpenIterator());
                    return true;
                }

                // 道具が選ばれていない場合
                if (!ViewModels.Main.IsItemSelected)
                {
                    // With no item selected, the tap only plays the refusal sequence; OpenHole
                    // stays false.
                    ViewModels.Main.StartCoroutine(Locked());
                    return true;
                }

                // Any other selected item does nothing here, and Tap reports false.
                break;
        }

        return false;
    }

    // ロック中処理
    IEnumerator Locked()
    {
        // Set before anything yields, so taps arriving during the 2-second sound and the message
        // are dropped.
        this.isLock = true;

        ViewModels.Main.IsShowBaseUI = false;
        ViewModels.Main.UpdateMainView();

        Sound.PlaySound("scratch");
        yield return new WaitForSeconds(2);

        yield return ViewModels.Main.ShowingMessage("爪で開けようにもすべってひっかからない");

        this.isLock = false;

        ViewModels.Main.IsShowBaseUI = true;
    }

    // 開く演出
    IEnumerator OpenIterator()
    {
        // Hiding the base UI and setting isOpening before the first redraw makes that redraw show
        // overlay Zoom15_A.
        ViewModels.Main.IsShowBaseUI = false;
        this.isOpening = true;
        this.openIndex = 0;

        ViewModels.Main.UpdateMainView();

        Sound.PlaySound("knock");
        yield return new WaitForSeconds(2);

        // Second step: the redraw now shows overlay Zoom15_B in place of Zoom15_A.
        this.openIndex = 1;
        ViewModels.Main.UpdateMainView();

        Sound.PlaySound("switch2");
        yield return new WaitForSeconds(2);

        // OpenHole is set and item 7 removed before the redraw, so the getter switches to state 1
        // and the open image Zoom15_C. The waits add up to 2 + 2 + 1.5 = 5.5 seconds before the
        // message.
        Data.OpenHole = true;
        ViewModels.Main.RemoveItem(7);

        this.isOpening = false;
        ViewModels.Main.UpdateMainView();

        Sound.PlaySound("open1");
        yield return new WaitForSeconds(1.5f);

        // Taps are accepted again from the moment isOpening was cleared above, even while this
        // message is showing.
        yield return ViewModels.Main.ShowingMessage("この前人間が勉強してた「テコの原理」を使ってみた");
    }
}
