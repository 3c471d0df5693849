/*
 * Eight image buttons are compared with the Index pattern 0,2,1,0,0,3,3,2 on every click. There is
 * no guard for untouched buttons, because 0 is a valid value here. A match on an unsolved puzzle
 * sets SolvedPuzzle3, disables every button and calls Solved("open3").
 */
using System.Linq;
using UnityEngine;

public class Puzzle3 : PuzzleBase
{
    [SerializeField] SwitchButtonImage[] imageButtons;

    static readonly int[] Answer = {0, 2, 1, 0, 0, 3, 3, 2};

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
            return DataModel.HintPuzzle03;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            return DataModel.AdHintPuzzle03;
        }
    }

    public void OnImageButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return;
        }

        // Once SolvedPuzzle3 is true, clicks are still accepted but never trigger Solved again.
        if(!ViewModelBase.Data.SolvedPuzzle3)
        {
            if(imageButtons.Select(b => b.Index).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle3 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle3");
                Solved("open3");
            }
        }
    }
}
