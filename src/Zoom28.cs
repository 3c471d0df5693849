/*
 * Shows a scene with three tap areas, each leading to a closer view: index 1 to Zoom33, index 2 to
 * Zoom31 and index 0 to Zoom29. The getter layers overlays for an opened blind and a solved puzzle
 * 11. The hint points to the switch location until Data.SetSwitch is set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Zoom28 : SpotBase
{
    public override bool IsBackEnabled { get { return true; } }

    public override void Initialize()
    {
        base.Initialize();
        // The position in this list is the index Tap switches on.
        this.tapAres = new IList<Rect>[]
        {
            // 0:見てない状態
            new[]
            {
                new Rect(33.0f, 113.0f, 127.0f, 120.0f),
                new Rect(0.0f, 24.0f, 71.0f, 108.0f),
                new Rect(187.0f, 142.0f, 122.0f, 96.0f),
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
                    // Both overlays can show at once, added in this order: Zoom28_A, then
                    // Zoom28_B.
                    if (Data.OpenBlind) { subImages.Add(StateImages.Zoom28_A); }
                    if (Data.SolvedPuzzle11) { subImages.Add(StateImages.Zoom28_B); }
                    CurrentSubImages = subImages;
                    return StateImages.Zoom28;
            }
        }
    }

    // ヒント画像のインデックス
    public override int HintIndex { get { return (!Data.SetSwitch ? DataModel.HintSwitchLocation : base.HintIndex); } }

    public override bool Tap(Vector2 point, int item = -1)
    {
        // The first hit wins and edges are inclusive. Areas 0 and 1 overlap for x 33 to 71 and y
        // 113 to 132, so (50, 120) goes to Zoom29.
        var tapArea = this.tapAres[CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        // タップされていない場合
        if (tapArea == default) { return false; }

        // ゾーンで状態を返す
        var index = this.tapAres[CurrentState].IndexOf(tapArea);
        // Switches on the area index, not on CurrentState; every hit moves to a view and returns
        // true.
        switch (index)
        {
            // ブラインド
            case 1:
                ViewModels.Main.MoveSpot(States.Zoom33);
                return true;
            // 人間
            case 2:
                ViewModels.Main.MoveSpot(States.Zoom31);
                return true;
            // 車
            default:
                ViewModels.Main.MoveSpot(States.Zoom29);
                return true;
        }
    }
}
