/*
 * Shows a view that marks Data.SeeHint2 whenever it is drawn, and moves to Zoom24 when its single
 * area is tapped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom21 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    // 初期化
    public override void Initialize()
    {
        base.Initialize();
        // Only state 0 has areas and the getter never assigns CurrentState, so Tap relies on
        // CurrentState being 0.
        this.tapAres = new IList<Rect>[]
        {
            // 0:見てない状態
            new[]
            {
                new Rect(0.0f, 222.0f, 230.0f, 179.0f),
            }
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            // Drawing this view is what records the hint as seen. The flag is set on every redraw,
            // not only the first.
            Data.SeeHint2 = true;

            var subImages = new List<int>();
            switch (CurrentState)
            {
                // 0:見てない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom21;
            }

        }
    }

    // タップ時処理
    public override bool Tap(Vector2 point, int item = -1)
    {
        // Edges count as inside; a tap outside the box from (0, 222) to (230, 401) returns false.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }

        // ゾーンで状態を返す
        switch (CurrentState)
        {
            // 0:見てない状態
            default:
                // No state or data check: any hit moves on.
                ViewModels.Main.MoveSpot(States.Zoom24);
                return true;
        }
    }
}
