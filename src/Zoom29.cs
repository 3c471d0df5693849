/*
 * Shows a view with one large tap area that moves to Zoom30; drawing it changes no game data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom29 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    public override void Initialize()
    {
        base.Initialize();
        // One area, x 18 to 475 and y 135 to 336, inclusive; only state 0 has areas.
        this.tapAres = new IList<Rect>[]
        {
            // 0:見てない状態
            new[]
            {
                new Rect(18.0f, 135.0f, 457.0f, 201.0f),
            },
        };
    }

    // 画像のインデックス
    public override int CurrentImageIndex
    {
        get
        {
            var subImages = new List<int>();
            switch (CurrentState)
            {

                // 0:見てない状態
                default:
                    CurrentSubImages = subImages;
                    return StateImages.Zoom29;
            }
        }
    }

    public override bool Tap(Vector2 point, int item = -1)
    {
        // Taps outside the area return false, so nothing moves.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }

        // ゾーンで状態を返す
        var index = this.tapAres[CurrentState].IndexOf(tapArea);
        // With only a default branch, any hit moves to Zoom30 whatever the index.
        switch (index)
        {
            default:
            {
                ViewModels.Main.MoveSpot(States.Zoom30);
                return true;
            }
        }
    }
}
