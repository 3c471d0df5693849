/*
 * Three image buttons must show Index 2, 1, 3. The check runs on each click as long as no more
 * than one button is still at 0. Solving sets SolvedPuzzle2, which Puzzle12's hint properties
 * read, disables every button and calls Solved("open3").
 */
using System.Linq;
using UnityEngine;

public class Puzzle2 : PuzzleBase
{

    [SerializeField] SwitchButtonImage[] imageButtons;

    static readonly int[] Answer = {2, 1, 3};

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
            return DataModel.HintPuzzle02;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            return DataModel.AdHintPuzzle02;
        }
    }

    public void OnImageButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return;
        }

        // With exactly one button at 0, the comparison still runs but cannot match, because Answer
        // has no 0.
        if(imageButtons.Count(b => b.Index == 0) > 1)
        {
            return ;
        }

        if(!ViewModelBase.Data.SolvedPuzzle2)
        {
            if(imageButtons.Select(b => b.Index).ToArray().SequenceEqual(Answer))
            {
                ViewModelBase.Data.SolvedPuzzle2 = true;
                foreach (var b in Buttons)
                {
                    b.IsEnabled = false;
                }

                InvokeAnalyticsEvent( "puzzle2");
                Solved("open3");
            }
        }
    }
}
