/*
 * Base for every spot the player can view. It holds the current side, the overlay image list and
 * the tap rectangles, and writes side and overlay changes through to the shared data model. Its
 * static sound, data and view-model references are shared by all spots. They must be assigned
 * before any spot changes state or goes back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public abstract class SpotBase
{
    protected IList<Rect>[] tapAres;
    private int currentState;
    private List<int> currentSubImages;

    public static ViewModelLocator ViewModels { get; set; }

    public static SoundMixer Sound { get; set; }

    public static DataModel Data { get; set; }

    protected SpotBase()
    {
        // One empty list gives state 0 a tap area, so CurrentTapAres works in spots that do not
        // fill in their own lists.
        this.tapAres = new IList<Rect>[] { new List<Rect>() };
        this.currentSubImages = new List<int>();
    }

    public virtual void Initialize()
    {
    }

    public virtual void Uninitialize()
    {
    }

    public virtual int CurrentImageIndex { get; private set; }

    public virtual IList<Rect> CurrentTapAres
    {
        get
        {
            return this.tapAres[this.CurrentState];
        }
    }

    public virtual int CurrentState
    {
        get
        {
            return this.currentState;
        }
        set
        {
            // Setting the same value skips the write to Data, so a spot that starts at 0 and is
            // set to 0 records nothing.
            if (this.currentState == value)
            {
                return;
            }
            this.currentState = value;
            SpotBase.Data.CurrentSpotState = value;
        }
    }

    public virtual List<int> CurrentSubImages
    {
        get
        {
            return this.currentSubImages;
        }
        set
        {
            // Compares references, so assigning a new list always writes through to Data. Changing
            // the held list in place never reaches Data through this setter.
            if (this.currentSubImages == value)
            {
                return;
            }
            this.currentSubImages = value;
            SpotBase.Data.CurrentSubImages = value;
        }
    }

    public virtual Rect NativeMovieAdArea
    {
        get
        {
            return default(Rect);
        }
    }

    public virtual bool IsBackEnabled
    {
        get
        {
            return false;
        }
    }

    public virtual bool IsCaptureEnabled
    {
        get
        {
            return true;
        }
    }

    public virtual int HintIndex
    {
        get
        {
            return -1;
        }
    }

    public virtual int AdHintIndex
    {
        get
        {
            return -1;
        }
    }

    public virtual bool IsLeftEnabled
    {
        get
        {
            return false;
        }
    }

    public virtual bool IsRightEnabled
    {
        get
        {
            return false;
        }
    }

    public virtual void Back()
    {
        // The spot and state stacks are popped as a pair, so they must stay the same length.
        if (SpotBase.Data.SpotHistories.Any())
        {
            var spot = SpotBase.Data.SpotHistories.Pop();
            var state = SpotBase.Data.StateHistories.Pop();
            SpotBase.ViewModels.Main.MoveSpot(spot, state, true);
        }
    }

    public virtual void Left()
    {
    }

    public virtual void Right()
    {
    }

    public virtual bool Tap(Vector2 point, int item = -1)
    {
        return false;
    }
}
