/*
 * Three image buttons are checked against the Index sequence 5,2,1 on each click, as long as no
 * more than one of them is still at 0. A match on an unsolved puzzle sets SolvedPuzzle12, disables
 * every button and calls Solved. A mismatch does nothing and keeps the current positions.
 */
using System.Linq;
using UnityEngine;

public class Puzzle12 : PuzzleBase
{
    [SerializeField] SwitchButtonImage[] imageButtons;

    static readonly int[] Answer = {5, 2, 1};

    public override void Initialize()
    {
        base.Initialize();

        Buttons = imageButtons;
        foreach (var b in Buttons)
        {
            b.ClickEvent = OnImageButtonClicked;
        }
        Reset();
    }


    public override int HintIndex
    {
        get
        {
            // Both the hint and the ad hint depend on SolvedPuzzle2, which Puzzle2 sets.
            return ViewModelBase.Data.SolvedPuzzle2 ? DataModel.HintPuzzle12 : DataModel.HintNeedsHint;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            if(ViewModelBase.Data.SolvedPuzzle2)
            {
                return DataModel.AdHintPuzzle12;
            }
            return base.AdHintIndex;
        }
    }

    public void OnImageButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return ;
        }

        // With exactly one button at 0, the comparison still runs but cannot match, because Answer
        // contains no 0.
        if(imageButtons.Count(b => b.Index == 0) > 1)
        {
            return ;
        }

        if(!ViewModelBase.Data.SolvedPuzzle12)
        {
            if(imageButtons.Select(b => b.Index).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle12 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }
                
                InvokeAnalyticsEvent( "puzzle12");
                Solved("open8");
            }
        }

    }
}
