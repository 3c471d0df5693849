/*
 * Slot puzzle that uses inventory items. Three bar images each show a sprite from their own array,
 * chosen by the slot's value in input, where 0 means empty and 1 to 3 mean an item is placed.
 * Tapping a filled slot with no item selected returns that item to the inventory. Tapping with
 * item 4, 5 or 6 selected places that item and swaps out any item already there. When all three
 * slots are filled, 3,1,2 sets SetRus and calls Solved; any other fill plays the reset sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Puzzle13 : PuzzleBase
{
    [SerializeField] Image[] barImages;
    [SerializeField] Sprite[] bar1Images;
    [SerializeField] Sprite[] bar2Images;
    [SerializeField] Sprite[] bar3Images;
    /// <summary>
    /// Built in Initialize so that images[i] is the sprite array for bar i; it must exist before
    /// Reset draws the bars.
    /// </summary>
    List<Sprite[]> images;

    /// <summary>
    /// Each entry is 0 for an empty slot or the item index minus 3, so item 4 is stored as 1 and
    /// item 6 as 3.
    /// </summary>
    int[] input = new int[3];

    static readonly int[] Answer = {3, 1, 2};

    public override void Initialize()
    {
        base.Initialize();

        images = new List<Sprite[]>(){bar1Images, bar2Images, bar3Images};
        Reset();
    }

    public override void Reset()
    {
        base.Reset();

        input = new int[3];
        UpdateCoinImages();
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        // Leaving the puzzle asks the data model to reset the puzzle items, then refreshes the
        // main view's item list so the inventory on screen matches.
        ViewModelBase.Data.ResetPuzzleItems();
        ViewModelBase.ViewModels.Main.UpdateItemList();
    }

    void UpdateCoinImages()
    {
        for (int i = 0; i < barImages.Length; i++)
        {
            // barImages must not have more entries than images or input (three), and each sprite
            // array needs entries 0 to 3.
            barImages[i].sprite = images[i][input[i]];
        }
    }

    public override int HintIndex
    {
        get
        {
            if(ViewModelBase.Data.GetItem4 && ViewModelBase.Data.GetItem5 && ViewModelBase.Data.GetItem6)
            {
                return DataModel.HintPuzzle13;
            }
            return DataModel.HintNeedsItem;
        }
    }

    public override int AdHintIndex
    {
        get
        {
            if(ViewModelBase.Data.GetItem4 && ViewModelBase.Data.GetItem5 && ViewModelBase.Data.GetItem6)
            {
                return DataModel.AdHintPuzzle13;
            }
            return base.AdHintIndex;
        }
    }

    public void OnImageButtonClicked(int index)
    {
        // Once SetRus is true, every tap on a slot is ignored.
        if(isLock || ViewModelBase.Data.SetRus)
        {
            return ;
        }

        if(!ViewModelBase.ViewModels.Main.IsItemSelected)
        {
            switch(input[index])
            {
                case 1:
                case 2:
                case 3:
                    // Adding 3 turns a slot value back into an item index; for example, a slot
                    // value of 2 returns item 5.
                    ViewModelBase.ViewModels.Main.AddItem(input[index] + 3);
                    input[index] = 0;
                    UpdateCoinImages();
                    break;
                default:
                    ViewModelBase.ViewModels.Main.ShowTapEffect();
                    break;
            }
            return ;
        }
        else 
        {
            // SelectItemIndex is a position in OwnItemIndexs, which maps it to the item's own
            // index; only items 4 to 6 are accepted.
            var itemIndex = ViewModelBase.Data.OwnItemIndexs[ViewModelBase.ViewModels.Main.SelectItemIndex];
            if(itemIndex > 6 || itemIndex < 4)
            {
                ViewModelBase.ViewModels.Main.ShowTapEffect();
                return ;
            }

            ViewModelBase.Sound.PlaySound("set");
            switch(input[index])
            {
                case 1:
                case 2:
                case 3:
                    // The old item goes back to the inventory before the selected one is stored
                    // and removed from it; this swap branch returns before the answer check below.
                    ViewModelBase.ViewModels.Main.AddItem(input[index] + 3);
                    input[index] = itemIndex - 3;
                    ViewModelBase.ViewModels.Main.RemoveItem(input[index] + 3);
                    UpdateCoinImages();
                    return ;
                default:
                    input[index] = itemIndex - 3;
                    ViewModelBase.ViewModels.Main.RemoveItem(input[index] + 3);
                    UpdateCoinImages();
                    break;
            }
        }

        // Any slot still at 0 stops the check.
        if(input.Count(x => x < 1) > 0)
        {
            return ;
        }
        
        if(!ViewModelBase.Data.SetRus && input.ToArray().SequenceEqual(Answer))
        {
            ViewModelBase.Data.SetRus = true;
            Solved("tap");
        }
        else
        {
            ViewModelBase.Sound.PlaySound("reset");
        }
    }

    /// <summary>
    /// Hides the base UI for one second, then plays the given sound, switches CurrentPuzzle to 14,
    /// sets isLock to false, shows the UI again, updates the main view and deactivates this
    /// puzzle's object.
    /// </summary>
    public override System.Collections.IEnumerator UnlockIterator(string sound, params string[] messages)
    {
        ViewModelBase.ViewModels.Main.IsShowBaseUI = false;
        yield return new WaitForSeconds(1f);
        ViewModelBase.Sound.PlaySound(sound);
        ViewModelBase.ViewModels.Main.CurrentPuzzle = 14;
        isLock = false;
        ViewModelBase.ViewModels.Main.IsShowBaseUI = true;
        ViewModelBase.ViewModels.Main.UpdateMainView(false);
        gameObject.SetActive(false);
    }

}
