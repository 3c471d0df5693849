/*
 * Keeps one shared in-memory copy of player progress, counters, flags and hint text, and mirrors
 * it to Unity's PlayerPrefs. Single values use write-through setters: each ignores an unchanged
 * value, otherwise stores its key and flushes with PlayerPrefs.Save. Array and list state (memos,
 * item slots, shown hints) is written only by Save, and the two history stacks only by
 * SaveHistories, so callers must call those after changing that state. Load reads every key back
 * through the same setters, then ResetPuzzleItems rebuilds the item slots from the loaded flags.
 * Initialize resets memory and, because of the unchanged-value check, writes only values that
 * actually differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reached only through Instance; the constructor is private, so code outside the class cannot
/// build another copy.
/// </summary>
public class DataModel
{
    /// <summary>
    /// Stays null until the first read of Instance.
    /// </summary>
    private static DataModel instance;
    /// <summary>
    /// Construction runs Initialize, so a fresh instance starts from default values rather than
    /// stored ones; Load has to be called to bring back saved progress.
    /// </summary>
    private DataModel()
    {
        Initialize();
    }
    public static DataModel Instance
    {
        // The null-coalescing assignment creates the instance on the first read and returns that
        // same object on every later read.
        get { return instance ?? (instance = new DataModel()); }
    }

    /// <summary>
    /// ヒントが必要です
    /// </summary>
    public const int HintNeedsHint = 0;

    /// <summary>
    /// アイテムが必要です
    /// </summary>
    public const int HintNeedsItem = 1;

    /// <summary>
    /// パズルにかかわるヒント
    /// </summary>
    public const int HintPuzzle01 = 2;
    public const int HintPuzzle02 = 3;
    public const int HintPuzzle03 = 4;
    public const int HintPuzzle04 = 5;
    public const int HintPuzzle05 = 6;
    public const int HintPuzzle06 = 7;
    public const int HintPuzzle07 = 8;
    /// <summary>
    /// The numeric values stay consecutive (8, then 9) where the names go from HintPuzzle07 to
    /// HintPuzzle09, so each value is still a position inside the hint arrays.
    /// </summary>
    public const int HintPuzzle09 = 9;
    public const int HintPuzzle10 = 10;
    public const int HintPuzzle11 = 11;
    public const int HintPuzzle12 = 12;
    public const int HintPuzzle13 = 13;
    public const int HintPuzzle14 = 14;

    /// <summary>
    /// それ以外のヒント
    /// </summary>
    public const int HintMath = 15;
    /// <summary>
    /// Together with the constants above, the values run 0 through 25 with no gaps, one for each of
    /// the 26 strings in JapaneseHints and EnglishHints.
    /// </summary>
    public const int HintCalc = 16;
    public const int HintFourCats = 17;
    public const int HintHole = 18;
    public const int HintRus = 19;
    public const int HintScope = 20;
    public const int HintStar = 21;
    public const int HintSwitch = 22;
    public const int HintClock = 23;
    public const int HintCalendar = 24;
    public const int HintSwitchLocation = 25;

    /// <summary>
    /// The string at index n is the one for the Hint constant whose value is n, so inserting a
    /// string anywhere but the end shifts the text of every later constant.
    /// </summary>
    public string[] JapaneseHints = new string[]
    {
        "どうやら手がかりが足りないようだ",
        "どうやらほかにアイテムが必要なようだ",
        "３色のボタンをある順番で押すんだ",
        "この四角は机を表しているようだ",
        "これは本棚を表しているようだ",
        "３つのマークがそれぞれ示すアルファベット１字ずつを入力するんだ",
        "これはカレンダーに関係しているようだ",
        "どこかで見かけたねこの向きに合わせてみるんだ",
        "これはえんぴつに関係しているようだ",
        "右の四角いゲージは何かの文字数を表しているようだ",
        "この３色の円はどこかで見かけた気がする",
        "入力する数字は時計の針と関係があるようだ",
        "どこかで見かけた３段の図形を入力すればよさそうだ",
        "どこかで入力した３字が示す配色であの板を置いてみよう",
        "真ん中の色の名前を入力しよう",
        "数学の参考書が気になる",
        "電卓マークに向けて、どこかで見かけた図形３種が並んでいる",
        "本棚のなかほどに何か４つ黒いものがあるようだ",
        "あの通気口、さっき一瞬光ったような気がする",
        "光っているゲージの位置からキーワードがわかるようだ",
        "ブラインドがしまっていて外がのぞけないようだ",
        "この星のマーク、５つの頂点の順番を示しているようだ",
        "上方向を示すスイッチがなくなっているようだ",
        "よく見ると時計の針の先に何やら図形がついている",
        "丸がついている日付は全部別の曜日になっている",
        "おや？ブラインドの右になにやらスイッチがあるようだ"
    };

    /// <summary>
    /// 広告ヒントが必要です
    /// </summary>
    public const int AdHintPuzzle01 = 0;
    /// <summary>
    /// Values run 0 through 12, one per slot of the 13-entry ad hint arrays and of ShowAdHints.
    /// </summary>
    public const int AdHintPuzzle02 = 1;
    public const int AdHintPuzzle03 = 2;
    public const int AdHintPuzzle04 = 3;
    public const int AdHintPuzzle05 = 4;
    public const int AdHintPuzzle06 = 5;
    public const int AdHintPuzzle07 = 6;
    public const int AdHintPuzzle08 = 7;
    public const int AdHintPuzzle09 = 8;
    public const int AdHintPuzzle10 = 9;
    public const int AdHintPuzzle11 = 10;
    public const int AdHintPuzzle12 = 11;
    public const int AdHintPuzzle13 = 12;

    /// <summary>
    /// The explicit size 13 must equal the number of initializer items or the code won't compile,
    /// so adding an ad hint means changing the size, adding a constant and enlarging ShowAdHints
    /// together.
    /// </summary>
    public string[] JapaneseAdHints = new string[13]
    {
        "この３色・・・数学の参考書についているふせんの色だ",
        "３つの円は机にあったペットボトルのふたを示しているようだ",
        "本棚に置いてある本の色配置に合わせてみよう",
        "ねこのからだの各部の名前から１字ずつ抜き出して入力してみよう",
        "カレンダーの曜日の頭文字が示す順番で、丸のついた日付を入力しよう",
        "双眼鏡の先に４匹のねこが見えるらしい",
        "ペンケースにあったえんぴつの長さに各ゲージの長さを合わせてみよう",
        "電卓がボタンを押す順番を解くカギになるようだ",
        "このゲージはねこのからだの各部の名前の文字数に対応しているようだ",
        "オイルヒーターの横にあった円の色名と、数字が示す位置の文字を入力しよう",
        "図形を時計の針に変換、さらに時計の針が示す数字を並べて入力しよう",
        "３段に並んだ定規の形に合わせてみよう",
        "RUSが示す国旗のデザインに合わせてみよう"
    };

    /// <summary>
    /// Same length and order as JapaneseHints, so the same Hint constants index either array.
    /// </summary>
    public string[] EnglishHints = new string[]
    {
        "It's needs some clues of puzzle",
        "It's needs some items",
        "３色のボタンをある順番で押すんだ",
        "この四角は机を表しているようだ",
        "これは本棚を表しているようだ",
        "３つのマークがそれぞれ示すアルファベット１字ずつを入力するんだ",
        "これはカレンダーに関係しているようだ",
        "どこかで見かけたねこの向きに合わせてみるんだ",
        "これはえんぴつに関係しているようだ",
        "右の四角いゲージは何かの文字数を表しているようだ",
        "この３色の円はどこかで見かけた気がする",
        "入力する数字は時計の針と関係があるようだ",
        "どこかで見かけた３段の図形を入力すればよさそうだ",
        "どこかで入力した３字が示す配色であの板を置いてみよう",
        "真ん中の色の名前を入力しよう",
        "数学の参考書が気になる",
        "電卓マークに向けて、どこかで見かけた図形３種が並んでいる",
        "本棚のなかほどに何か４つ黒いものがあるようだ",
        "あの通気口、さっき一瞬光ったような気がする",
        "光っているゲージの位置からキーワードがわかるようだ",
        "ブラインドがしまっていて外がのぞけないようだ",
        "この星のマーク、５つの頂点の順番を示しているようだ",
        "上方向を示すスイッチがなくなっているようだ",
        "よく見ると時計の針の先に何やら図形がついている",
        "丸がついている日付は全部別の曜日になっている",
        "おや？ブラインドの右になにやらスイッチがあるようだ"
    };

    /// <summary>
    /// Same 13-entry layout as JapaneseAdHints, indexed by the AdHint constants.
    /// </summary>
    public string[] EnglishAdHints = new string[13]
    {
        "この３色・・・数学の参考書についているふせんの色だ",
        "３つの円は机にあったペットボトルのふたを示しているようだ",
        "本棚に置いてある本の色配置に合わせてみよう",
        "ねこのからだの各部の名前から１字ずつ抜き出して入力してみよう",
        "カレンダーの曜日の頭文字が示す順番で、丸のついた日付を入力しよう",
        "双眼鏡の先に４匹のねこが見えるらしい",
        "ペンケースにあったえんぴつの長さに各ゲージの長さを合わせてみよう",
        "電卓がボタンを押す順番を解くカギになるようだ",
        "このゲージはねこのからだの各部の名前の文字数に対応しているようだ",
        "オイルヒーターの横にあった円の色名と、数字が示す位置の文字を入力しよう",
        "図形を時計の針に変換、さらに時計の針が示す数字を並べて入力しよう",
        "３段に並んだ定規の形に合わせてみよう",
        "RUSが示す国旗のデザインに合わせてみよう"
    };

    /// <summary>
    /// Each flag below pairs a public key constant with a private backing field; the constant is
    /// both the PlayerPrefs name its setter writes and the name LoadFlags reads, so changing one
    /// string changes where existing saves are looked up.
    /// </summary>
    public const string SeeTutorialKey = "seeTutorial";
    private bool seeTutorial;
    public const string ConfirmHintInstructionKey = "confirmHintInstruction";
    private bool confirmHintInstruction;
    public const string ConfirmAdHintInstructionKey = "confirmAdHintInstruction";
    private bool confirmAdHintInstruction;
    public const string ConfirmCameraInstructionKey = "confirmCameraInstruction";
    private bool confirmCameraInstruction;
    public const string ConfirmMovieRewardKey = "confirmMovieReward";
    private bool confirmMovieReward;
    public const string SolvedPuzzle1Key = "solvedPuzzle1";
    private bool solvedPuzzle1;
    public const string SolvedPuzzle2Key = "solvedPuzzle2";
    private bool solvedPuzzle2;
    public const string SolvedPuzzle3Key = "solvedPuzzle3";
    private bool solvedPuzzle3;
    public const string SolvedPuzzle4Key = "solvedPuzzle4";
    private bool solvedPuzzle4;
    public const string SolvedPuzzle5Key = "solvedPuzzle5";
    private bool solvedPuzzle5;
    public const string SolvedPuzzle6Key = "solvedPuzzle6";
    private bool solvedPuzzle6;
    public const string SolvedPuzzle7Key = "solvedPuzzle7";
    private bool solvedPuzzle7;
    public const string SolvedPuzzle8Key = "solvedPuzzle8";
    private bool solvedPuzzle8;
    public const string SolvedPuzzle9Key = "solvedPuzzle9";
    private bool solvedPuzzle9;
    public const string SolvedPuzzle10Key = "solvedPuzzle10";
    private bool solvedPuzzle10;
    public const string SolvedPuzzle11Key = "solvedPuzzle11";
    private bool solvedPuzzle11;
    public const string SolvedPuzzle12Key = "solvedPuzzle12";
    private bool solvedPuzzle12;
    public const string SolvedPuzzle13Key = "solvedPuzzle13";
    private bool solvedPuzzle13;
    public const string GetItem1Key = "getItem1";
    private bool getItem1;
    public const string GetItem2Key = "getItem2";
    private bool getItem2;
    public const string GetItem3Key = "getItem3";
    private bool getItem3;
    public const string GetItem4Key = "getItem4";
    private bool getItem4;
    public const string GetItem5Key = "getItem5";
    private bool getItem5;
    public const string GetItem6Key = "getItem6";
    private bool getItem6;
    public const string GetItem7Key = "getItem7";
    private bool getItem7;
    public const string GetItem8Key = "getItem8";
    private bool getItem8;
    public const string SeeHint1Key = "seeHint1";
    private bool seeHint1;
    public const string SeeHint2Key = "seeHint2";
    private bool seeHint2;
    public const string SeeHint3Key = "seeHint3";
    private bool seeHint3;
    public const string SeeHint4Key = "seeHint4";
    private bool seeHint4;
    public const string SeeHint5Key = "seeHint5";
    private bool seeHint5;
    public const string SeeHint6Key = "seeHint6";
    private bool seeHint6;
    public const string SeeHint7Key = "seeHint7";
    private bool seeHint7;
    public const string SeeHint8Key = "seeHint8";
    private bool seeHint8;
    public const string SeeHint9Key = "seeHint9";
    private bool seeHint9;
    public const string SeeHint10Key = "seeHint10";
    private bool seeHint10;
    public const string SeeHint11Key = "seeHint11";
    private bool seeHint11;
    public const string SeeHint12Key = "seeHint12";
    private bool seeHint12;
    public const string SeeHint13Key = "seeHint13";
    private bool seeHint13;
    public const string SeeHint14Key = "seeHint14";
    private bool seeHint14;
    public const string OpenHoleKey = "openHole";
    private bool openHole;
    public const string SetSwitchKey = "setSwitch";
    private bool setSwitch;
    public const string OpenBlindKey = "openBlind";
    private bool openBlind;
    public const string SetRusKey = "setRus";
    private bool setRus;

    /// <summary>
    /// Backing fields for the properties further down; most of them are written under a literal key
    /// by their own setters rather than through a key constant.
    /// </summary>
    private int startTime;
    private int spendTime;
    private int currentSpot;
    private int currentSpotState;
    /// <summary>
    /// Initialize replaces this list by assigning the field directly, which skips the setter's
    /// write to "subImages".
    /// </summary>
    private List<int> currentSubImages = new List<int>();
    private int oldestMemo;
    private bool isShowCaptureInstruction;
    /// <summary>
    /// Sub memo arrays are kept only in memory until Save joins them into one "saveSubMemos"
    /// string.
    /// </summary>
    private List<int[]> saveSubMemos = new List<int[]>();
    private bool isCatSuffix;

    /// <summary>
    /// Sized 27 here, but Load replaces the array with one whose length equals the number of stored
    /// entries, and Initialize clears whatever array is current without resizing it.
    /// </summary>
    public bool[] ShowHints = new bool[27];
    /// <summary>
    /// Neither Save nor Load reads or writes this array.
    /// </summary>
    public bool[] ShowAdHints = new bool[13];

    /// <summary>
    /// Both stacks are replaced wholesale by Initialize and Load and reach storage only through
    /// SaveHistories.
    /// </summary>
    public Stack<int> SpotHistories { get; private set; }
    public Stack<int> StateHistories { get; private set; }

    /// <summary>
    /// データを初期化するメソッド
    /// </summary>
    public void Initialize()
    {
        // The setter writes "spendTime" only if the value was not already 0, so on a freshly built
        // instance this call stores nothing.
        SpendTime = 0;

        // Each flag setter writes only when the flag was true, so after a Load this is the step
        // that turns stored true flags back to 0.
        InitializeFlags();

        // Goes through the setter, so "spot" is stored whenever States.Spot01 differs from the
        // current spot.
        CurrentSpot = States.Spot01;
        CurrentSpotState = 0;
        currentSubImages = new List<int>();
        // Seven memo slots; SaveMemos has a private setter, so only this class can swap the array,
        // while callers can still change its elements.
        SaveMemos = new int[7];
        SaveSubMemos = new List<int[]>();
        // Seven item slots; ResetPuzzleItems later keeps this length when it rebuilds the array.
        OwnItemIndexs = new int[7];
        OldestMemo = 0;
        // Clears the existing array in place, keeping its current length.
        Array.Clear(ShowHints, 0, ShowHints.Length);
        // The fresh stacks are not written anywhere here; the stored "spotHistories" and
        // "stateHistories" strings, like the memo and item strings, stay in PlayerPrefs until Save
        // or SaveHistories overwrites them.
        SpotHistories = new Stack<int>();
        StateHistories = new Stack<int>();
    }

    /// <summary>
    /// Restores state from PlayerPrefs, using a default wherever a key is missing. Values go
    /// through the setters, so each one that differs from memory is written back and flushed; the
    /// order matters because ResetPuzzleItems at the end reads the flags loaded earlier.
    /// </summary>
    public void Load()
    {
        SpendTime = LoadInt("spendTime");
        
        // Must come before ResetPuzzleItems, which decides item slots from the SolvedPuzzle9,
        // SetRus, OpenHole, SetSwitch and GetItem flags.
        LoadFlags();

        CurrentSpot = LoadInt("spot");
        CurrentSpotState = LoadInt("state");
        // A stored empty string parses to an empty list; the setter then writes the empty string
        // back because the new list is a different object.
        if (PlayerPrefs.HasKey("subImages"))
        {
            CurrentSubImages = ToIntArray(PlayerPrefs.GetString("subImages")).ToList();
        }
        else
        {
            CurrentSubImages = new List<int>();
        }
        if (PlayerPrefs.HasKey("ownItemIndexs"))
        {
            // Only the length of this array survives Load: ResetPuzzleItems at the end allocates a
            // new array of the same length and refills it from the flags.
            OwnItemIndexs = ToIntArray(PlayerPrefs.GetString("ownItemIndexs"));
        }
        else
        {
            OwnItemIndexs = new int[7];
        }
        OldestMemo = LoadInt("oldestMemo");
        IsCatSuffix = LoadFlag("catSuffix");
        IsShowCaptureInstruction = LoadFlag("captureInstruction");
        // Sub memos are read only when "saveMemos" exists, since Save writes both keys together.
        if (PlayerPrefs.HasKey("saveMemos"))
        {
            SaveMemos = ToIntArray(PlayerPrefs.GetString("saveMemos"));
            // Entries are split on '/' and each entry on ','. Example: "1,2/3" gives [[1,2],[3]].
            // A stored empty string gives a list holding one empty array, not an empty list,
            // because splitting "" yields one empty piece.
            SaveSubMemos = PlayerPrefs.GetString("saveSubMemos").Split('/').Select(s => ToIntArray(s)).ToList();
        }
        else
        {
            SaveMemos = new int[7];
            SaveSubMemos = new List<int[]>();
        }
        if (PlayerPrefs.HasKey("showHints"))
        {
            // The array length follows the stored text: "1,0,1" gives three entries even though
            // the field starts with 27.
            ShowHints = ToBoolArray(PlayerPrefs.GetString("showHints"));
        }
        else
        {
            // Clears in place, so the current length is kept.
            for (int i = 0; i < ShowHints.Length; i++)
            {
                ShowHints[i] = false;
            }
        }
        if (PlayerPrefs.HasKey("spotHistories"))
        {
            // The Stack constructor pushes items in enumeration order, so the last number in the
            // stored text ends up on top; SaveHistories writes bottom-first to match.
            SpotHistories = new Stack<int>(ToIntArray(PlayerPrefs.GetString("spotHistories")));
        }
        else
        {
            SpotHistories = new Stack<int>();
        }
        if (PlayerPrefs.HasKey("stateHistories"))
        {
            StateHistories = new Stack<int>(ToIntArray(PlayerPrefs.GetString("stateHistories")));
        }
        else
        {
            StateHistories = new Stack<int>();
        }

        // Runs last so it sees every loaded flag; it discards the loaded item slot values and
        // rebuilds them.
        ResetPuzzleItems();
    }

    /// <summary>
    /// Setters of this shape skip an equal value, then store the new one and call PlayerPrefs.Save,
    /// which flushes to disk on every change. Load reads no "startTime" key, so this value starts
    /// at 0 in each new instance.
    /// </summary>
    public int StartTime
    {
        get { return startTime; }
        set
        {
            if (startTime == value) return;
            startTime = value;
            PlayerPrefs.SetInt("startTime", startTime);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Written here on every change but not by Save; Load brings it back from "spendTime".
    /// </summary>
    public int SpendTime
    {
        get { return spendTime; }
        set
        {
            if (spendTime == value) return;
            spendTime = value;
            PlayerPrefs.SetInt("spendTime", spendTime);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stored under "spot", which Save also writes, so the key is refreshed both on change and on
    /// every Save.
    /// </summary>
    public int CurrentSpot
    {
        get { return currentSpot; }
        set
        {
            if (currentSpot == value) return;
            currentSpot = value;
            PlayerPrefs.SetInt("spot", currentSpot);
            PlayerPrefs.Save();
        }
    }

    public int CurrentSpotState
    {
        get { return currentSpotState; }
        set
        {
            if (currentSpotState == value) return;
            currentSpotState = value;
            PlayerPrefs.SetInt("state", currentSpotState);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Holds sub image numbers in the order given, persisted as a comma-separated string under
    /// "subImages".
    /// </summary>
    public List<int> CurrentSubImages
    {
        get { return currentSubImages; }
        set
        {
            // The check compares references, so adding to the current list and assigning that same
            // list again writes nothing; assign a new list or call Save to persist in-place
            // changes.
            if (currentSubImages == value) return;
            currentSubImages = value;
            // Null and empty lists are both stored as an empty string, which Load reads back as an
            // empty list, though a null stays null in memory.
            if (currentSubImages == null || currentSubImages.Count < 1)
            {
                PlayerPrefs.SetString("subImages", string.Empty);
                PlayerPrefs.Save();
                return;
            }
            // Example: a list [4, 9] is stored as "4,9", the same format FromIntArray produces.
            PlayerPrefs.SetString("subImages", string.Join(",", currentSubImages.Select(i => i.ToString()).ToArray()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Persisted under "oldestMemo" on change and again by Save.
    /// </summary>
    public int OldestMemo
    {
        get { return oldestMemo; }
        set
        {
            if (oldestMemo == value) return;
            oldestMemo = value;
            PlayerPrefs.SetInt("oldestMemo", oldestMemo);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stored as 1 or 0 under "captureInstruction"; Save does not write this key, so only the
    /// setter persists it.
    /// </summary>
    public bool IsShowCaptureInstruction
    {
        get { return isShowCaptureInstruction; }
        set
        {
            if (isShowCaptureInstruction == value) return;
            isShowCaptureInstruction = value;
            PlayerPrefs.SetInt("captureInstruction", ToInt(isShowCaptureInstruction));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Written only by Save, as a comma-separated string under "saveMemos".
    /// </summary>
    public int[] SaveMemos { get; private set; }

    public List<int[]> SaveSubMemos
    {
        get { return saveSubMemos; }
        // Unlike the other setters, this one only replaces the reference and writes nothing; Save
        // is what stores the list.
        set
        {
            if (saveSubMemos == value) return;
            saveSubMemos = value;
        }
    }

    /// <summary>
    /// Stored as 1 or 0 under "catSuffix", both here on change and by Save.
    /// </summary>
    public bool IsCatSuffix
    {
        get { return isCatSuffix; }
        set
        {
            if (isCatSuffix == value) return;
            isCatSuffix = value;
            PlayerPrefs.SetInt("catSuffix", ToInt(isCatSuffix));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Rebuilt by ResetPuzzleItems from the flags and written only by Save under "ownItemIndexs".
    /// </summary>
    public int[] OwnItemIndexs { get; private set; }

    /// <summary>
    /// Writes both stacks bottom-first so Load can push them back in the same order. Example:
    /// pushes of 1, 2, 3 enumerate as 3, 2, 1; Reverse makes "1,2,3"; Load pushes 1, 2, 3, leaving
    /// 3 on top again.
    /// </summary>
    public void SaveHistories()
    {
        PlayerPrefs.SetString("spotHistories", FromIntArray(SpotHistories.Reverse().ToArray()));
        PlayerPrefs.SetString("stateHistories", FromIntArray(StateHistories.Reverse().ToArray()));
        PlayerPrefs.Save();
    }

    private static int ToInt(bool value)
    {
        return value ? 1 : 0;
    }

    /// <summary>
    /// Only exactly 1 maps to true; 0, 2 or -1 all read as false.
    /// </summary>
    private static bool FromInt(int value)
    {
        return value == 1;
    }

    /// <summary>
    /// Parses a comma-separated list. If an entry fails to parse, the loop stops there and that
    /// entry and all later ones stay 0, with no error raised. An empty string gives an empty array;
    /// otherwise the result length equals the number of commas plus one.
    /// </summary>
    private int[] ToIntArray(string serialize)
    {
        // Guarding the empty string matters: splitting "" would give one empty piece, and
        // int.Parse on it would throw, leaving a one-element array instead of an empty one.
        var stringArray = serialize.Length == 0 ? new string[0] : serialize.Split(',');
        var intArray = new int[stringArray.Length];
        try
        {
            for (int i = 0; i < stringArray.Length; i++)
            {
                intArray[i] = int.Parse(stringArray[i]);
            }
        }
        catch (Exception)
        {
        }
        return intArray;
    }

    /// <summary>
    /// Example: [3, 0, 12] becomes "3,0,12"; an empty array becomes "", which ToIntArray turns back
    /// into an empty array.
    /// </summary>
    private string FromIntArray(int[] array)
    {
        return string.Join(",", array.Select(a => a.ToString()).ToArray());
    }

    /// <summary>
    /// Parses "1,0"-style text into flags, stopping silently at the first entry int.Parse rejects
    /// and leaving that entry and all later ones false.
    /// </summary>
    private bool[] ToBoolArray(string serialize)
    {
        // No empty-string check here: "" splits into one empty piece, int.Parse throws, and the
        // result is a single false entry.
        var stringArray = serialize.Split(',');
        var boolArray = new bool[stringArray.Length];
        try
        {
            for (int i = 0; i < stringArray.Length; i++)
            {
                boolArray[i] = FromInt(int.Parse(stringArray[i]));
            }
        }
        catch (Exception)
        {
        }
        return boolArray;
    }

    private string FromBoolArray(bool[] array)
    {
        // Example: [true, false, true] becomes "1,0,1", which ToBoolArray reads back to the same
        // three values.
        return string.Join(",", array.Select(a => a ? "1" : "0").ToArray());
    }

    /// <summary>
    /// A missing key reads as 0.
    /// </summary>
    private int LoadInt(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return 0;
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// A missing key reads as false; a stored value reads as true only when it is exactly 1.
    /// </summary>
    private bool LoadFlag(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return false;
        return FromInt(PlayerPrefs.GetInt(key));
    }

    /// <summary>
    /// 端末に保存するメソッド
    /// </summary>
    public void Save()
    {
        // Writes position, memo, sub image, item slot and shown hint state in one batch and
        // flushes once at the end. Spend time, the capture instruction flag, the individual flags
        // and the history stacks are not written here; their setters and SaveHistories persist
        // them.
        PlayerPrefs.SetInt("spot", CurrentSpot);
        PlayerPrefs.SetInt("state", CurrentSpotState);
        PlayerPrefs.SetString("subImages", FromIntArray(CurrentSubImages.ToArray()));
        PlayerPrefs.SetInt("oldestMemo", OldestMemo);
        PlayerPrefs.SetInt("catSuffix", ToInt(IsCatSuffix));
        PlayerPrefs.SetString("saveMemos", FromIntArray(SaveMemos));
        // Joins the numbers of each sub memo with ',' and the memos with '/'. Example: [[1,2],[3]]
        // becomes "1,2/3"; an empty list becomes "".
        PlayerPrefs.SetString("saveSubMemos", string.Join("/", SaveSubMemos.Select(s => FromIntArray(s)).ToArray()));
        PlayerPrefs.SetString("ownItemIndexs", FromIntArray(OwnItemIndexs));
        PlayerPrefs.SetString("showHints", FromBoolArray(ShowHints));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// とってあるアイテムに合わせてパズルに必要なアイテムをパズルの入力欄に置くメソッド
    /// </summary>
    public void ResetPuzzleItems()
    {
        // A new array of the current length drops every previous slot value; slots not filled
        // below stay 0.
        OwnItemIndexs = new int[OwnItemIndexs.Length];
        // Slots are packed from index 0 in item-number order. Example: with GetItem2, GetItem5 and
        // GetItem7 true, SolvedPuzzle9 and OpenHole false and SetRus true, the array becomes [2,
        // 7, 0, 0, 0, 0, 0].
        int index = 0;
        // Items 1 to 3 are placed only while SolvedPuzzle9 is false.
        if (!SolvedPuzzle9)
        {
            if (GetItem1)
            {
                OwnItemIndexs[index] = 1;
                index++;
            }
            if (GetItem2)
            {
                OwnItemIndexs[index] = 2;
                index++;
            }
            if (GetItem3)
            {
                OwnItemIndexs[index] = 3;
                index++;
            }
        }
        // Items 4 to 6 are placed only while SetRus is false.
        if (!SetRus)
        {
            if (GetItem4)
            {
                OwnItemIndexs[index] = 4;
                index++;
            }
            if (GetItem5)
            {
                OwnItemIndexs[index] = 5;
                index++;
            }
            if (GetItem6)
            {
                OwnItemIndexs[index] = 6;
                index++;
            }
        }
        // Item 7 is placed only while OpenHole is false, and item 8 below only while SetSwitch is
        // false.
        if (GetItem7 && !OpenHole)
        {
            OwnItemIndexs[index] = 7;
            index++;
        }
        if (GetItem8 && !SetSwitch)
        {
            OwnItemIndexs[index] = 8;
            index++;
        }
    }
    
    /// <summary>
    /// Stored under SeeTutorialKey, the same constant LoadFlags reads.
    /// </summary>
    public bool SeeTutorial
    {
        get { return seeTutorial; }
        set
        {
            if(seeTutorial == value) return;
            seeTutorial = value;
            PlayerPrefs.SetInt(SeeTutorialKey, ToInt(seeTutorial));
            PlayerPrefs.Save();
        }
    }

    public bool ConfirmHintInstruction
    {
        get { return confirmHintInstruction; }
        set
        {
            if (confirmHintInstruction == value) return;
            confirmHintInstruction = value;
            PlayerPrefs.SetInt(ConfirmHintInstructionKey, ToInt(confirmHintInstruction));
            PlayerPrefs.Save();
        }
    }

    public bool ConfirmAdHintInstruction
    {
        get { return confirmAdHintInstruction; }
        set
        {
            if (confirmAdHintInstruction == value) return;
            confirmAdHintInstruction = value;
            PlayerPrefs.SetInt(ConfirmAdHintInstructionKey, ToInt(confirmAdHintInstruction));
            PlayerPrefs.Save();
        }
    }

    public bool ConfirmCameraInstruction
    {
        get { return confirmCameraInstruction; }
        set
        {
            if (confirmCameraInstruction == value) return;
            confirmCameraInstruction = value;
            PlayerPrefs.SetInt(ConfirmCameraInstructionKey, ToInt(confirmCameraInstruction));
            PlayerPrefs.Save();
        }
    }

    public bool ConfirmMovieReward
    {
        get { return confirmMovieReward; }
        set
        {
            if (confirmMovieReward == value) return;
            confirmMovieReward = value;
            PlayerPrefs.SetInt(ConfirmMovieRewardKey, ToInt(confirmMovieReward));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The SolvedPuzzle, GetItem, SeeHint and remaining flag properties below follow this same
    /// pattern: skip an equal value, otherwise store 1 or 0 under the flag's key constant and
    /// flush.
    /// </summary>
    public bool SolvedPuzzle1
    {
        get { return solvedPuzzle1; }
        set
        {
            if (solvedPuzzle1 == value) return;
            solvedPuzzle1 = value;
            PlayerPrefs.SetInt(SolvedPuzzle1Key, ToInt(solvedPuzzle1));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle2
    {
        get { return solvedPuzzle2; }
        set
        {
            if (solvedPuzzle2 == value) return;
            solvedPuzzle2 = value;
            PlayerPrefs.SetInt(SolvedPuzzle2Key, ToInt(solvedPuzzle2));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle3
    {
        get { return solvedPuzzle3; }
        set
        {
            if (solvedPuzzle3 == value) return;
            solvedPuzzle3 = value;
            PlayerPrefs.SetInt(SolvedPuzzle3Key, ToInt(solvedPuzzle3));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle4
    {
        get { return solvedPuzzle4; }
        set
        {
            if (solvedPuzzle4 == value) return;
            solvedPuzzle4 = value;
            PlayerPrefs.SetInt(SolvedPuzzle4Key, ToInt(solvedPuzzle4));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle5
    {
        get { return solvedPuzzle5; }
        set
        {
            if (solvedPuzzle5 == value) return;
            solvedPuzzle5 = value;
            PlayerPrefs.SetInt(SolvedPuzzle5Key, ToInt(solvedPuzzle5));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle6
    {
        get { return solvedPuzzle6; }
        set
        {
            if (solvedPuzzle6 == value) return;
            solvedPuzzle6 = value;
            PlayerPrefs.SetInt(SolvedPuzzle6Key, ToInt(solvedPuzzle6));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle7
    {
        get { return solvedPuzzle7; }
        set
        {
            if (solvedPuzzle7 == value) return;
            solvedPuzzle7 = value;
            PlayerPrefs.SetInt(SolvedPuzzle7Key, ToInt(solvedPuzzle7));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle8
    {
        get { return solvedPuzzle8; }
        set
        {
            if (solvedPuzzle8 == value) return;
            solvedPuzzle8 = value;
            PlayerPrefs.SetInt(SolvedPuzzle8Key, ToInt(solvedPuzzle8));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// One of the flags ResetPuzzleItems reads; setting it does not rebuild the item slots by
    /// itself, so ResetPuzzleItems has to run again for slots holding items 1 to 3 to change.
    /// </summary>
    public bool SolvedPuzzle9
    {
        get { return solvedPuzzle9; }
        set
        {
            if (solvedPuzzle9 == value) return;
            solvedPuzzle9 = value;
            PlayerPrefs.SetInt(SolvedPuzzle9Key, ToInt(solvedPuzzle9));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle10
    {
        get { return solvedPuzzle10; }
        set
        {
            if (solvedPuzzle10 == value) return;
            solvedPuzzle10 = value;
            PlayerPrefs.SetInt(SolvedPuzzle10Key, ToInt(solvedPuzzle10));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle11
    {
        get { return solvedPuzzle11; }
        set
        {
            if (solvedPuzzle11 == value) return;
            solvedPuzzle11 = value;
            PlayerPrefs.SetInt(SolvedPuzzle11Key, ToInt(solvedPuzzle11));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle12
    {
        get { return solvedPuzzle12; }
        set
        {
            if (solvedPuzzle12 == value) return;
            solvedPuzzle12 = value;
            PlayerPrefs.SetInt(SolvedPuzzle12Key, ToInt(solvedPuzzle12));
            PlayerPrefs.Save();
        }
    }

    public bool SolvedPuzzle13
    {
        get { return solvedPuzzle13; }
        set
        {
            if (solvedPuzzle13 == value) return;
            solvedPuzzle13 = value;
            PlayerPrefs.SetInt(SolvedPuzzle13Key, ToInt(solvedPuzzle13));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// GetItem1 to GetItem8 feed ResetPuzzleItems; changing one leaves OwnItemIndexs as it is until
    /// ResetPuzzleItems runs.
    /// </summary>
    public bool GetItem1
    {
        get { return getItem1; }
        set
        {
            if (getItem1 == value) return;
            getItem1 = value;
            PlayerPrefs.SetInt(GetItem1Key, ToInt(getItem1));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem2
    {
        get { return getItem2; }
        set
        {
            if (getItem2 == value) return;
            getItem2 = value;
            PlayerPrefs.SetInt(GetItem2Key, ToInt(getItem2));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem3
    {
        get { return getItem3; }
        set
        {
            if (getItem3 == value) return;
            getItem3 = value;
            PlayerPrefs.SetInt(GetItem3Key, ToInt(getItem3));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem4
    {
        get { return getItem4; }
        set
        {
            if (getItem4 == value) return;
            getItem4 = value;
            PlayerPrefs.SetInt(GetItem4Key, ToInt(getItem4));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem5
    {
        get { return getItem5; }
        set
        {
            if (getItem5 == value) return;
            getItem5 = value;
            PlayerPrefs.SetInt(GetItem5Key, ToInt(getItem5));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem6
    {
        get { return getItem6; }
        set
        {
            if (getItem6 == value) return;
            getItem6 = value;
            PlayerPrefs.SetInt(GetItem6Key, ToInt(getItem6));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem7
    {
        get { return getItem7; }
        set
        {
            if (getItem7 == value) return;
            getItem7 = value;
            PlayerPrefs.SetInt(GetItem7Key, ToInt(getItem7));
            PlayerPrefs.Save();
        }
    }

    public bool GetItem8
    {
        get { return getItem8; }
        set
        {
            if (getItem8 == value) return;
            getItem8 = value;
            PlayerPrefs.SetInt(GetItem8Key, ToInt(getItem8));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each SeeHint flag is persisted under its own key, separately from the ShowHints array that
    /// Save writes.
    /// </summary>
    public bool SeeHint1
    {
        get { return seeHint1; }
        set
        {
            if (seeHint1 == value) return;
            seeHint1 = value;
            PlayerPrefs.SetInt(SeeHint1Key, ToInt(seeHint1));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint2
    {
        get { return seeHint2; }
        set
        {
            if (seeHint2 == value) return;
            seeHint2 = value;
            PlayerPrefs.SetInt(SeeHint2Key, ToInt(seeHint2));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint3
    {
        get { return seeHint3; }
        set
        {
            if (seeHint3 == value) return;
            seeHint3 = value;
            PlayerPrefs.SetInt(SeeHint3Key, ToInt(seeHint3));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint4
    {
        get { return seeHint4; }
        set
        {
            if (seeHint4 == value) return;
            seeHint4 = value;
            PlayerPrefs.SetInt(SeeHint4Key, ToInt(seeHint4));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint5
    {
        get { return seeHint5; }
        set
        {
            if (seeHint5 == value) return;
            seeHint5 = value;
            PlayerPrefs.SetInt(SeeHint5Key, ToInt(seeHint5));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint6
    {
        get { return seeHint6; }
        set
        {
            if (seeHint6 == value) return;
            seeHint6 = value;
            PlayerPrefs.SetInt(SeeHint6Key, ToInt(seeHint6));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint7
    {
        get { return seeHint7; }
        set
        {
            if (seeHint7 == value) return;
            seeHint7 = value;
            PlayerPrefs.SetInt(SeeHint7Key, ToInt(seeHint7));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint8
    {
        get { return seeHint8; }
        set
        {
            if (seeHint8 == value) return;
            seeHint8 = value;
            PlayerPrefs.SetInt(SeeHint8Key, ToInt(seeHint8));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint9
    {
        get { return seeHint9; }
        set
        {
            if (seeHint9 == value) return;
            seeHint9 = value;
            PlayerPrefs.SetInt(SeeHint9Key, ToInt(seeHint9));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint10
    {
        get { return seeHint10; }
        set
        {
            if (seeHint10 == value) return;
            seeHint10 = value;
            PlayerPrefs.SetInt(SeeHint10Key, ToInt(seeHint10));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint11
    {
        get { return seeHint11; }
        set
        {
            if (seeHint11 == value) return;
            seeHint11 = value;
            PlayerPrefs.SetInt(SeeHint11Key, ToInt(seeHint11));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint12
    {
        get { return seeHint12; }
        set
        {
            if (seeHint12 == value) return;
            seeHint12 = value;
            PlayerPrefs.SetInt(SeeHint12Key, ToInt(seeHint12));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint13
    {
        get { return seeHint13; }
        set
        {
            if (seeHint13 == value) return;
            seeHint13 = value;
            PlayerPrefs.SetInt(SeeHint13Key, ToInt(seeHint13));
            PlayerPrefs.Save();
        }
    }

    public bool SeeHint14
    {
        get { return seeHint14; }
        set
        {
            if (seeHint14 == value) return;
            seeHint14 = value;
            PlayerPrefs.SetInt(SeeHint14Key, ToInt(seeHint14));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Read by ResetPuzzleItems to leave item 7 out of the slots once true.
    /// </summary>
    public bool OpenHole
    {
        get { return openHole; }
        set
        {
            if (openHole == value) return;
            openHole = value;
            PlayerPrefs.SetInt(OpenHoleKey, ToInt(openHole));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Read by ResetPuzzleItems to leave item 8 out of the slots once true.
    /// </summary>
    public bool SetSwitch
    {
        get { return setSwitch; }
        set
        {
            if (setSwitch == value) return;
            setSwitch = value;
            PlayerPrefs.SetInt(SetSwitchKey, ToInt(setSwitch));
            PlayerPrefs.Save();
        }
    }

    public bool OpenBlind
    {
        get { return openBlind; }
        set
        {
            if (openBlind == value) return;
            openBlind = value;
            PlayerPrefs.SetInt(OpenBlindKey, ToInt(openBlind));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Read by ResetPuzzleItems to leave items 4 to 6 out of the slots once true.
    /// </summary>
    public bool SetRus
    {
        get { return setRus; }
        set
        {
            if (setRus == value) return;
            setRus = value;
            PlayerPrefs.SetInt(SetRusKey, ToInt(setRus));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Sets every flag to false through its setter; only flags that were true get a PlayerPrefs
    /// write and a flush, so the number of flushes equals the number of flags that change.
    /// </summary>
    public void InitializeFlags()
    {
        SeeTutorial = false;
        ConfirmHintInstruction = false;
        ConfirmAdHintInstruction = false;
        ConfirmCameraInstruction = false;
        ConfirmMovieReward = false;
        SolvedPuzzle1 = false;
        SolvedPuzzle2 = false;
        SolvedPuzzle3 = false;
        SolvedPuzzle4 = false;
        SolvedPuzzle5 = false;
        SolvedPuzzle6 = false;
        SolvedPuzzle7 = false;
        SolvedPuzzle8 = false;
        SolvedPuzzle9 = false;
        SolvedPuzzle10 = false;
        SolvedPuzzle11 = false;
        SolvedPuzzle12 = false;
        SolvedPuzzle13 = false;
        GetItem1 = false;
        GetItem2 = false;
        GetItem3 = false;
        GetItem4 = false;
        GetItem5 = false;
        GetItem6 = false;
        GetItem7 = false;
        GetItem8 = false;
        SeeHint1 = false;
        SeeHint2 = false;
        SeeHint3 = false;
        SeeHint4 = false;
        SeeHint5 = false;
        SeeHint6 = false;
        SeeHint7 = false;
        SeeHint8 = false;
        SeeHint9 = false;
        SeeHint10 = false;
        SeeHint11 = false;
        SeeHint12 = false;
        SeeHint13 = false;
        SeeHint14 = false;
        OpenHole = false;
        SetSwitch = false;
        OpenBlind = false;
        SetRus = false;
    }

    /// <summary>
    /// Reads each flag by its key constant, with a missing key giving false; a value equal to the
    /// one in memory is skipped, so when memory already matches storage nothing is written back.
    /// </summary>
    public void LoadFlags()
    {
        SeeTutorial = LoadFlag(SeeTutorialKey);
        ConfirmHintInstruction = LoadFlag(ConfirmHintInstructionKey);
        ConfirmAdHintInstruction = LoadFlag(ConfirmAdHintInstructionKey);
        ConfirmCameraInstruction = LoadFlag(ConfirmCameraInstructionKey);
        ConfirmMovieReward = LoadFlag(ConfirmMovieRewardKey);
        SolvedPuzzle1 = LoadFlag(SolvedPuzzle1Key);
        SolvedPuzzle2 = LoadFlag(SolvedPuzzle2Key);
        SolvedPuzzle3 = LoadFlag(SolvedPuzzle3Key);
        SolvedPuzzle4 = LoadFlag(SolvedPuzzle4Key);
        SolvedPuzzle5 = LoadFlag(SolvedPuzzle5Key);
        SolvedPuzzle6 = LoadFlag(SolvedPuzzle6Key);
        SolvedPuzzle7 = LoadFlag(SolvedPuzzle7Key);
        SolvedPuzzle8 = LoadFlag(SolvedPuzzle8Key);
        SolvedPuzzle9 = LoadFlag(SolvedPuzzle9Key);
        SolvedPuzzle10 = LoadFlag(SolvedPuzzle10Key);
        SolvedPuzzle11 = LoadFlag(SolvedPuzzle11Key);
        SolvedPuzzle12 = LoadFlag(SolvedPuzzle12Key);
        SolvedPuzzle13 = LoadFlag(SolvedPuzzle13Key);
        GetItem1 = LoadFlag(GetItem1Key);
        GetItem2 = LoadFlag(GetItem2Key);
        GetItem3 = LoadFlag(GetItem3Key);
        GetItem4 = LoadFlag(GetItem4Key);
        GetItem5 = LoadFlag(GetItem5Key);
        GetItem6 = LoadFlag(GetItem6Key);
        GetItem7 = LoadFlag(GetItem7Key);
        GetItem8 = LoadFlag(GetItem8Key);
        SeeHint1 = LoadFlag(SeeHint1Key);
        SeeHint2 = LoadFlag(SeeHint2Key);
        SeeHint3 = LoadFlag(SeeHint3Key);
        SeeHint4 = LoadFlag(SeeHint4Key);
        SeeHint5 = LoadFlag(SeeHint5Key);
        SeeHint6 = LoadFlag(SeeHint6Key);
        SeeHint7 = LoadFlag(SeeHint7Key);
        SeeHint8 = LoadFlag(SeeHint8Key);
        SeeHint9 = LoadFlag(SeeHint9Key);
        SeeHint10 = LoadFlag(SeeHint10Key);
        SeeHint11 = LoadFlag(SeeHint11Key);
        SeeHint12 = LoadFlag(SeeHint12Key);
        SeeHint13 = LoadFlag(SeeHint13Key);
        SeeHint14 = LoadFlag(SeeHint14Key);
        OpenHole = LoadFlag(OpenHoleKey);
        SetSwitch = LoadFlag(SetSwitchKey);
        OpenBlind = LoadFlag(OpenBlindKey);
        SetRus = LoadFlag(SetRusKey);
    }
}
