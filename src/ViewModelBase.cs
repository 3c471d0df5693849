/*
 * Base for view models, giving static access to the view model locator, sound mixer and data
 * model. It also holds a shared switch that shows or hides the base UI buttons and pauses native
 * ads when an overlay is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewModelBase : MonoBehaviour
{
	[ SerializeField ]
	protected Transition transition;




	// 今開いているビューモデル
	public static ViewModelLocator ViewModels { get; set; }
	public static SoundMixer Sound { get; set; }
	public static DataModel Data { get; set; }

	// カバーを表示するか
	public void SetCover( bool isShow )
	{
			ViewModels.Main.IsShowCover = isShow;
	}

	// UIの表示
	private static bool isShowBaseUI = true;
	/// <summary>
	/// The backing flag is static, so every view model sees and changes the same state; buttons and
	/// the ad pause are updated only when the value actually changes.
	/// </summary>
	public bool IsShowBaseUI
	{
		get
		{
			return isShowBaseUI;
		}
		set
		{
			if( isShowBaseUI == value )
			{
				return;
			}

			isShowBaseUI = value;
			ViewModels.Dialog.MenuButton.gameObject.SetActive( isShowBaseUI );
			ViewModels.InGameCamera.CaptureButton.gameObject.SetActive( isShowBaseUI );
			ViewModels.InGameCamera.PreviewButton.gameObject.SetActive( isShowBaseUI );
			ViewModels.Main.HintButton.gameObject.SetActive( isShowBaseUI );
			ViewModels.Main.AdHintButton.gameObject.SetActive( isShowBaseUI );
			ViewModels.Main.LeftButton.interactable = isShowBaseUI;
			ViewModels.Main.BackButton.interactable = isShowBaseUI;
			ViewModels.Main.RightButton.interactable = isShowBaseUI;
			SetNativeAdPause();
		}
	}

	// ネイティブ広告を表示する条件が揃っているかどうか
	public bool IsNativeAdEnable
	{
		get
		{
			// Ads may play only when the base UI is shown and none of the cover, item zoom, menu,
			// tutorial or camera overlays are visible.
			return IsShowBaseUI
				&& !ViewModels.Main.IsShowCover
				&& !ViewModels.Main.IsShowItemZoomView
				&& !ViewModels.Dialog.IsShowMenuView
				&& !ViewModels.Dialog.IsShowTutorialView
				&& !ViewModels.InGameCamera.IsShowConfirmView
				&& !ViewModels.InGameCamera.IsPreviewImageEnabled
				&& !ViewModels.InGameCamera.IsShowImagePreview
				&& !ViewModels.InGameCamera.IsShowimageFooter;
		}
	}

	// ネイティブ広告の表示停止処理
	public void SetNativeAdPause()
	{
		AdController.Instance.SetAdfurilyNativeMoviePause(IsNativeAdEnable);
	}

	public void InvokeAnalyticsEvent(string eventName)
	{
	}
}
