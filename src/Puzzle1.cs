/*
 * Sequence puzzle in which each click on an image button records that button's 1-based position in
 * Buttons. After six clicks the record is compared with Answer. A match on an unsolved puzzle sets
 * SolvedPuzzle1, disables every button and calls Solved. Any other six-click record plays the
 * reset sound and calls Reset, which clears the record and sets each button's Index back to 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Puzzle1 : PuzzleBase
{
    [SerializeField] SwitchButtonImage[] imageButtons;

    /// <summary>
    /// Example: clicking the third, second, third, first, first and then second button records
    /// 3,2,3,1,1,2.
    /// </summary>
    static readonly int[] Answer = {3, 2, 3, 1, 1, 2};
    List<int> input = new List<int>();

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

    public override void Reset()
    {
        base.Reset();

        foreach (var b in imageButtons)
        {
            b.Index = 0;
        }

        input.Clear();
    }

    public override int HintIndex
    {
        get
        {
            return ViewModelBase.Data.SeeHint4 ? DataModel.HintPuzzle01 : DataModel.HintNeedsHint;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            return DataModel.AdHintPuzzle01;
        }
    }

    public void OnImageButtonClicked(ISwitchButton button)
    {
        if (isLock)
        {
            return;
        }

        // IndexOf gives a 0-based position, which is stored plus one; a button not in Buttons
        // gives -1 and is stored as 0.
        var n = Buttons.ToList().IndexOf(button);
        if (input.Count < Answer.Length)
        {
            input.Add(n + 1);
        }

        // Nothing is judged until exactly six entries exist.
        if (input.Count != Answer.Length)
        {
            return ;
        }

        // Once SolvedPuzzle1 is true, even a correct sequence takes the else branch and resets.
        if(!ViewModelBase.Data.SolvedPuzzle1 && input.ToArray().SequenceEqual(Answer))
        {
            ViewModelBase.Data.SolvedPuzzle1 = true;
            foreach (var b in Buttons)
            {
                b.IsEnabled = false;
            }

            InvokeAnalyticsEvent( "puzzle1");
            Solved("open8");
        }
        else
        {
            ViewModelBase.Sound.PlaySound("reset");
            Reset();
        }
    }
}
