/*
 * Shows a single fixed close-up with no tap areas, and supplies a hint that depends on whether
 * puzzle 4 is solved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Zoom19 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        base.Initialize();
        // An empty list for state 0, so any hit test here finds no area.
        this.tapAres = new IList<Rect>[]
        {
            // 0:パズル解けてない状態
            new List<Rect>(),
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            var subImages = new List<int>();
            // The switch has only a default branch, so the image is Zoom19_A whatever CurrentState
            // holds.
            switch (CurrentState)
            {
                // 0:パズル解けてない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom19_A;
            }
        }
    }

    // ヒント画像のインデックス
    public override int HintIndex { get { return (!Data.SolvedPuzzle4 ? DataModel.HintRus : base.HintIndex); } }
}
