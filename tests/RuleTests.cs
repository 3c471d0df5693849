/*
 * Checks the rules behind the jobs one at a time: DataModel's stored arrays and item packing,
 * MainViewModel's item bar, puzzle input resets, coin slots, memo wrap-around, cat talk, mute
 * parsing, the rewarded movie and canvas scaling. OpenPuzzle reaches a puzzle by setting
 * MainViewModel.CurrentPuzzle and redrawing instead of walking there, and WithItems builds saved
 * progress with chosen items and continues from the Title. Tests mix direct calls on the model
 * with Play scripts and read the rendered screen text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules and branches the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>Opens a puzzle the way its spot does, and closes the instructions that show.</summary>
        static string OpenPuzzle(Play play, int number)
        {
            // CurrentPuzzle alone changes nothing on screen until UpdateMainView; then wait
            // advances the clock, D closes the instructions that show and look returns the screen.
            play.Main.CurrentPuzzle = number;
            play.Main.UpdateMainView();
            return play.Run("wait 0.1\nD\nlook");
        }

        /// <summary>Saved progress with these items taken, continued from the Title.</summary>
        static Play WithItems(params int[] items)
        {
            var play = new Play();
            // Property names are built from the number, e.g. 3 sets GetItem3; for a number with no
            // such property GetProperty returns null and SetValue throws.
            foreach (var item in items) typeof(DataModel).GetProperty("GetItem" + item).SetValue(Play.Data, true);
            // The progress is saved at Spot01 and continued; the caller owns the returned Play and
            // disposes it.
            play.Saved(States.Spot01).Click("Continue");
            return play;
        }

        [Fact]
        public void DataModelLoadsSavedArraysAndStopsParsingAtABadEntry()
        {
            using var play = new Play();
            // Each key holds comma-separated values; saveMemos and showHints have a bad entry in
            // the middle, and saveSubMemos separates its groups with '/'.
            PlayerPrefs.SetString("saveMemos", "5,x,7");
            PlayerPrefs.SetString("saveSubMemos", "1,2/3");
            PlayerPrefs.SetString("showHints", "1,0,bad,1");
            PlayerPrefs.SetString("subImages", "2,3");
            PlayerPrefs.SetString("spotHistories", "1,5");
            PlayerPrefs.SetString("stateHistories", "0,2");
            var data = Play.Data;
            data.Load();
            // Arrays get one entry per stored value, but parsing stops at the first bad one:
            // "5,x,7" loads as 5, 0, 0 and "1,0,bad,1" as true, false, false, false.
            Assert.Equal(new[] { 5, 0, 0 }, data.SaveMemos);
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3 } }, data.SaveSubMemos);
            Assert.Equal(new[] { true, false, false, false }, data.ShowHints);
            Assert.Equal(new List<int> { 2, 3 }, data.CurrentSubImages);
            // Histories load so the last stored value is on top: "1,5" peeks as 5 and "0,2" as 2.
            Assert.Equal(5, data.SpotHistories.Peek());
            Assert.Equal(2, data.StateHistories.Peek());

            data.ShowHints[2] = true;
            data.SaveMemos[1] = 9;
            data.SpotHistories.Push(7);
            data.StateHistories.Push(1);
            data.Save();
            data.SaveHistories();
            data.Load();
            Assert.Equal(new[] { true, false, true, false }, data.ShowHints);
            Assert.Equal(new[] { 5, 9, 0 }, data.SaveMemos);
            // Pushing 7 onto the loaded stack, saving and loading again keeps the order, top
            // first: 7, 5, 1.
            Assert.Equal(new[] { 7, 5, 1 }, data.SpotHistories.ToArray());

            data.CurrentSubImages = new List<int>();
            data.SaveSubMemos = new List<int[]>();
            data.SpotHistories.Clear();
            data.StateHistories.Clear();
            data.Save();
            data.SaveHistories();
            data.Load();
            Assert.Empty(data.CurrentSubImages);
            // Empty lists round-trip differently: sub-images and histories load empty, while the
            // sub-memos load as one empty group rather than none.
            Assert.Equal(new[] { new int[0] }, data.SaveSubMemos);
            Assert.Empty(data.SpotHistories);
            Assert.Empty(data.StateHistories);
        }

        [Fact]
        public void NewGameForgetsTheLastGamesHints()
        {
            using var play = new Play();
            // The hint seen in the saved game is dropped by NewGame, so ClearGame with no hints
            // ends with the no-hint text.
            Play.Data.ShowHints[DataModel.HintPuzzle01] = true;
            play.Saved(States.Spot01).Run("C NewGame\nC Next");
            Assert.Contains("Ending: (ノーヒントでクリア)", JobTests.ClearGame(play));
        }

        [Fact]
        public void ResetPuzzleItemsPacksTheItemsStillInHand()
        {
            using var play = new Play();
            var data = Play.Data;
            for (var item = 1; item <= 8; item++) typeof(DataModel).GetProperty("GetItem" + item).SetValue(data, true);
            data.SolvedPuzzle9 = true;
            data.OpenHole = true;
            // With all eight items, puzzle 9 solved and OpenHole set, packing keeps 4, 5, 6, 8 in
            // the first slots and zeros after; with SetRus and SetSwitch set and puzzle 9 unsolved
            // it keeps 1, 2, 3.
            data.ResetPuzzleItems();
            Assert.Equal(new[] { 4, 5, 6, 8, 0, 0, 0 }, data.OwnItemIndexs);
            data.SetRus = true;
            data.SolvedPuzzle9 = false;
            data.SetSwitch = true;
            data.ResetPuzzleItems();
            Assert.Equal(new[] { 1, 2, 3, 0, 0, 0, 0 }, data.OwnItemIndexs);
        }

        [Fact]
        public void AddItemFillsTheFirstEmptySlotAndRemoveItemPacks()
        {
            using var play = WithItems();
            var main = play.Main;
            main.AddItem(3, false);
            main.AddItem(5, false);
            main.AddItem(7, false);
            // Adding 5 again leaves the bar as it is, so an owned item is not added twice.
            main.AddItem(5);
            Assert.Equal(new[] { 3, 5, 7, 0, 0, 0, 0 }, Play.Data.OwnItemIndexs);
            // RemoveItem packs the bar: with 5 gone, 7 moves up and the bar reads 3 7.
            main.RemoveItem(5);
            Assert.Contains("Items: 3 7 - - - - -", play.Run("look"));
            foreach (var item in new[] { 1, 2, 4, 6, 8 }) main.AddItem(item, false);
            // Five more items fill the seven slots as 3 7 1 2 4 6 8, and adding 5 then finds no
            // room and changes nothing.
            main.AddItem(5, false);
            Assert.Equal(new[] { 3, 7, 1, 2, 4, 6, 8 }, Play.Data.OwnItemIndexs);
        }

        [Fact]
        public void TheZoomViewShowsTheItemJustPickedUp()
        {
            using var play = new Play();
            // Item 4 owned and puzzle 5 solved is the point where item 2 can be taken in Zoom09;
            // the touch puts it in the second slot and shows it zoomed.
            Play.Data.GetItem4 = Play.Data.SolvedPuzzle5 = true;
            play.Saved(States.Zoom09).Click("Continue");
            Assert.Contains("Zoomed item: 2", play.Run("T 168,178,175,171"));
            Assert.Contains("Items: 4 2 -", play.Screen);
        }

        [Fact]
        public void WrongInputResetsOnlyWhereThePuzzleSaysSo()
        {
            using var play = WithItems();
            OpenPuzzle(play, 1);
            // Six Dial1 presses make a wrong six-press entry, so all three dials go back to 0 with
            // the reset sound; puzzle 8 behaves the same way after six presses.
            var reset = play.Run("C Dial1*6");
            Assert.Contains("Sounds: switch, reset", reset);
            Assert.Contains("Puzzle1: Dial1[0] Dial2[0] Dial3[0]", reset);
            play.Run("C Dial3\nC Dial2\nC Dial3\nC Dial1\nC Dial1\nC Dial2");
            Assert.True(Play.Data.SolvedPuzzle1);

            OpenPuzzle(play, 8);
            Assert.Contains("Sounds: switch, reset", play.Run("C Dial2*6"));
            play.Run("C Dial1\nC Dial2\nC Dial3\nC Dial4\nC Dial5\nC Dial1");
            Assert.True(Play.Data.SolvedPuzzle8);

            OpenPuzzle(play, 11);
            // Puzzle 11 checks on KeyEnter: a two-digit code resets with the sound, yet the
            // display still holds 10 and later keys append, giving 1039, until KeyClear empties
            // it.
            var shortCode = play.Run("C Key1\nC Key0\nC KeyEnter");
            Assert.Contains("Sounds: switch, reset", shortCode);
            Assert.Contains("Display[10]", shortCode);
            Assert.Contains("Display[1039]", play.Run("C Key3\nC Key9\nC KeyEnter"));
            Assert.Contains("Display[]", play.Click("KeyClear"));
            play.Run("C Key1\nC Key0\nC Key3\nC Key8\nC KeyEnter");
            Assert.True(Play.Data.SolvedPuzzle11);

            OpenPuzzle(play, 4);
            // Puzzle 4's letter dials show A and puzzle 5's digit dials 0 after one click each,
            // with no reset sound and no solve, so these puzzles keep a wrong entry.
            var stays = play.Run("C Dial1\nC Dial2\nC Dial3");
            Assert.Contains("Puzzle4: Dial1[A] Dial2[A] Dial3[A]", stays);
            Assert.DoesNotContain("reset", stays);
            Assert.False(Play.Data.SolvedPuzzle4);

            play.Click("Back");
            OpenPuzzle(play, 5);
            var digits = play.Run("C Dial1\nC Dial2\nC Dial3\nC Dial4");
            Assert.Contains("Puzzle5: Dial1[0] Dial2[0] Dial3[0] Dial4[0]", digits);
            Assert.DoesNotContain("reset", digits);
        }

        [Fact]
        public void CoinsArePlacedTakenBackAndSwapped()
        {
            using var play = WithItems(1, 2, 3, 4, 5, 6);
            Assert.Contains("Items: 1 2 3 4 5 6 -", OpenPuzzle(play, 9));
            // Placing coin 2 in slot 1 takes it out of the bar and packs the rest: 1 3 4 5 6.
            var placed = play.Run("C Item2\nC Slot1");
            Assert.Contains("Puzzle9: Slot1[2] Slot2[0] Slot3[0]", placed);
            Assert.Contains("Sounds: set", placed);
            Assert.Contains("Items: 1 3 4 5 6 - -", placed);
            // Item buttons name bar slots, not item numbers; Item1 picks coin 1 and placing it on
            // a filled slot swaps, sending coin 2 to the end of the bar.
            var swapped = play.Run("C Item1\nC Slot1");
            Assert.Contains("Slot1[1]", swapped);
            Assert.Contains("Items: 3 4 5 6 2 - -", swapped);
            // A filled slot clicked with nothing selected gives its coin back to the first empty
            // bar slot.
            var back = play.Click("Slot1");
            Assert.Contains("Slot1[0]", back);
            Assert.Contains("Items: 3 4 5 6 2 1 -", back);
            // With the bar at 3 4 5 6 2 1, Item1 picks coin 3 and Item4 picks coin 2, then coin 1;
            // the full wrong order 3, 2, 1 sounds reset and leaves puzzle 9 unsolved.
            var wrong = play.Run("C Item1\nC Slot1\nC Item4\nC Slot2\nC Item4\nC Slot3");
            Assert.Contains("Puzzle9: Slot1[3] Slot2[2] Slot3[1]", wrong);
            Assert.Contains("Sounds: set, reset", wrong);
            Assert.False(Play.Data.SolvedPuzzle9);
            play.Click("Back");
            // After Back all six items are in the bar again, in number order.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 0 }, Play.Data.OwnItemIndexs);

            OpenPuzzle(play, 13);
            // Puzzle 13 slots show values that differ from the item numbers: item 6 shows as 3 and
            // item 4 as 1, and swapping sends item 6 back to the bar's end.
            var bar = play.Run("C Item6\nC Slot1");
            Assert.Contains("Puzzle13: Slot1[3] Slot2[0] Slot3[0]", bar);
            Assert.Contains("Items: 1 2 3 4 5 - -", bar);
            var barSwap = play.Run("C Item4\nC Slot1");
            Assert.Contains("Slot1[1]", barSwap);
            Assert.Contains("Items: 1 2 3 5 6 - -", barSwap);
            Assert.Contains("Items: 1 2 3 5 6 4 -", play.Click("Slot1"));
            // Item 1 is refused by the slot: it stays 0 and whiff plays.
            var notACoin = play.Run("C Item1\nC Slot2");
            Assert.Contains("Slot2[0]", notACoin);
            Assert.Contains("Sounds: whiff", notACoin);
        }

        [Fact]
        public void ScreenMemosWrapRoundAndOverwriteTheOldest()
        {
            using var play = new Play();
            play.NewGame();
            play.Run("C Capture\nC MessageClose\nC CaptureConfirm");
            // Captures go round the views 1, 5, 11, 13: eight captures into seven slots, so the
            // eighth, of image 13, overwrites the first slot and OldestMemo moves to 1.
            for (var i = 0; i < 7; i++) play.Run("C Right\nD\nC Capture\nC CaptureConfirm");
            Assert.Equal(new[] { 13, 5, 11, 13, 1, 5, 11 }, Play.Data.SaveMemos);
            Assert.Equal(1, Play.Data.OldestMemo);
            // A cancelled capture adds nothing; the preview starts at position 1 and PreviewPrev
            // wraps to 7, image 11 in the last slot, while PreviewNext wraps back to 1, image 13.
            Assert.Contains("Memos: [1 2 3 4 5 6 7], at 1", play.Run("C Capture\nC CaptureCancel\nC Preview"));
            Assert.Contains("Memo image: 11,", play.Click("PreviewPrev"));
            Assert.Contains("at 7", play.Screen);
            Assert.Contains("Memo image: 13,", play.Click("PreviewNext"));
        }

        [Fact]
        public void CatTalkAddsNyaAtTheEndsOfSentences()
        {
            // The cat ending goes before a closing "！", at the end of a plain sentence, at the end
            // of each line and before a trailing "・・"; "ねこの手" is returned unchanged.
            Assert.Equal("発見ニャ！", LocalizeText.ConvertFrom("発見！"));
            Assert.Equal("鍵がかかっているようだニャ", LocalizeText.ConvertFrom("鍵がかかっているようだ"));
            Assert.Equal("見るニャ\n行くニャ・・", LocalizeText.ConvertFrom("見る\n行く・・"));
            Assert.Equal("ねこの手", LocalizeText.ConvertFrom("ねこの手"));
        }

        [Fact]
        public void SoundMixerFallsBackToUnmutedOnABadStoredValue()
        {
            using var play = new Play();
            // The music value "yes" is not a bool; with it stored, both flags load unmuted, even
            // the well-formed "True" for sounds, and the sound value is stored again as "False".
            PlayerPrefs.SetString(SoundMixer.MusicMuteKey, "yes");
            PlayerPrefs.SetString(SoundMixer.SoundMuteKey, "True");
            PlayerPrefs.Save();
            var screen = play.Restart().Screen;
            Assert.False(SoundMixer.Instance.IsMusicMute);
            Assert.False(SoundMixer.Instance.IsSoundMute);
            Assert.Equal("False", PlayerPrefs.GetString(SoundMixer.SoundMuteKey));
            Assert.Contains("BGMOff, SEOff", screen);
        }

        [Fact]
        public void AMovieClosedBeforeThreeSecondsGivesNoBigHint()
        {
            using var play = WithItems();
            OpenPuzzle(play, 1);
            // A 0.5-second movie closes early: it still counts as played, but no hint message
            // shows and ConfirmMovieReward stays false.
            AdController.Instance.GetComponentInChildren<AdfurikunMovieRewardUtility>().movieSeconds = 0.5f;
            var screen = play.Run("C AdHint\nC Yes");
            Assert.Contains("1 rewarded movie(s) played", screen);
            Assert.DoesNotContain("Message:", screen);
            Assert.False(Play.Data.ConfirmMovieReward);
        }

        [Fact]
        public void CanvasScalerMatchModes()
        {
            using var play = new Play(SystemLanguage.Japanese, 1536, 2048);
            var scaler = play.Player.Find<AdaptiveCanvasScaler>();
            var canvas = play.Player.Find<Canvas>();
            // Scale sets the mode and waits a short time so the scaler can update the canvas
            // before its factor is read.
            float Scale(UnityEngine.UI.CanvasScaler.ScreenMatchMode mode)
            {
                scaler.screenMatchMode = mode;
                play.Run("wait 0.02");
                return canvas.scaleFactor;
            }
            // Expand takes the smaller ratio, 2048/1136 ≈ 1.803; Shrink takes the larger, 1536/640
            // = 2.4; MatchWidthOrHeight at 0.5 with adaptation off gives their geometric mean,
            // √(2.4 × 1.803) ≈ 2.080.
            Assert.Equal(2048f / 1136, Scale(UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand), 3);
            Assert.Equal(1536f / 640, Scale(UnityEngine.UI.CanvasScaler.ScreenMatchMode.Shrink), 3);
            scaler.IsAspectAdaptive = false;
            scaler.matchWidthOrHeight = 0.5f;
            Assert.Equal(System.Math.Sqrt(1536f / 640 * 2048f / 1136), Scale(UnityEngine.UI.CanvasScaler.ScreenMatchMode.MatchWidthOrHeight), 3);
        }

        [Fact]
        public void SpinButtonsStepTheSelectedDial()
        {
            using var play = WithItems();
            OpenPuzzle(play, 4);
            // The spin buttons show only for the selected dial: two Ups from A give Z, and
            // selecting Dial2 moves the buttons to it.
            Assert.DoesNotContain("Up1", play.Screen);
            var selected = play.Click("Dial1");
            Assert.Contains("Dial1[A]", selected);
            Assert.Contains("Up1, Down1", selected);
            Assert.Contains("Dial1[Z]", play.Run("C Up1\nC Up1"));
            Assert.Contains("Up1, Down1", play.Screen);
            var moved = play.Click("Dial2");
            Assert.DoesNotContain("Up1", moved);
            Assert.Contains("Up2, Down2", moved);

            play.Click("Back");
            OpenPuzzle(play, 2);
            // On puzzle 2's digit dial, Up1 gives 2 and Down1 steps back to 1.
            play.Click("Dial1");
            Assert.Contains("Dial1[2]", play.Click("Up1"));
            Assert.Contains("Dial1[1]", play.Click("Down1"));
        }
    }
}
