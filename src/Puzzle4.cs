/*
 * Letter puzzle that compares the Text of the buttons, in order, with R, U, S after each click.
 * The check runs only once every button has left Index 0, the value Reset gives them all. A match
 * on an unsolved puzzle sets SolvedPuzzle4, disables every button and calls Solved("open8"). A
 * wrong combination changes nothing.
 */
using System.Linq;
using UnityEngine;

public class Puzzle4 : PuzzleBase
{
    [SerializeField] SwitchButtonText[] abcButtons;

    static readonly string[] Answer = {"R", "U", "S"};

    public override void Initialize()
    {
        base.Initialize();
        Buttons = abcButtons;
        foreach (var b in Buttons)
        {
            b.ClickEvent = OnAbcButtonClicked;
        }
        Reset();
    }

   public override void Reset()
    {
        base.Reset();
        foreach (var b in abcButtons)
        {
            b.Index = 0;
        }        
    }

    public override int HintIndex
    {
        get
        {
            // The full hint requires both SolvedPuzzle9 and SeeHint13, while the ad hint below
            // needs only SolvedPuzzle9.
            if(ViewModelBase.Data.SolvedPuzzle9 && ViewModelBase.Data.SeeHint13)
            {
                return DataModel.HintPuzzle04;
            }
            return DataModel.HintNeedsHint;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            if(ViewModelBase.Data.SolvedPuzzle9)
            {
                return DataModel.AdHintPuzzle04;
            }
            return base.AdHintIndex;
        }
    }

    public void OnAbcButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return;
        }

        // Because Reset sets every Index to 0, each button must be turned at least once before any
        // comparison happens.
        if(abcButtons.Any(b => b.Index == 0))
        {
            return ;
        }

        if(!ViewModelBase.Data.SolvedPuzzle4)
        {
            if(abcButtons.Select(b => b.Text).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle4 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle4");
                Solved("open8");
            }
        }        
    }
}
