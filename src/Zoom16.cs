/*
 * Shows a close-up holding puzzle 6. Before Data.SolvedPuzzle6 is set, one area opens the puzzle
 * and another plays a locked message; afterwards, one area hands out item 6 once. The getter sets
 * CurrentState from SolvedPuzzle6, and Tap uses it to pick the area set. isLock keeps Tap from
 * acting while Locked runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom16 : SpotBase
{
    /// <summary>
    /// Tap ignores taps while this is true. Locked sets it and clears it once its message has ended.
    /// Initialize, which the zoom redraw runs at its end, clears it too.
    /// </summary>
    private bool isLock;

    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        base.Initialize();
        this.isLock = false;
        // Index 0 of this array is used before the puzzle is solved and index 1 after. The order
        // within each list gives the index Tap switches on.
        this.tapAres = new IList<Rect>[]
        {
            // 0:パズル解いてない状態
            new[]
            {
                new Rect(223.0f, 159.0f, 223.0f, 144.0f),
                new Rect(143.0f, 259.0f, 230.0f, 103.0f),
            },
            // 1:解いた状態
            new[]
            {
                new Rect(4.0f, 372.0f, 169.0f, 130.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            // Tap indexes tapAres with this value, so it depends on the getter having run after
            // the last change to SolvedPuzzle6.
            CurrentState = (Data.SolvedPuzzle6 ? 1 : 0);

            var subImages = new List<int>();
            switch (CurrentState)
            {
                // 1:解いた状態
                case 1:
                    // Overlay 53 is added once item 6 has been taken.
                    if (Data.GetItem6) { subImages.Add(StateImages.Zoom16_B); }
                    CurrentSubImages = subImages;
                    return StateImages.Zoom16_A;
                // 0:パズル解いてない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom16;
            }
        }
    }

    // タップ処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        // ロック中か
        if (this.isLock) { return false; }

        // Edges count as inside and the first match wins: (300, 280) lies in both unsolved areas
        // and resolves to index 0, the puzzle.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }
        var index = this.tapAres[CurrentState].IndexOf(tapArea);

        // ゾーンで状態を返す
        switch (CurrentState)
        {
            // 1:解いた状態
            case 1:
                // Item 6 is granted once; later taps fall through and return false.
                if (!Data.GetItem6)
                {
                    Data.GetItem6 = true;
                    ViewModels.Main.AddItem(6);
                    ViewModels.Main.UpdateMainView();
                    return true;

                }

                break;

            // 0:パズル解いてない状態
            default:
                // 左上のエリア
                switch (index)
                {
                    // 左下のエリア
                    case 1:
                        // Only the lower area, index 1, plays the locked sequence, and it changes
                        // no game data.
                        ViewModels.Main.StartCoroutine(Locked());
                        return true;

                    default:
                        if (!Data.SolvedPuzzle6)
                        {
                            // Selects puzzle 6 on the main view model, then redraws.
                            ViewModels.Main.CurrentPuzzle = 6;
                            ViewModels.Main.UpdateMainView();
                            return true;

                        }
                        break;
                }

                break;
        }

        return false;
    }

    // ロック中処理
    IEnumerator Locked()
    {
        // Set before the first yield, so taps during the 2-second sound and the message are
        // ignored.
        this.isLock = true;

        ViewModels.Main.IsShowBaseUI = false;
        ViewModels.Main.UpdateMainView();

        Sound.PlaySound("locked");
        yield return new WaitForSeconds(2);

        yield return ViewModels.Main.ShowingMessage("鍵がかかっているようだ");

        this.isLock = false;

        // The base UI comes back only after the message has finished.
        ViewModels.Main.IsShowBaseUI = true;
    }    
}
