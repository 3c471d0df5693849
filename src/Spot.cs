/*
 * Defines the integer spot ids, a `Models` table that holds one spot object per id, and the spot
 * classes themselves, each derived from `SpotBase`. Each spot's `Initialize` fills `tapAres` with
 * one list of tap rectangles per visual state. Its `CurrentImageIndex` getter reads `Data` flags
 * to pick a base image and rebuild `CurrentSubImages`, and some getters also set `CurrentState` or
 * `SeeHint` flags as side effects. `Tap` hit-tests a point against `tapAres[CurrentState]` and
 * then moves to another spot through `ViewModels.Main.MoveSpot`, opens a puzzle, or grants an item
 * once. In spots with two states, `Tap` selects its rectangle list from the `CurrentState` that
 * the image getter last set, so the getter has to run after a puzzle flag changes for taps to use
 * the new list.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Each constant equals the array position of the same-named class in `Models`; for example
/// `Zoom03` is 3 and `Models[3]` is a `Zoom03` instance. These ids are what `Tap` passes to
/// `MoveSpot`, so a new spot must get both a constant and an entry at the matching position.
/// </summary>
public static class States {
	public const int Spot01 = 0;
	public const int Zoom01 = 1;
	public const int Zoom02 = 2;
	public const int Zoom03 = 3;
	public const int Zoom04 = 4;
	public const int Zoom05 = 5;
	public const int Zoom06 = 6;
	public const int Zoom07 = 7;
	public const int Zoom08 = 8;
	public const int Zoom09 = 9;
	public const int Zoom10 = 10;
	public const int Zoom11 = 11;
	public const int Zoom12 = 12;
	public const int Zoom13 = 13;
	public const int Zoom14 = 14;
	public const int Zoom15 = 15;
	public const int Zoom16 = 16;
	public const int Zoom17 = 17;
	public const int Zoom18 = 18;
	public const int Zoom19 = 19;
	public const int Zoom20 = 20;
	public const int Zoom21 = 21;
	public const int Zoom22 = 22;
	public const int Zoom23 = 23;
	public const int Zoom24 = 24;
	public const int Zoom25 = 25;
	public const int Zoom26 = 26;
	public const int Zoom27 = 27;
	public const int Zoom28 = 28;
	public const int Zoom29 = 29;
	public const int Zoom30 = 30;
	public const int Zoom31 = 31;
	public const int Zoom32 = 32;
	public const int Zoom33 = 33;
	public const int Zoom34 = 34;
	public const int Zoom35 = 35;
	public const int Zoom36 = 36;
	public const int Zoom37 = 37;
	public const int Zoom38 = 38;
	public const int Zoom39 = 39;
	public const int Zoom40 = 40;
	public const int Zoom41 = 41;

	/// <summary>
	/// Built once by the static initializer, so every id maps to a single shared instance for the
	/// life of the program. The entry order must follow the constant values above.
	/// </summary>
	public static readonly SpotBase[] Models = new SpotBase[] {
		new Spot01(),
		new Zoom01(),
		new Zoom02(),
		new Zoom03(),
		new Zoom04(),
		new Zoom05(),
		new Zoom06(),
		new Zoom07(),
		new Zoom08(),
		new Zoom09(),
		new Zoom10(),
		new Zoom11(),
		new Zoom12(),
		new Zoom13(),
		new Zoom14(),
		new Zoom15(),
		new Zoom16(),
		new Zoom17(),
		new Zoom18(),
		new Zoom19(),
		new Zoom20(),
		new Zoom21(),
		new Zoom22(),
		new Zoom23(),
		new Zoom24(),
		new Zoom25(),
		new Zoom26(),
		new Zoom27(),
		new Zoom28(),
		new Zoom29(),
		new Zoom30(),
		new Zoom31(),
		new Zoom32(),
		new Zoom33(),
		new Zoom34(),
		new Zoom35(),
		new Zoom36(),
		new Zoom37(),
		new Zoom38(),
		new Zoom39(),
		new Zoom40(),
		new Zoom41(),
	};
}

/// <summary>
/// Hub spot with four exits, and the only exit from it that leads to `Zoom38`.
/// </summary>
public class Zoom01 : SpotBase {
	public Zoom01() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			// One state, so `CurrentState` stays 0 and `Tap` uses this single list. A rectangle's
			// position in the list is the index that `Tap`'s switch dispatches on.
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					// Rect(x, y, width, height). Index 0 and index 1 overlap at x 208..215, y
					// 169..257. A tap at (210, 200) matches index 0 first and goes to `Zoom02`,
					// not `Zoom03`.
					new UnityEngine.Rect(50f, 169f, 165f, 161f),
					new UnityEngine.Rect(208f, 159f, 128f, 98f),
					new UnityEngine.Rect(353f, 47f, 145f, 238f),
					new UnityEngine.Rect(0f, 0f, 124f, 68f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			// Reading the image index marks hint 4 as seen, so merely displaying this spot sets
			// the flag.
			Data.SeeHint4 = true;
			var subs = new System.Collections.Generic.List<int>();
			{
				if(Data.SolvedPuzzle1) {
					subs.Add(StateImages.Zoom01_A);
				}
			}
			// The overlay list is rebuilt on every read, so an overlay appears as soon as its flag
			// becomes true and no stale entries carry over.
			CurrentSubImages = subs;
			return StateImages.Zoom01;
		}
	}

	public override int HintIndex {
		get {
			// Until puzzle 1 is solved, this spot offers the math hint instead of the base hint.
			if(Data.SolvedPuzzle1) {
				return base.HintIndex;
			}
			return DataModel.HintMath;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		// The containment test includes both edges: x must lie in [r.x, r.x + width] and y in
		// [r.y, r.y + height]. For example, (50, 330) is inside the first rectangle, whose range
		// is x 50..215 and y 169..330. `FirstOrDefault` returns the first match in list order,
		// which settles overlaps.
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		// `Rect` is a struct, so a miss yields the all-zero default. Returning false reports the
		// tap as not handled.
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		// `IndexOf` compares by value, so it recovers the position of the matched rectangle.
		var idx = tapAres[CurrentState].IndexOf(rect);
		{
			switch (idx) {
				case 1: {
					ViewModels.Main.MoveSpot(States.Zoom03);
					return true;
				}
				case 2: {
					ViewModels.Main.MoveSpot(States.Zoom04);
					return true;
				}
				case 3: {
					ViewModels.Main.MoveSpot(States.Zoom38);
					return true;
				}
				// Index 0 lands here, which routes the first rectangle to `Zoom02`.
				default: {
					ViewModels.Main.MoveSpot(States.Zoom02);
					return true;
				}
			}
		}
	}
}

public class Zoom02 : SpotBase {
	public Zoom02() { }

	/// <summary>
	/// Back stays disabled on this screen until puzzle 1 is solved or the camera instruction has
	/// been confirmed.
	/// </summary>
	public override bool IsBackEnabled { get { return (Data.SolvedPuzzle1 || Data.ConfirmCameraInstruction); } }

	public override void Initialize() {
		base.Initialize();
		// One empty list, so `Tap` is left to `SpotBase` and this screen has no tap targets of its
		// own.
		tapAres = new IList<UnityEngine.Rect>[] {
			new System.Collections.Generic.List<UnityEngine.Rect>()
		};
	}

	public override int CurrentImageIndex {
		get {
			Data.SeeHint4 = true;
			// While puzzle 1 is unsolved, every read of the image index calls
			// `ConfirmCameraInstruction` again.
			if(!Data.SolvedPuzzle1) {
				ViewModels.Main.ConfirmCameraInstruction();
			}
			var subs = new System.Collections.Generic.List<int>();
			CurrentSubImages = subs;
			return StateImages.Zoom02;
		}
	}
}

public class Zoom03 : SpotBase {
	public Zoom03() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					// One wide band covering the full 512-pixel width, from y 141 to 404.
					new UnityEngine.Rect(0f, 141f, 512f, 263f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			var subs = new System.Collections.Generic.List<int>();
			{
				if(Data.SolvedPuzzle1) {
					subs.Add(StateImages.Zoom03_A);
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom03;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		{
			// Any hit opens puzzle 1 while it is unsolved. `CurrentPuzzle` is assigned before
			// `UpdateMainView` so the refresh sees the selected puzzle. After puzzle 1 is solved,
			// the tap is not consumed.
			if(!Data.SolvedPuzzle1) {
				ViewModels.Main.CurrentPuzzle = 1;
				ViewModels.Main.UpdateMainView();
				return true;
			}
			return false;
		}
	}
}

public class Zoom04 : SpotBase {
	public Zoom04() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		tapAres = new IList<UnityEngine.Rect>[] {
			new System.Collections.Generic.List<UnityEngine.Rect>()
		};
	}

	public override int CurrentImageIndex {
		get {
			Data.SeeHint1 = true;
			var subs = new System.Collections.Generic.List<int>();
			CurrentSubImages = subs;
			return StateImages.Zoom04;
		}
	}
}

public class Zoom05 : SpotBase {
	public Zoom05() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					// Index 0 leads to `Zoom06`, index 1 to `Zoom07` and index 2 to `Zoom10`.
					new UnityEngine.Rect(11f, 165f, 173f, 197f),
					new UnityEngine.Rect(238f, 169f, 177f, 184f),
					new UnityEngine.Rect(454f, 17f, 58f, 199f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			var subs = new System.Collections.Generic.List<int>();
			{
				// Both overlays can be present together. The puzzle 2 overlay is added before the
				// puzzle 3 overlay, so that is their order in the list.
				if(Data.SolvedPuzzle2) {
					subs.Add(StateImages.Zoom05_A);
				}
				if(Data.SolvedPuzzle3) {
					subs.Add(StateImages.Zoom05_B);
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom05;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		var idx = tapAres[CurrentState].IndexOf(rect);
		{
			switch (idx) {
				case 1: {
					ViewModels.Main.MoveSpot(States.Zoom07);
					return true;
				}
				case 2: {
					ViewModels.Main.MoveSpot(States.Zoom10);
					return true;
				}
				default: {
					ViewModels.Main.MoveSpot(States.Zoom06);
					return true;
				}
			}
		}
	}
}

public class Zoom06 : SpotBase {
	public Zoom06() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					// Single target that opens puzzle 2 until it is solved.
					new UnityEngine.Rect(112f, 292f, 166f, 140f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			var subs = new System.Collections.Generic.List<int>();
			{
				if(Data.SolvedPuzzle2) {
					subs.Add(StateImages.Zoom06_A);
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom06;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		{
			// Follows the same pattern as `Zoom03`, with puzzle id 2.
			if(!Data.SolvedPuzzle2) {
				ViewModels.Main.CurrentPuzzle = 2;
				ViewModels.Main.UpdateMainView();
				return true;
			}
			return false;
		}
	}
}

public class Zoom07 : SpotBase {
	public Zoom07() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			// Two lists indexed by `CurrentState`. State 0, used before puzzle 3 is solved, has
			// one target. State 1, used after, has two targets.
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					new UnityEngine.Rect(121f, 306f, 135f, 130f)
				},
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					new UnityEngine.Rect(157f, 210f, 204f, 133f),
					new UnityEngine.Rect(170f, 331f, 175f, 140f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			// The state is derived fresh from `SolvedPuzzle3` on each read, and `Tap` relies on it
			// to choose between the two lists.
			CurrentState = (Data.SolvedPuzzle3 ? 1 : 0);
			var subs = new System.Collections.Generic.List<int>();
			var state = CurrentState;
			switch (state) {
				case 0: {
					CurrentSubImages = subs;
					return StateImages.Zoom07;
				}
				case 1: {
					CurrentSubImages = subs;
					return StateImages.Zoom07_A;
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom07;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		// In state 1, index 0 (x 157..361, y 210..343) overlaps index 1 (x 170..345, y 331..471)
		// at y 331..343. A tap at (200, 335) therefore goes to `Zoom08`.
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		var idx = tapAres[CurrentState].IndexOf(rect);
		var state = CurrentState;
		// Only state 1 navigates. State 0 skips the switch and falls through to the puzzle 3 check
		// below.
		switch (state) {
			case 1: {
				switch (idx) {
					case 1: {
						ViewModels.Main.MoveSpot(States.Zoom09);
						return true;
					}
					default: {
						ViewModels.Main.MoveSpot(States.Zoom08);
						return true;
					}
				}
			}
		}
		// State 0: a hit on the single target opens puzzle 3.
		if(!Data.SolvedPuzzle3) {
			ViewModels.Main.CurrentPuzzle = 3;
			ViewModels.Main.UpdateMainView();
			return true;
		}
		return false;
	}
}

public class Zoom08 : SpotBase {
	public Zoom08() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			// State 0 (puzzle 4 unsolved) and state 1 each have a single target.
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					new UnityEngine.Rect(126f, 188f, 274f, 228f)
				},
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					new UnityEngine.Rect(73f, 244f, 380f, 146f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			CurrentState = (Data.SolvedPuzzle4 ? 1 : 0);
			var subs = new System.Collections.Generic.List<int>();
			var state = CurrentState;
			switch (state) {
				case 0: {
					CurrentSubImages = subs;
					return StateImages.Zoom08;
				}
				case 1: {
					// After puzzle 4 is solved, overlay B is shown only once the candle has been
					// taken.
					if(Data.GetItem4) {
						subs.Add(StateImages.Zoom08_B);
					}
					CurrentSubImages = subs;
					return StateImages.Zoom08_A;
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom08;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		var idx = tapAres[CurrentState].IndexOf(rect);
		var state = CurrentState;
		switch (state) {
			case 1: {
				switch (idx) {
					case 1: {
						return false;
					}
					default: {
						// The candle is granted once. The flag is set before `UpdateMainView` so
						// the redraw shows overlay B, and `AddItem` runs after that. Later taps
						// return false.
						if(!Data.GetItem4) {
							Data.GetItem4 = true;
							ViewModels.Main.UpdateMainView();
							ViewModels.Main.AddItem(Item.Candle, true, true);
							return true;
						}
						return false;
					}
				}
			}
		}
		// Reached only in state 0. A hit opens puzzle 4 while it is unsolved.
		if(!Data.SolvedPuzzle4) {
			ViewModels.Main.CurrentPuzzle = 4;
			ViewModels.Main.UpdateMainView();
			return true;
		}
		return false;
	}
}

public class Zoom09 : SpotBase {
	public Zoom09() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					new UnityEngine.Rect(70f, 69f, 391f, 295f)
				},
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					new UnityEngine.Rect(168f, 178f, 175f, 171f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			// The state follows `SolvedPuzzle5`, and `Tap` picks its list from it.
			CurrentState = (Data.SolvedPuzzle5 ? 1 : 0);
			var subs = new System.Collections.Generic.List<int>();
			var state = CurrentState;
			switch (state) {
				case 0: {
					CurrentSubImages = subs;
					return StateImages.Zoom09;
				}
				case 1: {
					if(Data.GetItem2) {
						subs.Add(StateImages.Zoom09_B);
					}
					CurrentSubImages = subs;
					return StateImages.Zoom09_A;
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom09;
		}
	}

	public override int HintIndex {
		get {
			// Once the Turn item has been taken and until puzzle 11 is solved, this spot offers
			// the calculation hint.
			if((Data.GetItem2 && !Data.SolvedPuzzle11)) {
				return DataModel.HintCalc;
			}
			return base.HintIndex;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		var idx = tapAres[CurrentState].IndexOf(rect);
		var state = CurrentState;
		switch (state) {
			case 1: {
				switch (idx) {
					case 1: {
						return false;
					}
					default: {
						// Grants the Turn item once, in the same order as the candle in `Zoom08`:
						// set the flag, refresh the view, then add the item.
						if(!Data.GetItem2) {
							Data.GetItem2 = true;
							ViewModels.Main.UpdateMainView();
							ViewModels.Main.AddItem(Item.Turn, true, true);
							return true;
						}
						return false;
					}
				}
			}
		}
		// State 0: a hit opens puzzle 5 while it is unsolved.
		if(!Data.SolvedPuzzle5) {
			ViewModels.Main.CurrentPuzzle = 5;
			ViewModels.Main.UpdateMainView();
			return true;
		}
		return false;
	}
}

public class Zoom10 : SpotBase {
	public Zoom10() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					// Index 0 (x 7..214) and index 1 (x 210..512) overlap at x 210..214. A tap at
					// (212, 200) matches index 0 and goes to `Zoom11`.
					new UnityEngine.Rect(7f, 114f, 207f, 326f),
					new UnityEngine.Rect(210f, 77f, 302f, 389f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			// Viewing this spot marks hints 5 and 6 as seen, the same flags that `Zoom11` and
			// `Zoom12` set individually.
			Data.SeeHint5 = true;
			Data.SeeHint6 = true;
			var subs = new System.Collections.Generic.List<int>();
			CurrentSubImages = subs;
			return StateImages.Zoom10;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		var idx = tapAres[CurrentState].IndexOf(rect);
		{
			switch (idx) {
				case 1: {
					ViewModels.Main.MoveSpot(States.Zoom12);
					return true;
				}
				default: {
					ViewModels.Main.MoveSpot(States.Zoom11);
					return true;
				}
			}
		}
	}
}

public class Zoom11 : SpotBase {
	public Zoom11() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		tapAres = new IList<UnityEngine.Rect>[] {
			new System.Collections.Generic.List<UnityEngine.Rect>()
		};
	}

	public override int CurrentImageIndex {
		get {
			// Each read marks hint 5 seen. There are no tap targets of its own.
			Data.SeeHint5 = true;
			var subs = new System.Collections.Generic.List<int>();
			CurrentSubImages = subs;
			return StateImages.Zoom11;
		}
	}
}

public class Zoom12 : SpotBase {
	public Zoom12() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		tapAres = new IList<UnityEngine.Rect>[] {
			new System.Collections.Generic.List<UnityEngine.Rect>()
		};
	}

	public override int CurrentImageIndex {
		get {
			// Each read marks hint 6 seen. There are no tap targets of its own.
			Data.SeeHint6 = true;
			var subs = new System.Collections.Generic.List<int>();
			CurrentSubImages = subs;
			return StateImages.Zoom12;
		}
	}
}

public class Zoom13 : SpotBase {
	public Zoom13() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		tapAres = new IList<UnityEngine.Rect>[] {
			new System.Collections.Generic.List<UnityEngine.Rect>()
		};
	}

	public override int CurrentImageIndex {
		get {
			// Each read marks hint 3 seen. There are no tap targets of its own.
			Data.SeeHint3 = true;
			var subs = new System.Collections.Generic.List<int>();
			CurrentSubImages = subs;
			return StateImages.Zoom13;
		}
	}
}

public class Zoom14 : SpotBase {
	public Zoom14() { }

	public override bool IsBackEnabled { get { return true; } }

	public override void Initialize() {
		base.Initialize();
		{
			tapAres = new IList<UnityEngine.Rect>[] {
				new System.Collections.Generic.List<UnityEngine.Rect>() {
					// Index 0 leads to `Zoom16`, index 1 to `Zoom17` and index 2 to `Zoom15`.
					// Indexes 0 and 1 overlap at y 369..384, where index 0 wins.
					new UnityEngine.Rect(124f, 254f, 247f, 130f),
					new UnityEngine.Rect(131f, 369f, 240f, 143f),
					new UnityEngine.Rect(139f, 0f, 202f, 134f)
				}
			};
		}
	}

	public override int CurrentImageIndex {
		get {
			var subs = new System.Collections.Generic.List<int>();
			{
				// For each of puzzles 7 and 6, exactly one overlay is added once that puzzle is
				// solved. It is one image while its item is still present and another after the
				// item is taken. Together with `OpenHole`, this adds up to three overlays in all.
				if(Data.SolvedPuzzle7) {
					if(Data.GetItem1) {
						subs.Add(StateImages.Zoom14_D);
					}
					else {
						subs.Add(StateImages.Zoom14_C);
					}
				}
				if(Data.SolvedPuzzle6) {
					if(Data.GetItem6) {
						subs.Add(StateImages.Zoom14_B);
					}
					else {
						subs.Add(StateImages.Zoom14_A);
					}
				}
				if(Data.OpenHole) {
					subs.Add(StateImages.Zoom14_E);
				}
			}
			CurrentSubImages = subs;
			return StateImages.Zoom14;
		}
	}

	public override int HintIndex {
		get {
			// Hints are checked in order: the four-cats hint until puzzle 6 is solved, then the
			// hole hint until the hole is open, and otherwise the base hint.
			if(!Data.SolvedPuzzle6) {
				return DataModel.HintFourCats;
			}
			if(!Data.OpenHole) {
				return DataModel.HintHole;
			}
			return base.HintIndex;
		}
	}

	public override bool Tap(UnityEngine.Vector2 point, int item = -1) {
		var rect = tapAres[CurrentState].FirstOrDefault<UnityEngine.Rect>((r) => ((((r.x <= point.x) && ((point.x - r.x) <= r.width)) && (r.y <= point.y)) && ((point.y - r.y) <= r.height)));
		if(rect == default(UnityEngine.Rect)) {
			return false;
		}
		var idx = tapAres[CurrentState].IndexOf(rect);
		{
			// This switch reads only the rectangle index, so these exits work regardless of any
			// puzzle or item flag.
			switch (idx) {
				case 1: {
					ViewModels.Main.MoveSpot(States.Zoom17);
					return true;
				}
				case 2: {
					ViewModels.Main.MoveSpot(States.Zoom15);
					return true;
				}
				default: {
					ViewModels.Main.MoveSpot(States.Zoom16);
					return true;
				}
			}
		}
	}
}
