/*
 * A scene button that steps through a ring of sprites, playing a sound and notifying ClickEvent
 * after each step. While IsEnabled is false, OnClicked, Next and Prev do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// シーンに配置されたスイッチボタン
public class SwitchButtonImage : MonoBehaviour, ISwitchButton
{
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Sprite[] images;
		private int index;

    private string clickSoundName = "switch";
    private string nextSoundName = "switch";
    private string prevSoundName = "switch";
		private bool isEnabled = true; // 有効フラグ

    public string ClickSoundName { get => clickSoundName; set => clickSoundName = value; }
    public string NextSoundName { get => nextSoundName; set => nextSoundName = value; }
    public string PrevSoundName { get => prevSoundName; set => prevSoundName = value; }
    public bool IsEnabled { get => isEnabled; set => isEnabled = value; }

		// 現在位置
    public int Index
		{
				get
				{
						return index;
				}
				set
				{
						// Assigning the current value does nothing, so the sprite is not
						// refreshed; Reset setting 0 on a button already at 0 leaves whatever
						// sprite it shows.
						if (index == value)
						{
								return;
						}

						index = value;
						buttonImage.sprite = images[index];
				}
		}

		public Action<ISwitchButton> ClickEvent { get; set; }

		// ボタンを押した
		public void OnClicked()
		{
			if( !isEnabled )	return;
			SoundMixer.Instance.PlaySound( clickSoundName );
			// Wraps around: with four sprites, index 3 goes to 0.
			Index = ( index + 1 ) % images.Length;
			if (ClickEvent != null)
			{
					ClickEvent(this);
			}
		}

		// ボタンを使って図形を反転するか
		public bool IsReversal => false;

		// ボタンを押して右へ
		public void Next()
		{
			if( !isEnabled )	return;
			SoundMixer.Instance.PlaySound( nextSoundName );
			Index = ( index + 1 ) % images.Length;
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
			// Adding images.Length keeps the dividend non-negative, so with four sprites index 0
			// goes to 3 instead of -1.
			Index = ( index - 1 + images.Length ) % images.Length;
			if (ClickEvent != null)
			{
					ClickEvent(this);
			}
		}
}
