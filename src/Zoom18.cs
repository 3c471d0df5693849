/*
 * Shows a close-up that opens puzzle 8 and, once that is solved, offers two areas. One area opens
 * puzzle 9, or moves to Zoom19 after puzzle 9 is solved; the other moves to Zoom20. The getter
 * sets CurrentState from Data.SolvedPuzzle8, and Tap relies on it to choose the area set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom18 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        base.Initialize();
        // Index 0 is the unsolved set with one area, and index 1 is the solved set with two.
        this.tapAres = new IList<Rect>[]
        {
            new[]
            {
                new Rect(60.0f, 250.0f, 116.0f, 107.0f),
            },
            // 1:パズル解いた状態
            new[]
            {
                new Rect(73.0f, 217.0f, 162.0f, 88.0f),
                new Rect(54.0f, 290.0f, 200.0f, 96.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            CurrentState = (Data.SolvedPuzzle8 ? 1 : 0);

            var subImages = new List<int>();
            switch (CurrentState)
            {
                // 1:パズル解いた状態
                case 1:
                    // Both states share the base image Zoom18; solving puzzle 8 only adds overlay
                    // Zoom18_A.
                    subImages.Add(StateImages.Zoom18_A);
                    CurrentSubImages = subImages;
                    return StateImages.Zoom18;
                // 0:パズル解いてない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom18;
            }
        }
    }

    // タップ処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        // Edges are inclusive and the first hit wins. In the solved state the areas overlap for y
        // from 290 to 305, so (100, 300) counts as index 0, the puzzle 9 area.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }
        var index = this.tapAres[CurrentState].IndexOf(tapArea);

        // ゾーンで状態を返す
        switch (CurrentState)
        {
            // 1:パズル解いた状態
            case 1:
                switch (index)
                {
                    // 右下のエリア
                    case 1:
                        ViewModels.Main.MoveSpot(States.Zoom20);
                        return true;

                    default:
                        // The same area serves puzzle 9 until it is solved and the Zoom19 view
                        // afterwards; both branches report the tap as handled.
                        if (!Data.SolvedPuzzle9)
                        {
                            ViewModels.Main.CurrentPuzzle = 9;
                            ViewModels.Main.UpdateMainView();
                        }
                        else
                        {
                            ViewModels.Main.MoveSpot(States.Zoom19);
                        }
                        return true;
                }

            // 0:パズル解いてない状態
            default:
                // Opens puzzle 8 while it is unsolved; otherwise the tap returns false.
                if (!Data.SolvedPuzzle8)
                {
                    ViewModels.Main.CurrentPuzzle = 8;
                    ViewModels.Main.UpdateMainView();
                    return true;

                }
                break;
        }

        return false;
    }
}
