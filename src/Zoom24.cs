/*
 * Shows a view that marks Data.SeeHint11 when drawn and moves to Zoom25 when its area is tapped;
 * Zoom25 sets the same flag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom24 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    public override void Initialize()
    {
        base.Initialize();
        // The same area as in Zoom22, x 362 to 492 and y 104 to 225, inclusive. Tap relies on
        // CurrentState being 0, the only index.
        this.tapAres = new IList<Rect>[]
        {
            // 0:見てない状態
            new[]
            {
                new Rect(362.0f, 104.0f, 130.0f, 121.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            // Set on every redraw, so seeing either this view or Zoom25 marks hint 11 as seen.
            Data.SeeHint11 = true;

            var subImages = new List<int>();
            switch (CurrentState)
            {

                // 0:見てない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom24;
            }

        }
    }

    // タップ時処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }

        // ゾーンで状態を返す
        switch (CurrentState)
        {
            // 0:見てない状態
            default:
                // Any hit moves to Zoom25 with no further check.
                ViewModels.Main.MoveSpot(States.Zoom25);
                return true;
        }
    }
}
