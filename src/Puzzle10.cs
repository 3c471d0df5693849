/*
 * Letter puzzle that compares the Text of each button, in array order, with A, R, K after every
 * click. The check only runs once no button is left at Index 0, which Reset sets on all of them. A
 * match on an unsolved puzzle sets SolvedPuzzle10, disables every button and calls Solved. A wrong
 * combination does nothing and leaves the letters as they are.
 */
using System.Linq;
using UnityEngine;

public class Puzzle10 : PuzzleBase
{
    [SerializeField] SwitchButtonText[] abcButtons;

    static readonly string[] Answer = {"A", "R", "K"};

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
            return DataModel.HintPuzzle10;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            // The puzzle-specific ad hint is returned only after SeeHint10, SeeHint11 and
            // SeeHint12 are all set; until then the base value is used.
            if(ViewModelBase.Data.SeeHint10 && ViewModelBase.Data.SeeHint11 && ViewModelBase.Data.SeeHint12)
            {
                return DataModel.AdHintPuzzle10;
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

        if(abcButtons.Any(b => b.Index == 0))
        {
            return ;
        }

        if (!ViewModelBase.Data.SolvedPuzzle10)
        {
            if (abcButtons.Select(b => b.Text).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle10 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle10");
                Solved("open8");
            }
        }
    }
}
