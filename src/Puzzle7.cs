/*
 * Five image buttons are compared with the Index pattern 2,3,1,0,2 on every click, with no check
 * for untouched buttons since 0 is part of the answer. A match on an unsolved puzzle sets
 * SolvedPuzzle7, disables every button and calls Solved("open1").
 */
using System.Linq;
using UnityEngine;

public class Puzzle7 : PuzzleBase
{
    [SerializeField] SwitchButtonImage[] imageButtons;

    static readonly int[] Answer = {2, 3, 1, 0, 2};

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
            return DataModel.HintPuzzle07;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            // The puzzle-specific ad hint depends on SolvedPuzzle1, which Puzzle1 sets; otherwise
            // the base value is used.
            if(ViewModelBase.Data.SolvedPuzzle1)
            {
                return DataModel.AdHintPuzzle07;
            }
            return base.AdHintIndex;
        }
    }

    public void OnImageButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return;
        }

        if(!ViewModelBase.Data.SolvedPuzzle7)
        {
            if(imageButtons.Select(b => b.Index).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle7 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle7");
                Solved("open1");
            }
        }
    }
}
