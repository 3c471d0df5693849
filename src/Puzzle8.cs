/*
 * Records the order in which the statue image buttons are pressed and checks it against a fixed
 * six-step sequence. Each click cycles that button's image, then its 1-based position is appended
 * to input. After the sixth press the puzzle is either solved through PuzzleBase.Solved or wiped
 * with a reset sound.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 彫像パズル
public class Puzzle8 : PuzzleBase
{
		[SerializeField]
		private SwitchButtonImage[] imageButtons;

		private List<int> input = new(); // 入力されているパターン

		/// <summary>
		/// Positions are 1-based: pressing buttons 0, 1, 2, 3, 4 and then 0 again yields 1, 2, 3,
		/// 4, 5, 1.
		/// </summary>
		private static readonly int[] Answer = { 1, 2, 3, 4, 5, 1};
		public override int AdHintIndex => Data.SolvedPuzzle11 ? base.AdHintIndex : DataModel.AdHintPuzzle08;

		// 初期化
		public override void Initialize()
		{
				base.Initialize();
				Buttons = imageButtons;
				foreach (var button in Buttons)
				{
						button.ClickEvent = OnImageButtonClicked;
				}

				Reset();
		}

		// リセット
		public override void Reset()
		{
				base.Reset();

				foreach (var button in imageButtons)
				{
						button.Index = 0;
				}
				input.Clear();
		}

		// ボタン押下時
		public void OnImageButtonClicked(ISwitchButton button)
		{
				if (isLock)
				{
						return;
				}

				var index = Buttons.ToList().IndexOf(button);

				// 入力パターンを更新する
				if (input.Count < Answer.Length)
				{
						input.Add(index + 1);
				}

				// チェック
				if (input.Count != Answer.Length)
				{
						// 文字数合わない
						return;
				}

				if (!Data.SolvedPuzzle8 && input.ToArray().SequenceEqual(Answer))
				{
						Data.SolvedPuzzle8 = true;

						foreach (var switchButton in Buttons)
						{
								switchButton.IsEnabled = false;
						}

						InvokeAnalyticsEvent("puzzle1");
						Solved("open3");
				}
				else
				{
						// Any wrong six-press sequence, or any full sequence once already solved,
						// returns every image to index 0 and empties input.
						Sound.PlaySound("reset");
						Reset();
				}
		}
}
