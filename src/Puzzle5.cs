/*
 * Code puzzle that uses text switch buttons showing digits. The code compares each button's Text
 * string, not its Index, with "1","8","7","2" once no button is left at Index 0. A match on an
 * unsolved puzzle sets SolvedPuzzle5, disables every button and calls Solved("open8"). Other
 * combinations do nothing.
 */
using System.Linq;
using UnityEngine;

public class Puzzle5 : PuzzleBase
{
    [SerializeField] SwitchButtonText[] abcButtons;

    static readonly string[] Answer = {"1", "8", "7", "2"};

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
            return DataModel.HintPuzzle05;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            // The puzzle-specific ad hint is offered only after SeeHint9 is set; until then the
            // base value is returned.
            if(ViewModelBase.Data.SeeHint9)
            {
                return DataModel.AdHintPuzzle05;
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

        if(!ViewModelBase.Data.SolvedPuzzle5)
        {
            if(abcButtons.Select(b => b.Text).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle5 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle5");
                Solved("open8");
            }
        }        
    }
}
