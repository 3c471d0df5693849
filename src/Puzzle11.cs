/*
 * Keypad puzzle in which array positions 0 to 9 enter that digit, position 10 clears the entry and
 * position 11 submits it. The entered digits are shown in displayText. Submitting 1,0,3,8 on an
 * unsolved puzzle sets SolvedPuzzle11 and calls Solved. Any other submission plays the reset sound
 * and leaves the digits on screen until clear is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Puzzle11 : PuzzleBase
{
    [SerializeField] SwitchButtonImage[] imageButtons;
    [SerializeField] Text displayText;

    static readonly int[] Answer = {1, 0, 3, 8};
    List<int> input = new List<int>();

    public override void Initialize()
    {
        Buttons = imageButtons;
        foreach (var b in Buttons)
        {
            b.ClickEvent = OnImageButtonClicked;
        }
        Reset();
    }

    public override void Reset()
    {
        // Reset only clears the input, blanks the display and sets isLock to false.
        input.Clear();
        displayText.text = string.Empty;
        isLock = false;
    }

    public override int HintIndex
    {
        get
        {
            return ViewModelBase.Data.GetItem2 ? DataModel.HintPuzzle11 : DataModel.HintNeedsHint;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            if(ViewModelBase.Data.SeeHint8 && ViewModelBase.Data.GetItem2)
            {
                return DataModel.AdHintPuzzle11;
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

        // The keypad depends on array order: element n is digit n for 0 to 9, 10 is clear and 11
        // is submit; any other position, or -1, matches no case and is ignored.
        var n = Buttons.ToList().IndexOf(button);
        switch(n)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                // A fifth digit and any after it are dropped without a sound.
                if(input.Count < Answer.Length)
                {
                    input.Add(n);
                    // Example: pressing digits 1, 0 and 3 shows "103".
                    displayText.text = string.Join(string.Empty, input.Select(x => x.ToString()).ToArray());
                }
                break;
            case 10:
                Reset();
                break;
            case 11:
                // Submitting fewer than four digits plays the reset sound and keeps the partial
                // input.
                if(input.Count != Answer.Length)
                {
                    ViewModelBase.Sound.PlaySound("reset");
                    return;
                }

                // Once SolvedPuzzle11 is true, further submissions only play the reset sound.
                if(!ViewModelBase.Data.SolvedPuzzle11 && input.ToArray().SequenceEqual(Answer))
                {
                    ViewModelBase.Data.SolvedPuzzle11 = true;
                    InvokeAnalyticsEvent( "puzzle11");
                    Solved("paper");
                }
                else
                {
                    ViewModelBase.Sound.PlaySound("reset");
                }
                break;
        }
    }

}
