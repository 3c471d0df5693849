/*
 * Contract for a clickable control that steps its Index with Next and Prev and names a sound for
 * each action. ClickEvent receives the button itself.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public interface ISwitchButton
{
    int Index { get; set; }

    Action<ISwitchButton> ClickEvent { get; set; }

    string ClickSoundName { get; set; }
    string NextSoundName { get; set; }
    string PrevSoundName { get; set; }
    bool IsEnabled { get; set; }

    void OnClicked();

    bool IsReversal { get; }
    void Next();
    void Prev();
}
