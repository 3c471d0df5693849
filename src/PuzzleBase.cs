/*
 * Shared life cycle for puzzle views. Initialize and Reset prepare state, and isLock blocks input
 * while the solved sequence runs. Solved disables Buttons, plays a cue and starts UnlockIterator,
 * which hides the base UI, closes the puzzle through Back and finally unlocks.
 */
using System.Collections;
using UnityEngine;

public abstract class PuzzleBase : ViewModelBase
{
		protected bool isLock; // ロック中か

		public ISwitchButton[] Buttons { get; protected set; }

		public virtual int HintIndex => -1; // ヒントのインデックス
		public virtual int AdHintIndex => -1; // 広告ヒントのインデックス

		// 初期化
		public virtual void Initialize()
		{
		}

		// リセット
		public virtual void Reset()
		{
				isLock = false;
		}

		// 終了時
		public virtual void Uninitialize()
		{
		}

		// タップエリアクリック
		public virtual void OnTapAreaCliecked()
		{
				ViewModels.Main.ShowTapEffect(); // タップ効果
		}

		// 戻った
		public virtual void Back()
		{
				Uninitialize();
				ViewModels.Main.CurrentPuzzle = 0;
				ViewModels.Main.UpdateMainView();
		}

		// パズル解除
		public virtual void Solved(string sound, params string[] messages)
		{
				// データを更新してアラート表示
				isLock = true;

				if (Buttons != null)
				{
						foreach (var button in Buttons)
						{
								button.IsEnabled = false;
						}
				}

				Sound.PlaySound("correct");
				// The coroutine runs on the main view model because this object is deactivated
				// inside it, and Unity stops coroutines owned by an inactive object.
				ViewModels.Main.StartCoroutine(UnlockIterator(sound, messages));
		}


		// 解除メッセージ
		public virtual IEnumerator UnlockIterator(string sound, params string[] messages)
		{
				ViewModels.Main.IsShowBaseUI = false;
				yield return new WaitForSeconds(1);
				Sound.PlaySound(sound);
				gameObject.SetActive(false);
				Back();

				if (messages != null && messages.Length > 0)
				{
						// With a single message, that message is passed as both arguments.
						yield return ViewModels.Main.ShowingMessage(messages[0], messages.Length > 1 ? messages[1] : messages[0], false);
				}
				isLock = false;
				ViewModels.Main.IsShowBaseUI = true;
		}
}
