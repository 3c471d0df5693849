/*
 * Defines one room seen from four sides, states 0 to 3, which Left and Right rotate through in a
 * ring. For the current side it picks the background image and the overlay images from saved
 * puzzle flags, and reports hint and ad details. It maps a tap to a zoomed-in spot through
 * per-side lists of tap rectangles. Those lists are filled in Initialize and indexed by
 * CurrentState, so Tap relies on Initialize having run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Spot01 : SpotBase
{
    public Spot01()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        // Holds one list per side, in state order 0 to 3. Within a list, the position decides the
        // target in Tap, and an earlier rectangle wins where two overlap.
        this.tapAres = new IList<Rect>[]
        {
            new List<Rect>()
            {
                new Rect(1, 240, 122, 142),
                new Rect(100, 259, 267, 117),
                new Rect(330, 156, 182, 145),
            },
            new List<Rect>()
            {
                new Rect(145, 250, 87, 85),
                new Rect(0, 105, 123, 267),
                new Rect(225, 252, 181, 126),
            },
            new List<Rect>()
            {
                new Rect(233, 253, 76, 118),
                new Rect(0, 250, 121, 129),
                new Rect(156, 248, 155, 130),
                new Rect(338, 257, 147, 125),
            },
            new List<Rect>()
            {
                new Rect(0, 258, 175, 162),
                new Rect(1, 141, 152, 118),
                new Rect(433, 153, 79, 151),
                new Rect(105, 148, 344, 223),
            },
        };
    }

    public override int HintIndex
    {
        get
        {
            // On side 2, until the blind is open, the hint scope index from DataModel is offered
            // instead of the base value of -1.
            return this.CurrentState == 2 && !SpotBase.Data.OpenBlind
                ? DataModel.HintScope
                : base.HintIndex;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            return base.AdHintIndex;
        }
    }
    public override Rect NativeMovieAdArea
    {
        get
        {
            // Only side 3 reports an ad area; the other sides return the empty default rectangle.
            if (this.CurrentState == 3)
            {
                return new Rect(65, 421f, 80f, 45f);
            }
            return base.NativeMovieAdArea;
        }
    }

    public override int CurrentImageIndex
    {
        get
        {
            // Reading this property also empties both navigation histories and saves them, so Back
            // has nothing to pop while this room is shown.
            SpotBase.Data.SpotHistories.Clear();
            SpotBase.Data.StateHistories.Clear();
            SpotBase.Data.SaveHistories();

            var subImages = new List<int>();
            switch (this.CurrentState)
            {
                // Any unexpected state value is drawn as side 0.
                default:
                case 0:
                    // Viewing a side marks its hint as seen: side 0 sets SeeHint1, side 1 sets
                    // SeeHint3 and side 2 sets SeeHint2, while side 3 sets none.
                    SpotBase.Data.SeeHint1 = true;
                    if (SpotBase.Data.SolvedPuzzle1)
                    {
                        subImages.Add(StateImages.Spot01_1_A);
                    }
                    if (SpotBase.Data.SolvedPuzzle2)
                    {
                        subImages.Add(StateImages.Spot01_1_B);
                    }
                    if (SpotBase.Data.SolvedPuzzle3)
                    {
                        subImages.Add(StateImages.Spot01_1_C);
                    }
                    this.CurrentSubImages = subImages;
                    return StateImages.Spot01_1;
                case 1:
                    SpotBase.Data.SeeHint3 = true;
                    // At most one of the C, A or B overlays is added: when both puzzles are
                    // solved, C is shown alone instead of A plus B.
                    if (SpotBase.Data.SolvedPuzzle6 && SpotBase.Data.SolvedPuzzle7)
                    {
                        subImages.Add(StateImages.Spot01_2_C);
                    }
                    else if (SpotBase.Data.SolvedPuzzle6)
                    {
                        subImages.Add(StateImages.Spot01_2_A);
                    }
                    else if (SpotBase.Data.SolvedPuzzle7)
                    {
                        subImages.Add(StateImages.Spot01_2_B);
                    }

                    if (SpotBase.Data.SolvedPuzzle8)
                    {
                        subImages.Add(StateImages.Spot01_2_D);
                    }
                    if (SpotBase.Data.OpenHole)
                    {
                        subImages.Add(StateImages.Spot01_2_E);
                    }
                    this.CurrentSubImages = subImages;
                    return StateImages.Spot01_2;
                case 2:
                    SpotBase.Data.SeeHint2 = true;
                    if (SpotBase.Data.OpenBlind)
                    {
                        subImages.Add(StateImages.Spot01_3_A);
                    }
                    this.CurrentSubImages = subImages;
                    return StateImages.Spot01_3;
                case 3:
                    if (SpotBase.Data.OpenBlind)
                    {
                        subImages.Add(StateImages.Spot01_4_A);
                    }
                    this.CurrentSubImages = subImages;
                    return StateImages.Spot01_4;
            }
        }
    }

    public override bool Tap(Vector2 point, int item = -1)
    {
        // The hit test includes the edges, so rectangle (1, 141, 152, 118) covers x from 1 to 153
        // and y from 141 to 259. When nothing matches, FirstOrDefault returns the default empty
        // rectangle, so the comparison below means the tap missed.
        var tapArea = this.tapAres[this.CurrentState].FirstOrDefault(r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height);
        if (tapArea == default(Rect))
        {
            return false;
        }
        // Worked case on side 3: point (120, 200) misses index 0, whose y starts at 258, and hits
        // index 1 before the overlapping index 3, so it moves to Zoom34.
        var index = this.tapAres[this.CurrentState].IndexOf(tapArea);
        switch (this.CurrentState)
        {
            default:
            case 0:
                // Index 0 has no case of its own and falls to default; the same holds for the
                // first rectangle on every side.
                switch (index)
                {
                    case 1:
                        // Every zoom move passes state 0 and false, whereas Back passes the popped
                        // state and true.
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom05, 0, false);
                        return true;
                    case 2:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom10, 0, false);
                        return true;
                    default:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom01, 0, false);
                        return true;
                }
            case 1:
                switch (index)
                {
                    case 1:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom14, 0, false);
                        return true;
                    case 2:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom18, 0, false);
                        return true;
                    default:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom13, 0, false);
                        return true;
                }
            case 2:
                switch (index)
                {
                    case 1:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom22, 0, false);
                        return true;
                    case 2:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom24, 0, false);
                        return true;
                    case 3:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom26, 0, false);
                        return true;
                    default:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom21, 0, false);
                        return true;
                }
            case 3:
                switch (index)
                {
                    case 1:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom34, 0, false);
                        return true;
                    case 2:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom39, 0, false);
                        return true;
                    case 3:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom35, 0, false);
                        return true;
                    default:
                        SpotBase.ViewModels.Main.MoveSpot(States.Zoom28, 0, false);
                        return true;
                }
        }
    }

    public override bool IsLeftEnabled
    {
        get
        {
            return true;
        }
    }

    public override bool IsRightEnabled
    {
        get
        {
            return true;
        }
    }

    public override void Left()
    {
        // Adding 3 before the modulo steps back one side without going negative: 0 becomes 3, and
        // 3 becomes 2.
        this.CurrentState = (this.CurrentState + 3) % 4;
        SpotBase.ViewModels.Main.UpdateMainView(true, -1);
    }

    public override void Right()
    {
        this.CurrentState = (this.CurrentState + 1) % 4;
        SpotBase.ViewModels.Main.UpdateMainView(true, 1);
    }
}
