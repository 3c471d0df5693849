/*
 * Drives the in-game dialog layer: a menu panel, a two-page tutorial and a checkbox for the
 * special suffix option stored in Data.IsCatSuffix. The menu and tutorial panels are switched
 * through guarded properties. Opening the menu hides the main view model's base UI, and closing
 * the menu or the tutorial restores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogViewModel : ViewModelBase {

	// メニュー
	[SerializeField] GameObject menuView;
	[SerializeField] public Button MenuButton;

	// チュートリアル
	[SerializeField] GameObject tutorialView;
	[SerializeField] GameObject playGuideView;
	[SerializeField] GameObject viewGuideView;

	// 猫語尻
	[SerializeField] Image checkImage;
	[SerializeField] Button specialOptionCheckBox;
	
	[SerializeField] LocalizeText topButtonsDescription;

	public void Start()
	{
		// スペシャルオプション
		if( LocalizeText.IsJapanese )
		{
			// The checkbox is switched on only for Japanese; otherwise it keeps the active state
			// the scene gives it. The check mark mirrors the saved flag.
			specialOptionCheckBox.gameObject.SetActive( true );
			checkImage.gameObject.SetActive( Data.IsCatSuffix );
		}

		
	}
	
	bool isShowMenuView = false;
	public bool IsShowMenuView
	{
		get{ return isShowMenuView; }
		set
		{
			// Returning early on an equal value avoids toggling the panel and calling
			// SetNativeAdPause again when nothing changed.
			if( isShowMenuView == value )return;

			isShowMenuView = value;
			menuView.gameObject.SetActive( isShowMenuView );
			SetNativeAdPause();
		}
	}
	
	bool isShowTutorialView = false;
	public bool IsShowTutorialView
	{
		get{ return isShowTutorialView; }
		set
		{
			if( isShowTutorialView == value )return;

			isShowTutorialView = value;
			tutorialView.gameObject.SetActive( isShowTutorialView );
			SetNativeAdPause();
		}
	}
	
	public void OnMenuButtonClicked()
	{
		ViewModels.Main.IsShowBaseUI = false;
		IsShowMenuView = true;
	}
	
	public void OnMenuCloseButtonClicked()
	{
		IsShowMenuView = false;
		ViewModels.Main.IsShowBaseUI = true;
	}
	
	public void OnTitleButtonClicked()
	{
		// Passes the scene name "Title", so the fade-out loads that scene once the overlay is
		// opaque.
		StartCoroutine (transition.FadeOut ("Title"));
	}
	
	// 猫語尻にする
	public void OnSpecialOptionCheckBoxClicked()
	{
		Sound.PlaySound ("unlock");

		// Flips the check mark, then saves its new activeInHierarchy state, so the stored flag
		// follows what the hierarchy reports after the toggle.
		checkImage.gameObject.SetActive( ! checkImage.gameObject.activeInHierarchy );

		Data.IsCatSuffix = checkImage.gameObject.activeInHierarchy;
	}

	public void OnTutorialButtonClicked()
	{
		ShowTutorial();
	}

	public void ShowTutorial()
	{
		// Always restarts at the first guide page and closes the menu panel; the base UI stays as
		// the menu left it.
		playGuideView.SetActive( true );
		viewGuideView.SetActive( false  );
		
		IsShowTutorialView = true;
		IsShowMenuView = false;
	}
	
	public void OnTutorialNextButtonClicked()
	{
		playGuideView.SetActive( false  );
		viewGuideView.SetActive( true  );
		
		// The base UI returns on the second page while the tutorial panel itself stays open.
		ViewModels.Main.IsShowBaseUI = true;
	}
	
	public void OnTutorialCloseButtonClicked()
	{
		IsShowTutorialView = false;
		ViewModels.Main.IsShowBaseUI = true;

		// UpdateMoveButtons is called only when the hint or ad-hint button is usable and its
		// instruction has not been confirmed yet.
		if( ( ! Data.ConfirmHintInstruction && ViewModels.Main.HintButton.interactable )
		   || ( ! Data.ConfirmAdHintInstruction && ViewModels.Main.AdHintButton.interactable ) )
		{
			ViewModels.Main.UpdateMoveButtons();
		}
	}
}
