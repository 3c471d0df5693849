/*
 * Final letter puzzle that compares the Text of each button with B, L, U, E on every click, once
 * no button is left at Index 0. A match disables every button and calls Solved without a sound
 * name. The overridden UnlockIterator hides the base UI and back button, waits 1.5 seconds, plays
 * "unlock", clears the scene view model, sets isLock to false and shows the base UI again.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class Puzzle14 : PuzzleBase
{
    [SerializeField] SwitchButtonText[] abcButtons;

    static readonly string[] Answer = {"B", "L", "U", "E"};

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
            return DataModel.HintPuzzle14;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            return base.AdHintIndex;
        }
    }

    public void OnAbcButtonClicked(ISwitchButton button)
    {
        if(isLock)
        {
            return ;
        }

        if(abcButtons.Any(b => b.Index == 0))
        {
            return ;
        }

        // No saved solved flag is read or written here, so a match is acted on every time it
        // occurs while the puzzle is unlocked.
        if(abcButtons.Select(b => b.Text).ToArray().SequenceEqual(Answer))
        {
            foreach (var b in Buttons)
            {
                b.IsEnabled = false;
            }
            // The sound argument is null; the UnlockIterator below plays "unlock" itself and does
            // not use the sound it is given.
            Solved(null);
        }
    }

    public override IEnumerator UnlockIterator(string sound, params string[] messages)
    {
        ViewModelBase.ViewModels.Main.IsShowBaseUI = false;
        // The back button is hidden here and is not shown again in this iterator.
        ViewModelBase.ViewModels.Main.BackButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        ViewModelBase.Sound.PlaySound("unlock");
        ViewModelBase.ViewModels.Scene.Clear();
        isLock = false;
        ViewModelBase.ViewModels.Main.IsShowBaseUI = true;
        yield break;
    }

}
