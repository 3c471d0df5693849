/*
 * Defines the close-up spots Zoom30 to Zoom41, each a SpotBase subclass driven by progress flags
 * in Data. Initialize fills tapAres with one list of hit rectangles per state. CurrentImageIndex
 * picks the base image and fills CurrentSubImages with overlays chosen from those flags, and
 * HintIndex picks a hint from progress. Tap hit-tests a point against the list for CurrentState,
 * then moves to another spot, opens a puzzle, or uses or grants an item, calling UpdateMainView
 * after a change so the view is rebuilt. Several image getters also set SeeHint flags, so merely
 * displaying a spot records it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public class Zoom30 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>(){}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			var subImages = new List<int>(){};	

			// Reading the image index records SeeHint7 once the blind is open; the same flag picks
			// the opened-view image.
			if (Data.OpenBlind)
				Data.SeeHint7 = true;

			CurrentSubImages = subImages;

			return Data.OpenBlind ? StateImages.Zoom30_A : StateImages.Zoom30;
		}
	}

	public override int HintIndex
	{
		get
		{
			// Until the blind opens the hint points at HintScope; afterwards the base class
			// decides.
			return Data.OpenBlind ? base.HintIndex : DataModel.HintScope;
		}
	}


}
public class Zoom31 : SpotBase {


	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		// Index 0 is the whole door and index 1 the opening part. They overlap for x 98 to 151, so
		// list order decides which one wins.
		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{ new Rect( 98f, 70, 313, 396 ), // ドア全体
				new Rect( 0f, 85, 151, 370 ), // ドア開閉
			}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			var subImages = new List<int>(){};	

			// Overlay A appears once puzzle 11 is solved.
			if( Data.SolvedPuzzle11 )
				subImages.Add( StateImages.Zoom31_A) ;


			CurrentSubImages = subImages;

			return StateImages.Zoom31;
		}
	}

	public override int HintIndex
	{
		get
		{
			// HintStar is shown only between solving puzzle 11 and solving puzzle 8.
			return Data.SolvedPuzzle11 && ! Data.SolvedPuzzle8 ? DataModel.HintStar : base.HintIndex;
		}
	}
	public override bool Tap(Vector2 point, int item = -1 )
	{
		// Takes the first rectangle whose edges, inclusive, contain the point. When none matches,
		// FirstOrDefault yields the default Rect, which the next line treats as a miss.
		var r = tapAres[CurrentState].FirstOrDefault( r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height );
		if( r == default(Rect))return false;

		// Rect is a value type, so IndexOf finds the first equal rectangle. Example: (120, 200)
		// falls in both and resolves to index 0, the default branch, while (50, 200) misses index
		// 0 and gives index 1.
		int index = tapAres[CurrentState].IndexOf( r );

		switch( index )
		{
		case 1:
			// The door leads to Zoom32 only after puzzle 11; before that the tap is not consumed.
			if( Data.SolvedPuzzle11 ) // ドアが開いてSpotaticに戻る
			{
				ViewModels.Main.MoveSpot( States.Zoom32, 0 );
				return true;
			}
			else
				return false;

		default: // パズル応募
			// Any other hit opens puzzle 11 by setting CurrentPuzzle and refreshing; once it is
			// solved, this area does nothing.
			if( !Data.SolvedPuzzle11 )
			{
				ViewModels.Main.CurrentPuzzle = 11;
				ViewModels.Main.UpdateMainView();
				return true;
			}
			return false;

		}
	}

}
public class Zoom32 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>(){}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			var subImages = new List<int>(){};	
			CurrentSubImages = subImages;

			return StateImages.Zoom32;
		}
	}
	public override int HintIndex
	{
		get
		{
			// Same hint window as Zoom31.
			return Data.SolvedPuzzle11 && ! Data.SolvedPuzzle8 ? DataModel.HintStar : base.HintIndex;
		}
	}

}
public class Zoom33 : SpotBase {

	/// <summary>
	/// Blocks taps while the blind sequence plays; it lives only in this instance, not in Data.
	/// </summary>
	private bool isLock = false;


	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();
		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{// スイッチ
				new Rect( 218, 159, 128, 195),
			}
		};
	}

	public override int CurrentImageIndex
	{
		get
		{
			var subImages = new List<int>(){};	

			// The blind-open overlay takes precedence over the raised-switch overlay, so at most
			// one is shown.
			if( Data.OpenBlind ) // ブラインドが開いた時Hint
				subImages.Add( StateImages.Zoom33_B) ;
			else if( Data.SetSwitch ) // スイッチがあげられた
				subImages.Add( StateImages.Zoom33_A) ;

			CurrentSubImages = subImages;

			return StateImages.Zoom33;
		}
	}
	public override int HintIndex
	{
		get
		{
			// The hint points at the switch until it is set.
			return Data.SetSwitch ? base.HintIndex : DataModel.HintSwitch;
		}
	}

	public override bool Tap(Vector2 point, int item = -1 )
	{
		if( isLock )return false;

		var r = tapAres[CurrentState].FirstOrDefault( r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height );
		if( r == default(Rect))return false;

		var selectItem = Data.OwnItemIndexs[ ViewModels.Main.SelectItemIndex ];

		// First step: using item 8 on the switch sets SetSwitch and removes the item from the
		// inventory.
		if( ViewModels.Main.IsItemSelected && selectItem == 8 && ! Data.SetSwitch )
		{
			Sound.PlaySound("set");
			Data.SetSwitch = true;

			ViewModels.Main.RemoveItem( 8 );
			ViewModels.Main.UpdateMainView();
			return true;
		}

		// Second step: a plain tap after the switch is set opens the blind once. isLock and the
		// hidden base UI keep input off until the coroutine finishes.
		if (Data.SetSwitch && ! Data.OpenBlind) {
			isLock = true;
			Data.OpenBlind = true;
			ViewModels.Main.UpdateMainView ();

			ViewModels.Main.IsShowBaseUI = false;
			ViewModels.Main.StartCoroutine (OpenBlindIterator ());
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Plays the switch sound, waits 1.5 s, plays the blinds sound and waits 3.5 s, so input stays
	/// locked for about 5 s in total.
	/// </summary>
	IEnumerator OpenBlindIterator()
	{
		Sound.PlaySound ("switch");
		yield return new WaitForSeconds (1.5f);
		Sound.PlaySound ("blinds-open");
		yield return new WaitForSeconds (3.5f);
		isLock = false;

		ViewModels.Main.IsShowBaseUI = true;
		yield break;
	}

}
public class Zoom34 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{}
		};

	}

	/// <summary>
	/// Replaces the base area for the native movie ad with a fixed rectangle on this spot.
	/// </summary>
	public override Rect NativeMovieAdArea
	{
		get
		{
			return new Rect( 87, 385, 455, 256 );
		}
	}

	public override int CurrentImageIndex
	{
		get
		{
			var subImages = new List<int>(){};
			CurrentSubImages = subImages;

			return StateImages.Zoom34;
		}
	}

}
public class Zoom35 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();
		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{ // コペルとスロット台
				// Rectangles are checked in order; the last two overlap for y 371 to 382.
				new Rect( 163f, 114, 227, 199 ),
				// スロット台
				new Rect( 214, 316, 106, 66 ),
				// コペル
				new Rect( 179, 371, 178, 86 ),
			}
		};
	}

	public override int CurrentImageIndex
	{
		get
		{
			Data.SeeHint13 = true;
			var subImages = new List<int>(){};	
			CurrentSubImages = subImages;

			return StateImages.Zoom35;
		}
	}

	public override bool Tap(Vector2 point, int item = -1 )
	{
		var r = tapAres[CurrentState].FirstOrDefault( r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height );
		if( r == default(Rect))return false;

		// Example: (250, 375) lies in both index 1 and index 2, resolves to 1 and moves to Zoom37.
		int index = tapAres[CurrentState].IndexOf( r );

		switch( index )
		{
		case 1://スロトマシン
			ViewModels.Main.MoveSpot( States.Zoom37 , 0 );
			return true;
		case 2: // コペル
			ViewModels.Main.MoveSpot( States.Zoom38 , 0 );
			return true;
		// Index 0 goes to Zoom36; every hit on this spot is consumed.
		default: // PC
			ViewModels.Main.MoveSpot( States.Zoom36  , 0 );
			return true;
			
		}
	}
	
}
public class Zoom36 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			// Viewing this spot also records SeeHint13, as Zoom35 does.
			Data.SeeHint13 = true;
			var subImages = new List<int>(){};	
			CurrentSubImages = subImages;

			return StateImages.Zoom36;
		}
	}
}
public class Zoom37 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{ new Rect( 114f, 85, 291, 207 ) // ドア全体
			}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			var subImages = new List<int>(){};	

			if( Data.SetRus )
				subImages.Add( StateImages.Zoom37_A) ;

			CurrentSubImages = subImages;

			return StateImages.Zoom37;
		}
	}

	public override bool Tap(Vector2 point, int item = -1 )
	{
		var r = tapAres[CurrentState].FirstOrDefault( r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height );
		if( r == default(Rect))return false;
		
		// There is one state and one rectangle. Any hit opens puzzle 14 once SetRus is set and
		// puzzle 13 before, and the tap is always consumed.
		switch( CurrentState )
		{
		default: // パズル応募
			if( Data.SetRus )
			{
				ViewModels.Main.CurrentPuzzle = 14;
				ViewModels.Main.UpdateMainView();
			}
			else
			{
				ViewModels.Main.CurrentPuzzle = 13;
				ViewModels.Main.UpdateMainView();
			}
		
			return true;
		}
	}
	
}
public class Zoom38 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		// Two states with the same rectangle; CurrentImageIndex chooses which one applies.
		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{ new Rect( 114f, 85, 291, 207 ), // ドア全体
			},
			new List<Rect>()
			{ new Rect( 114f, 85, 291, 207 ), // ドア全体
			}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			// Tap reads the state set here, so it follows the last image refresh rather than
			// reading SolvedPuzzle12 itself.
			CurrentState = Data.SolvedPuzzle12 ? 1 : 0;	

			var subImages = new List<int>(){};	
			var state = CurrentState;
			switch( state )
			{
			case 1://アイテム８入手後
				if( Data.GetItem8 ) // アイテム入手済み
					subImages.Add( StateImages.Zoom38_B) ;
				CurrentSubImages = subImages;
				
				return StateImages.Zoom38_A;
				
			default:
				CurrentSubImages = subImages;
				return StateImages.Zoom38;
			}
		}
	}

	public override bool Tap(Vector2 point, int item = -1 )
	{
		var r = tapAres[CurrentState].FirstOrDefault( r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height );
		if( r == default(Rect))return false;
		
		switch( CurrentState )
		{
		case 1://アイテム８入手後
			// Grants item 8 once. The flag is set before UpdateMainView so the refreshed image
			// includes overlay B, and later taps return false.
			if( !Data.GetItem8 )
			{
				Data.GetItem8 = true;
				ViewModels.Main.UpdateMainView();
				ViewModels.Main.AddItem(8, true,true);
			
				return true;
			}
			
			return false;
		default:
			// Before puzzle 12 is solved, a hit opens it; afterwards state 1 takes over.
			if( !Data.SolvedPuzzle12 )
			{
				ViewModels.Main.CurrentPuzzle = 12;
				ViewModels.Main.UpdateMainView();

				return true;
			}
			
			return false;
		}
	}
}
public class Zoom39 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();
		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{ // 写真
				// The photo area sits above the deduction area, and they don't overlap.
				new Rect( 178, 68, 177, 167 ),
				// 扶養控除
				new Rect( 139f, 242, 250, 224 ),
			}
		};
	}

	public override int CurrentImageIndex
	{
		get
		{
			Data.SeeHint9 = true;
			var subImages = new List<int>(){};	
			CurrentSubImages = subImages;
			
			return StateImages.Zoom39;
		}
	}

	public override bool Tap(Vector2 point, int item = -1 )
	{
		var r = tapAres[CurrentState].FirstOrDefault( r => r.x <= point.x && point.x - r.x <= r.width && r.y <= point.y && point.y - r.y <= r.height );
		if( r == default(Rect))return false;

		int index = tapAres[CurrentState].IndexOf( r );

		switch( index )
		{
		case 1:// 扶養控除
			ViewModels.Main.MoveSpot( States.Zoom41, 0 );
			return true;

		default: // 写真
			ViewModels.Main.MoveSpot( States.Zoom40, 0 );
			return true;

		}
	}

}
public class Zoom40 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			Data.SeeHint8 = true;
			var subImages = new List<int>(){};	
			CurrentSubImages = subImages;

			return StateImages.Zoom40;
		}
	}
	public override int HintIndex
	{
		get
		{
			// The clock hint stays until puzzle 11 is solved.
			return Data.SolvedPuzzle11 ? base.HintIndex : DataModel.HintClock;
		}
	}


}
public class Zoom41 : SpotBase {

	public override bool IsBackEnabled{ get { return true; } }

	public override void Initialize()
	{
		base.Initialize ();

		tapAres = new List<Rect>[]
		{
			new List<Rect>()
			{}
		};

	}

	public override int CurrentImageIndex
	{
		get
		{
			Data.SeeHint9 = true;
			var subImages = new List<int>(){};	
			CurrentSubImages = subImages;

			return StateImages.Zoom41;
		}
	}
	public override int HintIndex
	{
		get
		{
			// The calendar hint stays until puzzle 5 is solved.
			return Data.SolvedPuzzle5 ? base.HintIndex : DataModel.HintCalendar;
		}
	}
}
