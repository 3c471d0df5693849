/*
 * Shows a fixed view with no tap areas that marks Data.SeeHint11 each time it is drawn, as Zoom24
 * does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Zoom25 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    public override void Initialize()
    {
        base.Initialize();

        // Empty list: nothing in this view can be tapped.
        this.tapAres = new IList<Rect>[]
        {
            // 0:見てない状態
            new List<Rect>(),
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            Data.SeeHint11 = true;

            var subImages = new List<int>();
            switch (CurrentState)
            {

                // 0:見てない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom25;
            }
        }
    }
}
