/*
 * Plays each job end to end through Play: a test starts a player on a fresh data folder, drives it
 * with clicks, touches and script lines, then checks the rendered screen text, the scene name, the
 * DataModel reached through Play.Data and values in PlayerPrefs. Walkthrough is a script in
 * Play.Run's format that goes from the first puzzle to the Ending, and Job08 runs it in two parts
 * split at its first "C Back". ClearGame lets the ending jobs skip that route by saving progress
 * at Zoom37, continuing, and entering only the last puzzle's answer. Flags and hint marks must be
 * set on the model before Saved is called, since Saved writes and restarts.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>One test for each job in JOBS.md, played as a person would.</summary>
    public class JobTests
    {
        /// <summary>The whole game, from the first puzzle to the Ending.</summary>
        public const string Walkthrough = @"
            # Puzzle 1: the desk (Spot01 view 0 -> Zoom01 -> Zoom03)
            T 1,240,122,142
            C HintInstructionClose
            T 208,159,128,98
            T 0,141,512,263
            C AdHintInstructionClose
            C Dial3
            C Dial2
            C Dial3
            C Dial1
            C Dial1
            C Dial2
            C Back
            C Back
            # Puzzles 2 and 3 (Zoom05 -> Zoom06, Zoom07)
            T 100,259,267,117
            T 11,165,173,197
            T 112,292,166,140
            C Dial1*2
            C Dial2
            C Dial3*3
            C Back
            T 238,169,177,184
            T 121,306,135,130
            C Dial2*2
            C Dial3
            C Dial6*3
            C Dial7*3
            C Dial8*2
            # Puzzle 4 in Zoom08, turned with the spin buttons (down steps forward on a letter dial), and the candle
            T 157,210,204,133
            T 126,188,274,228
            C Dial1
            C Down1*17
            C Dial2
            C Down2*20
            C Dial3
            C Up3*9
            T 73,244,380,146
            C ItemZoomClose
            C Back
            # Puzzle 5 in Zoom09, and item 2
            T 170,331,175,140
            T 70,69,391,295
            C Dial1*2
            C Dial2*9
            C Dial3*8
            C Dial4*3
            T 168,178,175,171
            C ItemZoomClose
            C Back
            C Back
            C Back
            C Right
            # Puzzle 6 in Zoom16 and item 6
            T 0,105,123,267
            T 124,254,247,130
            T 223,159,223,144
            C Dial1
            C Dial3*2
            C Dial4*3
            T 4,372,169,130
            C Back
            # Puzzle 7 in Zoom17 and item 1
            T 131,369,240,143
            T 170,56,178,133
            C Dial1*2
            C Dial2*3
            C Dial3
            C Dial5*2
            T 196,120,122,110
            C Back
            C Back
            # Puzzle 8 in Zoom18, puzzle 10 in Zoom20 and the pliers
            T 225,252,181,126
            T 60,250,116,107
            C Dial1
            C Dial2
            C Dial3
            C Dial4
            C Dial5
            C Dial1
            T 54,290,200,96
            T 113,222,262,146
            C Dial1
            C Dial2*18
            C Dial3*11
            T 102,58,286,372
            C Back
            C Back
            # The pliers on the vent in Zoom15, items 3 and 5
            T 0,105,123,267
            T 139,0,202,134
            C Item5
            T 47,144,428,302
            C MessageClose
            T 172,276,82,96
            T 249,284,94,101
            C Back
            C Back
            # Puzzle 9: coins 1, 2, 3 (items 4 2 6 1 3 5)
            T 225,252,181,126
            T 73,217,162,88
            C Item4
            C Slot1
            C Item2
            C Slot2
            C Item3
            C Slot3
            C Back
            C Back
            C Right
            C Right
            # Puzzle 11 in Zoom31
            T 0,258,175,162
            T 187,142,122,96
            T 98,70,313,396
            C Key1
            C Key0
            C Key3
            C Key8
            C KeyEnter
            C Back
            C Back
            # Puzzle 12 in Zoom38 and item 8
            T 105,148,344,223
            T 179,371,178,86
            T 114,85,291,207
            C Dial1*5
            C Dial2*2
            C Dial3
            T 114,85,291,207
            C ItemZoomClose
            C Back
            C Back
            # Item 8 on the switch in Zoom33, then the blind
            T 0,258,175,162
            T 0,24,71,108
            C Item4
            T 218,159,128,195
            T 218,159,128,195
            C Back
            C Back
            # Puzzles 13 and 14 in Zoom37 (items 4 6 5: slots take 6, 4, 5)
            T 105,148,344,223
            T 214,316,106,66
            T 114,85,291,207
            C Item2
            C Slot1
            C Item1
            C Slot2
            C Item1
            C Slot3
            C Dial1*2
            C Dial2*12
            C Dial3*21
            C Dial4*5";

        /// <summary>Saved progress at the door of puzzle 14, with the given hints seen; then Continue, BLUE, and the Ending.</summary>
        internal static string ClearGame(Play play, params int[] hints)
        {
            // SetRus is one of the flags the full Walkthrough leaves set (Job08 checks its stored
            // key is 1), so it is set here before the save.
            Play.Data.SetRus = true;
            // Each index marks one hint as seen, and the Ending counts these marks: Job15 passes
            // two indexes and expects a two-hint clear, Job16 passes one and expects one, and the
            // bare call gives the no-hint text.
            foreach (var hint in hints) Play.Data.ShowHints[hint] = true;
            // Saved marks the tutorial and both instructions as done, stores Zoom37 as the spot,
            // saves and restarts, so whatever was set above is what Continue finds.
            play.Saved(States.Zoom37);
            // The script repeats the Walkthrough's last lines from inside Zoom37: Continue resumes
            // there, the touch opens puzzle 14 and the four dial counts (2, 12, 21, 5) enter its
            // answer, so the returned screen is the one after the clear.
            return play.Run("C Continue\nT 114,85,291,207\nC Dial1*2\nC Dial2*12\nC Dial3*21\nC Dial4*5");
        }

        [Fact]
        public void Job01_TitleShowsTheLanguagesTitleAndContinueOnlyWithSavedProgress()
        {
            using var play = new Play(SystemLanguage.English);
            Assert.Contains("Title: English", play.Screen);
            // Without saved progress the Title shows Continue disabled; NewGame writes progress,
            // and after Restart on the same folder Continue renders without the disabled marker.
            Assert.Contains("Continue (disabled)", play.Screen);
            Assert.Contains("Ads: none", play.Screen);
            play.NewGame();
            play.Restart();
            Assert.Contains("Continue,", play.Screen);
            // A second Play has its own folder, so the Japanese title is checked on a fresh start
            // with no saved progress.
            using var japanese = new Play(SystemLanguage.Japanese);
            Assert.Contains("Title: Japanese", japanese.Screen);
        }

        [Fact]
        public void Job02_SoundButtonsMuteAndAreRestored()
        {
            using var play = new Play();
            // Muting swaps the button: BGMOff disappears and BGMOn takes its place, and Restart
            // shows the mute was stored.
            var screen = play.Click("BGMOff");
            Assert.Contains("BGMOn", screen);
            Assert.DoesNotContain("BGMOff", screen);
            play.Restart();
            Assert.Contains("BGMOn", play.Screen);
            // The opening music and, later, the click sound report "(muted)" while still being
            // played, which is how the screen text shows a mute.
            Assert.Contains("Music: brightening (muted)", play.Run("C NewGame\nC Next"));
            Assert.Contains("Sounds: click (muted)", play.Run("C TutorialNext\nC TutorialClose\nC Menu\nC SEOff\nC MenuClose\nC Right"));
            // The sound mute is stored as the string "True", the form that SoundMixer reads back
            // on the next start.
            Assert.Equal("True", PlayerPrefs.GetString(SoundMixer.SoundMuteKey));
        }

        [Fact]
        public void Job03_NewGameGoesThroughTheOpeningWithFreshProgress()
        {
            using var play = new Play();
            // Stale progress is planted before NewGame so the checks below can show that NewGame
            // wipes it: the solved flag's key goes back to 0 and the stored spot to 0.
            Play.Data.SolvedPuzzle1 = true;
            Play.Data.CurrentSpot = States.Zoom03;
            var opening = play.Click("NewGame");
            // NewGame passes through the Opening scene with a fade, and only Next enters Main at
            // room image 1.
            Assert.Equal("Opening", play.Player.Scene);
            Assert.Contains("A fade played.", opening);
            var main = play.Click("Next");
            Assert.Equal("Main", play.Player.Scene);
            Assert.Contains("Room: image 1,", main);
            Assert.Equal(0, PlayerPrefs.GetInt(DataModel.SolvedPuzzle1Key));
            Assert.Equal(0, PlayerPrefs.GetInt("spot"));
        }

        [Fact]
        public void Job04_ContinueRestoresSpotItemsFlagsAndMemos()
        {
            using var play = new Play();
            play.NewGame();
            // The script solves puzzles 3 and 4, takes the candle item and captures one screen
            // memo before the restart; D closes whatever instructions show on the way, and puzzle
            // 4 is entered here by repeated dial clicks instead of the spin buttons the
            // Walkthrough uses.
            play.Run(@"T 100,259,267,117
                       T 238,169,177,184
                       T 121,306,135,130
                       D
                       C Dial2*2
                       C Dial3
                       C Dial6*3
                       C Dial7*3
                       C Dial8*2
                       T 157,210,204,133
                       T 126,188,274,228
                       C Dial1*18
                       C Dial2*21
                       C Dial3*19
                       T 73,244,380,146
                       C ItemZoomClose
                       C Capture
                       C MessageClose
                       C CaptureConfirm");
            play.Restart();
            var screen = play.Click("Continue");
            // Continue must bring back the spot's image with its overlay, item 4 in the first bar
            // slot, the memo preview button and the Back button of a close-up.
            Assert.Contains("Room: image 30, overlays [31]", screen);
            Assert.Contains("Items: 4 - - - - - -", screen);
            Assert.Contains("Preview,", screen);
            Assert.True(Play.Data.SolvedPuzzle3 && Play.Data.SolvedPuzzle4);
            Assert.Contains("Back,", screen);
        }

        [Fact]
        public void Job05_TutorialOnFirstPlayAndFromTheMenu()
        {
            using var play = new Play();
            // The Play Guide opens by itself on first play and TutorialNext moves it to the View
            // Guide; TutorialClose leaves no guide on screen.
            Assert.Contains("Open: Play Guide", play.Run("C NewGame\nC Next"));
            Assert.Contains("Open: View Guide", play.Click("TutorialNext"));
            Assert.DoesNotContain("Guide", play.Click("TutorialClose"));
            // The menu's Tutorial entry reopens the guide at any time, but after a restart
            // Continue shows none because the tutorial was finished before.
            Assert.Contains("Open: Play Guide", play.Run("C Menu\nC Tutorial"));
            play.Restart();
            Assert.DoesNotContain("Guide", play.Click("Continue"));
        }

        [Fact]
        public void Job06_WalkTheRoomIntoCloseUpsAndBack()
        {
            using var play = new Play();
            play.NewGame();
            // Right steps through the room views 1, 5, 11 and 13; image 11 shows the hint
            // instruction the first time, which must be closed before going on.
            Assert.Contains("Room: image 5,", play.Click("Right"));
            Assert.Contains("Room: image 11,", play.Click("Right"));
            Assert.Contains("Open: Hint Instruction", play.Screen);
            play.Click("HintInstructionClose");
            Assert.Contains("Room: image 13,", play.Click("Right"));
            Assert.Contains("Room: image 11,", play.Click("Left"));
            // Two Rights from image 11 pass 13 and come back to image 1, so the four views form a
            // ring.
            play.Run("C Right\nC Right");
            // Touch takes tap-area coordinates, not pixels; (62, 311) is the centre of the
            // Walkthrough's first area 1,240,122,142: 1 + 122/2 = 62 and 240 + 142/2 = 311, which
            // opens close-up image 16.
            var zoom = play.Touch(62, 311);
            Assert.Contains("Room: image 16,", zoom);
            Assert.Contains("Back,", play.Screen);
            Assert.Contains("Room: image 1,", play.Click("Back"));
        }

        [Fact]
        public void Job07_ItemsArePickedUpSelectedZoomedAndUsed()
        {
            using var play = new Play();
            // Progress is planted on the shared model (tutorial seen, item 7 owned, spot Zoom15)
            // before Restart, without an explicit Save, and Continue then shows item 7 in the bar.
            Play.Data.SeeTutorial = true;
            Play.Data.GetItem7 = true;
            Play.Data.CurrentSpot = States.Zoom15;
            play.Restart();
            Assert.Contains("Items: 7 - - - - - -", play.Click("Continue"));
            // Item1 selects bar slot 1, and SelectedItem opens the zoom of whatever item that slot
            // holds.
            Assert.Contains("slot 1 selected", play.Click("Item1"));
            Assert.Contains("Zoomed item: 7", play.Click("SelectedItem"));
            play.Run("C ItemZoomClose\nC Item1");
            // Touching with item 7 selected uses it up: the opening sounds play, a message shows
            // and the bar empties.
            var opened = play.Touch(261, 295);
            Assert.Contains("Sounds: knock, switch2, open1", opened);
            Assert.Contains("Message: この前人間が勉強してた「テコの原理」を使ってみた", opened);
            Assert.Contains("Items: - - - - - - -", opened);
            play.Click("MessageClose");
            // With the message closed, a touch inside the opened place takes item 3, which fills
            // the now empty first slot.
            var taken = play.Touch(213, 324);
            Assert.Contains("Items: 3 - - - - - -", taken);
            Assert.Contains("Sounds: get", taken);

            // The second scene reuses the same data folder: item 8 is added and the spot moved to
            // Zoom33 with state 0, so Continue shows items 3 and 8.
            Play.Data.GetItem8 = true;
            Play.Data.CurrentSpot = States.Zoom33;
            Play.Data.CurrentSpotState = 0;
            play.Restart();
            Assert.Contains("Items: 3 8 - - - - -", play.Click("Continue"));
            play.Dismiss();
            play.Click("Item2");
            // Two touches at one point do different things: the first, with item 8 selected, sets
            // it on the switch; the second flips the switch and opens the blind, shown as overlay
            // 83.
            Assert.Contains("Sounds: set", play.Touch(282, 256));
            Assert.True(Play.Data.SetSwitch);
            var blind = play.Touch(282, 256);
            Assert.Contains("Sounds: switch, blinds-open", blind);
            Assert.Contains("overlays [83]", blind);
            Assert.True(Play.Data.OpenBlind);
        }

        [Fact]
        public void Job08_EveryPuzzleIsSolvedFromItsSpot()
        {
            using var play = new Play();
            play.NewGame();
            // The first part ends just before the first "C Back", right after puzzle 1's last dial
            // press, so the solve sound, the opened image and the saved flag can be checked while
            // still in the close-up.
            var first = play.Run(Walkthrough.Substring(0, Walkthrough.IndexOf("C Back")));
            Assert.Contains("Sounds: switch, correct, open8", first);
            Assert.Contains("Room: image 19, overlays [20]", first);
            Assert.Equal(1, PlayerPrefs.GetInt(DataModel.SolvedPuzzle1Key));
            play.Run(Walkthrough.Substring(Walkthrough.IndexOf("C Back")));
            Assert.Equal("Ending", play.Player.Scene);
            // The solved keys are built from the number, e.g. "solvedPuzzle7"; this loop covers
            // puzzles 1 to 12 and the Ending scene stands for the last two.
            for (var i = 1; i <= 12; i++) Assert.Equal(1, PlayerPrefs.GetInt("solvedPuzzle" + i));
            Assert.Equal(1, PlayerPrefs.GetInt(DataModel.SetRusKey));
        }

        [Fact]
        public void Job09_HintShowsTheSpotsTextAndIsCounted()
        {
            using var play = new Play();
            play.NewGame();
            play.Touch(62, 311);
            play.Dismiss();
            var screen = play.Click("Hint");
            Assert.Contains("Message: 数学の参考書が気になる", screen);
            Assert.Contains("Sounds: meow2", screen);
            // showHints is stored as comma-separated 0 and 1 values; after this one hint the first
            // fifteen entries are 0 and the sixteenth is 1, so this spot's hint sits at index 15,
            // the index ClearGame callers pass.
            Assert.StartsWith(string.Join(",", Enumerable.Repeat("0", 15)) + ",1,", PlayerPrefs.GetString("showHints"));
        }

        [Fact]
        public void Job10_BigHintAfterARewardedMovie()
        {
            using var play = new Play();
            play.NewGame();
            play.Touch(62, 311);
            play.Dismiss();
            // These touches open puzzle 1 by the same areas as the Walkthrough, and its first
            // visit shows the big-hint instruction that Dismiss closes.
            play.Run("T 208,159,128,98\nT 0,141,512,263");
            play.Dismiss();
            var prompt = play.Click("AdHint");
            Assert.Contains("Message: 大ヒントを見るには動画広告の視聴が必要です / 視聴しますか？", prompt);
            Assert.Contains("Yes, No", prompt);
            // Yes plays one rewarded movie and the big hint text follows; each further AdHint
            // press plays another movie, so the counter reads 2 after the second.
            var hint = play.Click("Yes");
            Assert.Contains("1 rewarded movie(s) played", hint);
            Assert.Contains("Message: この３色・・・数学の参考書についているふせんの色だ", hint);
            play.Click("MessageClose");
            var again = play.Click("AdHint");
            Assert.Contains("2 rewarded movie(s) played", again);
            Assert.Contains("Message: この３色", again);
            Assert.True(Play.Data.ConfirmMovieReward);
        }

        [Fact]
        public void Job11_ScreenMemoIsCapturedPreviewedAndKept()
        {
            using var play = new Play();
            play.NewGame();
            var shutter = play.Click("Capture");
            Assert.Contains("Sounds: camera", shutter);
            Assert.Contains("Message: 画面メモは最大7枚まで保存できます", shutter);
            // The shutter animation is checked through the triggers the player's Animator has
            // recorded.
            Assert.Contains("Shutter", play.Player.Find<Animator>().Triggers);
            play.Click("MessageClose");
            // The first capture shows the seven-memo limit message and closing it leads to the
            // confirm dialog; later captures in RuleTests go straight to confirm.
            Assert.Contains("Open: Capture Confirm", play.Screen);
            Assert.Contains("Preview,", play.Click("CaptureConfirm"));
            Assert.Contains("Memo image: 1,", play.Click("Preview"));
            // The preview lists one memo, [1], and starts at it; after Restart, Continue still
            // offers Preview, so memos are kept.
            Assert.Contains("Memos: [1], at 1", play.Screen);
            play.Click("PreviewBack");
            play.Restart();
            Assert.Contains("Preview,", play.Click("Continue"));
        }

        [Fact]
        public void Job12_MenuCatTalkAndBackToTitle()
        {
            using var play = new Play();
            play.NewGame();
            Assert.Contains("Open: Menu View", play.Click("Menu"));
            play.Click("CatTalk");
            // CatTalk sets IsCatSuffix, and from then on message text gets the cat ending, as the
            // hint below shows, and the flag is stored as 1 under "catSuffix".
            Assert.True(Play.Data.IsCatSuffix);
            Assert.DoesNotContain("Menu View", play.Click("MenuClose"));
            play.Touch(62, 311);
            play.Dismiss();
            Assert.Contains("Message: 数学の参考書が気になるニャ", play.Click("Hint"));
            play.Run("C MessageClose\nC Menu\nC Title");
            Assert.Equal("Title", play.Player.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("catSuffix"));
        }

        [Fact]
        public void Job13_PauseAddsThePlayTime()
        {
            using var play = new Play();
            play.NewGame();
            // wait advances the player's clock and pause adds the played time to spendTime; after
            // 10 seconds the stored value may be 10 or 11.
            play.Run("wait 10\npause");
            var first = PlayerPrefs.GetInt("spendTime");
            Assert.InRange(first, 10, 11);
            // The 100 seconds waited while paused are not counted: after resume only the 5 further
            // seconds are added to the first value.
            play.Run("wait 100\nresume\nwait 5\npause");
            Assert.Equal(first + 5, PlayerPrefs.GetInt("spendTime"));
        }

        [Fact]
        public void Job14_SolvingPuzzle14PlaysTheClearMovieIntoTheEnding()
        {
            using var play = new Play();
            var screen = ClearGame(play);
            // The last dial press of ClearGame plays the clear movie and the closing sounds,
            // switches the music and ends in the Ending scene.
            Assert.Contains("Clear movie: clear19", screen);
            Assert.Contains("Music: roll", screen);
            Assert.Contains("Sounds: switch, correct, unlock, clear, bingo", screen);
            Assert.Equal("Ending", play.Player.Scene);
        }

        [Fact]
        public void Job15_EndingShowsTheHintCountFlareAndExplanation()
        {
            using var play = new Play();
            // Index 15 is the Spot01 view hint (see Job09) and HintPuzzle01 another, so two hints
            // are counted and the Ending text says so.
            var screen = ClearGame(play, 15, DataModel.HintPuzzle01);
            Assert.Contains("Ending: (2ヒントでクリア)", screen);
            Assert.Contains("Flare: brightness 2.3", screen);
            Assert.Contains("dora", screen);
            // Explanation opens a panel and Close hides it again; the screen text tracks the
            // panel's open state.
            var open = play.Click("Explanation");
            Assert.Contains("Explanation: open", open);
            Assert.Contains("(off)", open);
            Assert.DoesNotContain("Explanation: open", play.Click("Close"));
        }

        [Fact]
        public void Job16_ShareOnTitleAndEnding()
        {
            using var play = new Play();
            var title = play.Click("Share");
            // Share on the Title writes image.png into the data folder and hands the text and that
            // path to the share sheet, which keeps the latest request in DeviceShareSheet.Last.
            Assert.True(File.Exists(Path.Combine(play.Folder, "image.png")));
            Assert.Contains("#謎解きにゃんこ", DeviceShareSheet.Last.text);
            Assert.EndsWith("/image.png", DeviceShareSheet.Last.imagePath);
            Assert.Contains("BGMOff", title);
            Assert.Contains("header banner", title);
            // Sharing from the Ending puts the hint count in the text: one hint passed to
            // ClearGame gives the one-hint wording.
            ClearGame(play, 15);
            var ending = play.Click("Share");
            Assert.Contains("器用すぎるねことなって隠されたおやつを発見！(1ヒントでクリア)", DeviceShareSheet.Last.text);
            Assert.Contains("footer banner; header banner", ending);
        }

        [Fact]
        public void Job17_ReviewAndOtherAppsOpenTheStorePages()
        {
            using var play = new Play();
            // Store pages are opened by printing "[OpenURL]" lines, so console output is captured;
            // the finally block restores the console even if a click fails its assert.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                play.Click("Review");
                play.Click("OtherApps");
                ClearGame(play);
                play.Click("Review");
            }
            finally
            {
                Console.SetOut(console);
            }
            // Lines are split on '\n' and each is trimmed of '\r' below, so either line ending
            // compares equal.
            var opened = output.ToString().Split('\n').Where(l => l.StartsWith("[OpenURL]")).ToArray();
            // Title Review, Title OtherApps and the Ending's Review give two review links and one
            // publisher link, in click order.
            Assert.Equal(new[]
            {
                "[OpenURL] ms-windows-store://review/?PFN=" + Constants.APPLICATION_ID_UWP,
                "[OpenURL] ms-windows-store://publisher/?name=" + Constants.PUBLISHER_ID_UWP,
                "[OpenURL] ms-windows-store://review/?PFN=" + Constants.APPLICATION_ID_UWP,
            }, opened.Select(l => l.TrimEnd('\r')));
        }

        [Fact]
        public void Job18_BannersNativeMovieAndInterstitial()
        {
            using var play = new Play();
            // The footer banner shows as soon as the room is reached.
            Assert.Contains("Ads: footer banner", play.NewGame());
            // The native movie ad shows in the Left view at this rectangle, hides while the menu
            // is open and shows again on MenuClose.
            var native = "native movie at (x:65, y:421, width:80, height:45)";
            Assert.Contains(native, play.Click("Left"));
            Assert.DoesNotContain(native, play.Click("Menu"));
            Assert.Contains(native, play.Click("MenuClose"));
            var closed = false;
            // ShownCount is read first so the check is for exactly one new interstitial, and the
            // close callback must already have run when the call returns.
            var shown = InterstitialAd.ShownCount;
            AdController.Instance.ShowAdMobInterstitialAsync(() => closed = true);
            Assert.Equal(shown + 1, InterstitialAd.ShownCount);
            Assert.True(closed);
        }

        [Fact]
        public void Job19_TheCanvasIsScaledForTheScreen()
        {
            // The reference layout is 640×1136 and the factor is the smaller of the two ratios:
            // for 1125×2436 it is 1125/640 ≈ 1.758 (width-bound), for 1536×2048 it is 2048/1136 ≈
            // 1.803 (height-bound), checked to three decimals.
            using var tall = new Play(SystemLanguage.Japanese, 1125, 2436);
            Assert.Equal(1125f / 640, tall.Player.Find<Canvas>().scaleFactor, 3);
            using var wide = new Play(SystemLanguage.Japanese, 1536, 2048);
            Assert.Equal(2048f / 1136, wide.Player.Find<Canvas>().scaleFactor, 3);
        }

        [Fact]
        public void Job20_EveryTapShowsTheEffect()
        {
            using var play = new Play();
            play.NewGame();
            // (450, 50) hits no tap area, so along with the tap effect it plays whiff; the desk
            // area at (62, 311) shows the effect without whiff.
            var miss = play.Touch(450, 50);
            Assert.Contains("Tap effect at", miss);
            Assert.Contains("Sounds: whiff", miss);
            var hit = play.Touch(62, 311);
            Assert.Contains("Tap effect at", hit);
            Assert.DoesNotContain("whiff", hit);
        }
    }
}
