/*
 * Shows a close-up that opens puzzle 10 and, once Data.SolvedPuzzle10 is set, hands out item 7
 * once. Item 7 is the item Zoom15 accepts to open its hole and then removes. The getter sets
 * CurrentState from SolvedPuzzle10, and Tap uses it to pick both the area set and the action.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom20 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        base.Initialize();
        // One area per state: index 0 before puzzle 10 is solved and index 1 after. Each list
        // holds a single area, so Tap needs no index.
        this.tapAres = new IList<Rect>[]
        {
            new[]
            {
                new Rect(113.0f, 222.0f, 262.0f, 146.0f),
            },
            // 1:パズル解いた状態
            new[]
            {
                new Rect(102.0f, 58.0f, 286.0f, 372.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            // Tap indexes tapAres with this value, so the getter must have run after
            // SolvedPuzzle10 last changed.
            CurrentState = (Data.SolvedPuzzle10 ? 1 : 0);

            var subImages = new List<int>();
            switch (CurrentState)
            {
                // 1:パズル解いた状態
                case 1:
                    // Overlay 63 is added once item 7 has been taken.
                    if (Data.GetItem7) { subImages.Add(StateImages.Zoom20_B); }
                    CurrentSubImages = subImages;
                    return StateImages.Zoom20_A;
                // 0:パズル解いてない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom20;
            }
        }
    }

    // タップ時処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        // Edges are inclusive. With a single area, any hit leads straight to the action for the
        // current state.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }

        // ゾーンで状態を返す
        switch (CurrentState)
        {
            // 1:パズル解いた状態
            case 1:
                // Granted once; later taps return false.
                if (!Data.GetItem7)
                {
                    Data.GetItem7 = true;
                    ViewModels.Main.AddItem(7);
                    ViewModels.Main.UpdateMainView();
                    return true;

                }

                break;

            // 0:パズル解いてない状態
            default:
                if (!Data.SolvedPuzzle10)
                {
                    // Selects puzzle 10 and redraws while the puzzle is unsolved.
                    ViewModels.Main.CurrentPuzzle = 10;
                    ViewModels.Main.UpdateMainView();
                    return true;

                }

                break;
        }

        return false;
    }
}
