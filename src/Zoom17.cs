/*
 * Shows a close-up holding puzzle 7. Before Data.SolvedPuzzle7 is set, one area opens the puzzle
 * and another plays a locked message; afterwards, one area hands out item 1 once. The getter sets
 * CurrentState from SolvedPuzzle7, and Tap depends on it to choose the area set. isLock blocks
 * taps while Locked runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom17 : SpotBase
{
    /// <summary>
    /// Tap ignores taps while this is true. Locked sets it and clears it after its message.
    /// Initialize, which the zoom redraw runs at its end, clears it too.
    /// </summary>
    private bool isLock;

    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        base.Initialize();
        this.isLock = false;

        // Index 0 is the unsolved set and index 1 the solved set; the position in each list is the
        // index Tap switches on.
        this.tapAres = new IList<Rect>[]
        {
            // 0:パズル解いてない状態
            new[]
            {
                new Rect(170.0f, 56.0f, 178.0f, 133.0f),
                new Rect(175.0f, 0.0f, 171.0f, 85.0f),
            },
            // 1:解いた状態
            new[]
            {
                new Rect(196.0f, 120.0f, 122.0f, 110.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            // Tap reads CurrentState to index tapAres, so the getter must have run after
            // SolvedPuzzle7 last changed.
            CurrentState = (Data.SolvedPuzzle7 ? 1 : 0);

            var subImages = new List<int>();
            switch (CurrentState)
            {
                // 1:解いた状態
                case 1:
                    // Overlay 56 is added once item 1 has been taken.
                    if (Data.GetItem1) { subImages.Add(StateImages.Zoom17_B); }
                    CurrentSubImages = subImages;
                    return StateImages.Zoom17_A;
                // 0:パズル解いてない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom17;
            }
        }
    }

    // タップ処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        if (this.isLock) { return false; }

        // Edges are inclusive and the first hit wins. The two unsolved areas overlap for y from 56
        // to 85, so (200, 70) opens the puzzle, while (200, 40) reaches the locked area.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }
        var index = this.tapAres[CurrentState].IndexOf(tapArea);

        // ゾーンで状態を返す
        switch (CurrentState)
        {
            // 1:解いた状態
            case 1:
                // Item 1 is granted only once; later taps return false.
                if (!Data.GetItem1)
                {
                    Data.GetItem1 = true;
                    ViewModels.Main.AddItem(1);
                    ViewModels.Main.UpdateMainView();
                    return true;

                }
                break;

            // 0:パズル解いてない状態
            default:

                switch (index)
                {
                    case 1:
                        // The top strip, index 1, only plays the locked sequence; no data changes.
                        ViewModels.Main.StartCoroutine(Locked());
                        return true;

                    default:
                        if (!Data.SolvedPuzzle7)
                        {
                            // Selects puzzle 7 and redraws.
                            ViewModels.Main.CurrentPuzzle = 7;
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
        // Set before the first yield, so taps during the sound and the message are dropped.
        this.isLock = true;

        ViewModels.Main.IsShowBaseUI = false;
        ViewModels.Main.UpdateMainView();

        Sound.PlaySound("locked");
        yield return new WaitForSeconds(2);

        yield return ViewModels.Main.ShowingMessage("鍵がかかっているようだ");

        this.isLock = false;

        ViewModels.Main.IsShowBaseUI = true;
    }    
}
