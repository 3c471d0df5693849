/*
 * The same stepping button as the image variant, but cycling through text labels. Text returns the
 * label currently shown, and IsReversal reports whether the second label is "A".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// シーンに配置されたスイッチボタン
public class SwitchButtonText : MonoBehaviour, ISwitchButton
{
		[SerializeField]
		private Text buttonText;
		[SerializeField]
		private string[] texts;
		private int index = 0;
    private string clickSoundName = "switch";
    private string nextSoundName = "switch";
    private string prevSoundName = "switch";
		private bool isEnabled = true; // 有効フラグ

		// 現在位置
		public int Index
		{
				get
				{
						return index;
				}
				set
				{
						if (index == value)
						{
								return;
						}

						index = value;
						// Labels are applied only here, so the label set in the inspector stays
						// until the index first changes.
						buttonText.text = texts[index];
				}
		}

		public Action<ISwitchButton> ClickEvent { get; set; }
    public string ClickSoundName { get => clickSoundName; set => clickSoundName = value; }
    public string NextSoundName { get => nextSoundName; set => nextSoundName = value; }
    public string PrevSoundName { get => prevSoundName; set => prevSoundName = value; }
    public bool IsEnabled { get => isEnabled; set => isEnabled = value; }
    public string Text => buttonText.text;

		// ボタンを押した
		public void OnClicked()
		{
			if( !isEnabled )	return;
			SoundMixer.Instance.PlaySound( clickSoundName );
			// ClickEvent runs after the new index is applied, so handlers read the updated Index
			// and Text.
			Index = ( index + 1 ) % texts.Length;
			if (ClickEvent != null)
			{
					ClickEvent(this);
			}
		}

		// ボタンを使って図形を反転するか
		public bool IsReversal => texts.Length > 1 && texts[1] == "A";

		// ボタンを押して右へ
		public void Next()
		{
			if( !isEnabled )	return;
			SoundMixer.Instance.PlaySound( nextSoundName );
			Index = ( index + 1 ) % texts.Length;
			if (ClickEvent != null)
			{
					ClickEvent(this);
			}
		}

		// ボタンを押して左へ
		public void Prev()
		{
			if( !isEnabled )	return;
			SoundMixer.Instance.PlaySound( prevSoundName );
			// With three labels, index 0 steps back to (0 - 1 + 3) % 3 = 2.
			Index = ( index - 1 + texts.Length ) % texts.Length;
			if (ClickEvent != null)
			{
					ClickEvent(this);
			}
		}
}
