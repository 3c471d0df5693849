/*
 * Drives an in-game capture screen. The capture button copies the main view's current base image
 * and up to three part images into a capture material, then waits through a shutter animation and
 * shows a confirm view with an anchor footer. Confirming writes the current indices into the slot
 * at the current anchor, saves, and advances the oldest-memo pointer cyclically; cancelling steps
 * the anchor back one. Preview uses the same anchor index and saved slot arrays, stepping through
 * filled slots and reloading the preview material's textures. Each visibility setter ignores
 * unchanged values and calls SetNativeAdPause only after a real toggle.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面メモビューのビューモデル
/// </summary>
public class InGameCameraViewModel : ViewModelBase
{
    [SerializeField] public Button CaptureButton;

    [SerializeField] private GameObject confirmView;
    [SerializeField] private Material captureImage;
    [SerializeField] private RawImage[] captureSubImages;

    [SerializeField] public Button PreviewButton;

    [SerializeField] private GameObject imagePreview;
    [SerializeField] private Material previewImage;
    [SerializeField] private RawImage[] previewSubImages;

    [SerializeField] private GameObject imageFooter;
    [SerializeField] private RawImage currentAnchor;
    [SerializeField] private Image[] savedAnchors;
    [SerializeField] private Animator shutterAnimator;

    private bool isShowConfirmView;
    private bool isPreviewImageEnabled;
    private bool isShowImagePreview;
    private bool isShowimageFooter;
    /// <summary>
    /// Shared by the capture and preview paths: it picks the slot that confirm writes to and the
    /// slot whose images preview shows.
    /// </summary>
    private int currentAnchorIndex;

    public bool IsShowConfirmView
    {
        get { return isShowConfirmView; }
        set
        {
            // The early return means SetActive and SetNativeAdPause run only when the value
            // actually changes.
            if(isShowConfirmView == value) { return; }
            isShowConfirmView = value;
            confirmView.gameObject.SetActive(isShowConfirmView);
            SetNativeAdPause();
        }
    }

    public bool IsPreviewImageEnabled
    {
        get { return isPreviewImageEnabled; }
        set
        {
            if(isPreviewImageEnabled == value) { return; }
            isPreviewImageEnabled = value;
            PreviewButton.interactable = isPreviewImageEnabled;
            SetNativeAdPause();
        }
    }

    public bool IsShowImagePreview
    {
        get { return isShowImagePreview; }
        set
        {
            if(isShowImagePreview == value) { return; }
            isShowImagePreview = value;
            imagePreview.gameObject.SetActive(isShowImagePreview);
            SetNativeAdPause();
        }
    }

    public bool IsShowimageFooter
    {
        get { return isShowimageFooter; }
        set
        {
            if(isShowimageFooter == value) { return; }
            isShowimageFooter = value;
            imageFooter.gameObject.SetActive(isShowimageFooter);
            SetNativeAdPause();
        }
    }

    public int CurrentAnchorIndex
    {
        get { return currentAnchorIndex; }
        set
        {
            if(currentAnchorIndex == value) { return; }
            currentAnchorIndex = value;
            // Each index step moves the marker 52 units along x, starting at -172; index 0 gives
            // -172 and index 3 gives -16.
            currentAnchor.rectTransform.localPosition = new Vector3(currentAnchorIndex * 52 - 172, 24, 0);
        }
    }

    /// <summary>
    /// セーブしたイメージを更新する
    /// </summary>
    public void UpdateSavedImages()
    {
        // The button is enabled only when the first slot holds a value above zero.
        PreviewButton.interactable = Data.SaveMemos[0] > 0;
    }

    /// <summary>
    /// アンカーの表示を更新する
    /// </summary>
    private void UpdateImageAnchors()
    {
        // Each anchor icon is shown when its slot value is above zero, and only the slot at
        // currentAnchorIndex feeds the preview material.
        for(int i = 0; i < DataModel.Instance.SaveSubMemos.Count; i++)
        {
            savedAnchors[i].gameObject.SetActive(DataModel.Instance.SaveMemos[i] > 0);
            if(i == currentAnchorIndex)
            {
                previewImage.SetTexture("_BaseTex", ViewModels.Main.stateImages[DataModel.Instance.SaveMemos[i]]);
                // Missing parts fall back to stateImages[0], so a slot storing one sub index gets
                // image 0 for parts 2 and 3.
                previewImage.SetTexture("_Part1Tex", ViewModels.Main.stateImages[DataModel.Instance.SaveSubMemos[i].Length > 0 ? DataModel.Instance.SaveSubMemos[i][0] : 0]);
                previewImage.SetTexture("_Part2Tex", ViewModels.Main.stateImages[DataModel.Instance.SaveSubMemos[i].Length > 1 ? DataModel.Instance.SaveSubMemos[i][1] : 0]);
                previewImage.SetTexture("_Part3Tex", ViewModels.Main.stateImages[DataModel.Instance.SaveSubMemos[i].Length > 2 ? DataModel.Instance.SaveSubMemos[i][2] : 0]);
            }
        }
    }

    public void OnCaptureButtonClicked()
    {
        // The same fallback applies here: parts beyond the count of current sub indices use
        // stateImages[0].
        captureImage.SetTexture("_BaseTex", ViewModels.Main.stateImages[ViewModels.Main.CurrentImageIndex]);
        captureImage.SetTexture("_Part1Tex", ViewModels.Main.stateImages[ViewModels.Main.CurrentSubImageIndexs.Count > 0 ? ViewModels.Main.CurrentSubImageIndexs[0] : 0]);
        captureImage.SetTexture("_Part2Tex", ViewModels.Main.stateImages[ViewModels.Main.CurrentSubImageIndexs.Count > 1 ? ViewModels.Main.CurrentSubImageIndexs[1] : 0]);
        captureImage.SetTexture("_Part3Tex", ViewModels.Main.stateImages[ViewModels.Main.CurrentSubImageIndexs.Count > 2 ? ViewModels.Main.CurrentSubImageIndexs[2] : 0]);

        // Once the first slot is filled, the anchor jumps to OldestMemo so that confirming
        // overwrites that slot; otherwise the anchor keeps its value.
        if(DataModel.Instance.SaveMemos[0] > 0) { CurrentAnchorIndex = DataModel.Instance.OldestMemo; }

        SetCover(true);
        IsShowBaseUI = false;
        StartCoroutine(Shutter());
    }

    private IEnumerator Shutter()
    {
        //まずはシャッター切る
        shutterAnimator.SetTrigger("Shutter");
        // The sound plays 0.39 seconds after the trigger, and the cover lifts 1.2 seconds after
        // it.
        yield return new WaitForSeconds(0.39f);
        Sound.PlaySound("camera");
        yield return new WaitForSeconds(0.81f);
        SetCover(false);

        IsShowConfirmView = true;
        IsShowimageFooter = true;
        UpdateImageAnchors();
        // IsShowBaseUI is set to false again after the wait, and the main view's move and back
        // buttons are hidden while the confirm view is up.
        IsShowBaseUI = false;
        ViewModels.Main.LeftButton.gameObject.SetActive(false);
        ViewModels.Main.RightButton.gameObject.SetActive(false);
        ViewModels.Main.BackButton.gameObject.SetActive(false);

        // The flag is set before the message coroutine starts, so the instruction appears only on
        // the first capture.
        if(!DataModel.Instance.IsShowCaptureInstruction)
        {
            DataModel.Instance.IsShowCaptureInstruction = true;
            StartCoroutine(ViewModels.Main.ShowingMessage("画面メモは最大7枚まで保存できます\n\n7枚を超えた場合、古いものから上書きされます", "You can stock max 7 memo images.\n\nIf it is beyond the 7 sheets, it will be overwritten from the old one.", false));
        }
    }

    public void OnCaptureConfirmButtonClicked()
    {
        Data.SaveMemos[currentAnchorIndex] = ViewModels.Main.CurrentImageIndex;
        // Appends a single placeholder so that the indexer assignment below has an entry to
        // replace when the anchor index equals the list's count.
        if(Data.SaveSubMemos.Count <= currentAnchorIndex)
        {
            Data.SaveSubMemos.Add(new int[0]);
        }
        // ToArray stores a separate array, so later changes to the main view's list do not alter
        // the saved memo.
        Data.SaveSubMemos[currentAnchorIndex] = ViewModels.Main.CurrentSubImageIndexs.ToArray();
        Data.Save();
        UpdateSavedImages();

        IsShowimageFooter = false;
        IsShowConfirmView = false;
        IsShowBaseUI = true;

        // Wraps around the anchor count; with 7 anchors, 6 becomes 0. The anchor itself is not
        // moved here; the next capture picks up the new value.
        Data.OldestMemo = (Data.OldestMemo + 1) % savedAnchors.Length;
        ViewModels.Main.UpdateMoveButtons();
    }

    public void OnCaptureCancelButtonClicked()
    {
        IsShowimageFooter = false;
        IsShowConfirmView = false;
        IsShowBaseUI = true;
        if(Data.SaveMemos[0] > 0)
        {
            // Steps back one with wraparound; with 7 anchors, index 0 becomes 6.
            CurrentAnchorIndex = (currentAnchorIndex - 1 + savedAnchors.Length) % savedAnchors.Length;
        }
        ViewModels.Main.UpdateMoveButtons();
    }

    public void OnPreviewButtonClicked()
    {
        UpdateImageAnchors();
        IsShowBaseUI = false;
        IsShowImagePreview = true;
        IsShowimageFooter = true;
    }

    public void OnPreviewPrevButtonClicked()
    {
        // Counts filled slots and wraps within them; with 3 filled slots, index 0 goes to 2.
        var length = Data.SaveMemos.Count(s => s > 0);
        CurrentAnchorIndex = (length + currentAnchorIndex - 1) % length;
        UpdateImageAnchors();
    }

    public void OnPreviewBackButtonClicked()
    {
        IsShowimageFooter = false;
        IsShowImagePreview = false;
        IsShowBaseUI = true;
    }

    public void OnPreviewNextButtonClicked()
    {
        var length = Data.SaveMemos.Count(s => s > 0);
        // Wraps forward within the filled slots; with 3 filled slots, index 2 goes to 0.
        CurrentAnchorIndex = (currentAnchorIndex + 1) % length;
        UpdateImageAnchors();
    }
}
