/*
 * Lets the player place three coin items into three disc slots and checks the arrangement.
 * input[i] holds the item number sitting in slot i, or 0 when it is empty. Taps pick a coin back
 * up, swap it for the selected item, or drop the selected item into an empty slot. Once all slots
 * are filled, the arrangement is compared with Answer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 円盤を動かしてめくるパズル
public class Puzzle9 : PuzzleBase
{
		[SerializeField]
		private Image[] coinImages;
		[SerializeField]
		private Sprite[] coin1Images;
		[SerializeField]
		private Sprite[] coin2Images;
		[SerializeField]
		private Sprite[] coin3Images;

		private static readonly int[] Answer = {1,2,3};
	  private int[] input = new int[3];
		private List<Sprite[]> images;

		// 初期化
		public override void Initialize()
		{
				base.Initialize();
				images = new List<Sprite[]> { coin1Images, coin2Images, coin3Images };
				Reset();
		}

		// リセット
		public override void Reset()
		{
				base.Reset();
				input = new int[3];
				UpdateCoinImages();
		}

		// 終了
		public override void Uninitialize()
		{
				base.Uninitialize();
				Data.ResetPuzzleItems();
				ViewModels.Main.UpdateItemList();
		}

		// 画像の更新
		private void UpdateCoinImages()
		{
				for (var i = 0; i < coinImages.Length; i++)
				{
						// Slot i draws from the i-th sprite array indexed by its item number; with
						// input = {0, 2, 0}, slot 1 shows coin2Images[2] and slot 0 shows
						// coin1Images[0].
						coinImages[i].sprite = images[i][input[i]];
				}
		}
		public override int HintIndex => Data.GetItem1 && Data.GetItem2 && Data.GetItem3 ? DataModel.HintPuzzle09 : DataModel.HintNeedsItem;
		public override int AdHintIndex => DataModel.AdHintPuzzle09;

		// ボタンクリック時
		public void OnImageButtonClicked(int index)
		{
				if (isLock)
				{
						return;
				}

				if (!ViewModels.Main.IsItemSelected)
				{
						switch (input[index])
						{
						case 1:
						case 2:
						case 3:
								ViewModels.Main.AddItem(input[index], true); // アイテムを取得
								input[index] = 0;
								UpdateCoinImages();
								break;
						default:
								ViewModels.Main.ShowTapEffect(); // タップ効果
								break;
						}
						return;
				}

				var itemIndex = Data.OwnItemIndexs[ViewModels.Main.SelectItemIndex];
				// Only item numbers up to 3 can go into a slot; any other selected item just shows
				// the tap effect.
				if (itemIndex > 3)
				{
						ViewModels.Main.ShowTapEffect(); // タップ効果
						return;
				}

				// Tapping an occupied slot with an item selected swaps coins: the old coin returns
				// to the inventory and the selected one leaves it. This path never runs the
				// solution check.
				switch (input[index])
				{
				case 1:
				case 2:
				case 3:
						ViewModels.Main.AddItem(input[index], true); // アイテムを取得
						input[index] = itemIndex;
						ViewModels.Main.RemoveItem(input[index]);
						UpdateCoinImages();
						break;
				default:
						Sound.PlaySound("set");
						input[index] = itemIndex;
						ViewModels.Main.RemoveItem(input[index]);
						UpdateCoinImages();

						// The answer is tested only when no slot is still 0; for example, {1, 0,
						// 3} stops here.
						if (input.Count(x => x < 1) > 0)
						{
								break;
						}

						if (!Data.SolvedPuzzle9 && input.ToArray().SequenceEqual(Answer))
						{
								Data.SolvedPuzzle9 = true;

								ViewModels.Main.CurrentPuzzle = 0;
								ViewModels.Main.MoveSpot(States.Zoom19 , 0 , false);
								ViewModels.Main.UpdateMainView();
								InvokeAnalyticsEvent("puzzle8");
								Solved(null);
						}
						else
						{
								Sound.PlaySound("reset");
						}
						break;
				}
		}


		// 解除時
		public override IEnumerator UnlockIterator(string sound, params string[] messages)
		{
				// Unlike the base coroutine, this ignores its arguments, plays a fixed sound and
				// does not call Back. Uninitialize is therefore skipped here, and CurrentPuzzle
				// was already set to 0 in OnImageButtonClicked.
				ViewModels.Main.IsShowBaseUI = false;
				yield return new WaitForSeconds(1);
				Sound.PlaySound("switch");
				gameObject.SetActive(false);
				isLock = false;
				ViewModels.Main.IsShowBaseUI = true;
		}
}
