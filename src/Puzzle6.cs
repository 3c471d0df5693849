/*
 * Four image buttons are compared with the Index pattern 1,0,2,3 on every click. There is no check
 * for untouched buttons, because 0 is part of the answer. A match on an unsolved puzzle sets
 * SolvedPuzzle6, disables every button and calls Solved("open1").
 */
using System.Linq;
using UnityEngine;

public class Puzzle6 : PuzzleBase
{
    [SerializeField] SwitchButtonImage[] imageButtons;

    static readonly int[] Answer = {1, 0, 2, 3};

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
            return ViewModelBase.Data.SeeHint7 ? DataModel.HintPuzzle06 : DataModel.HintNeedsHint;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            // The puzzle-specific ad hint is returned only while SeeHint7 is false, while
            // HintIndex gives the puzzle hint only once SeeHint7 is true.
            if(ViewModelBase.Data.SeeHint7)
            {
                return base.AdHintIndex;
            }
            return DataModel.AdHintPuzzle06;
        }
    }

    public void OnImageButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return;
        }

        if(!ViewModelBase.Data.SolvedPuzzle6)
        {
            if(imageButtons.Select(b => b.Index).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle6 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle6");
                Solved("open1");
            }
        }
    }
}
