/*
 * Runs the main play screen, and every step works through shared game state in `Data`, `States`
 * and `ViewModels`. It shows the current spot's images by filling four texture slots on two
 * materials, one for each of two alternating views. When the scene changes, it fades, zooms or
 * slides from one view to the other while hiding the base UI and blocking taps. It also keeps the
 * item slots, the hint and ad-hint buttons, the one-time instruction overlays and a fading message
 * box with one-shot Yes/Close callbacks. Around every view change it hides or reshows a native
 * movie ad. The usual flow is `MoveSpot` → `UpdateMainView` → a transition coroutine →
 * `UpdateMoveButtons`, and that last call clears the tap lock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class MainViewModel : ViewModelBase
{
    /// <summary>
    /// Multiplies the shifted pointer position in `OnTapAreaCliecked`; 1920/1620 ≈ 1.185.
    /// </summary>
    static readonly float Rate = 1920.0f / 1620.0f;

	[SerializeField]
	GameObject mainViewA;

    [SerializeField]
	GameObject mainViewB;

    [SerializeField]
    RawImage viewA;

    [SerializeField]
    RawImage viewB;

    /// <summary>
    /// Each material draws `_BaseTex` with three part textures over it; only `viewAShader`'s
    /// `_Color` alpha is animated by the transitions, so view A is the layer that fades over view
    /// B.
    /// </summary>
    [SerializeField]
    Material viewAShader;

    [SerializeField]
    Material viewBShader;

    [SerializeField]
    GameObject hintInstructionGrayCover;

    [SerializeField]
    GameObject hintInstruction;

    [SerializeField]
    GameObject adHintInstruction;

    [SerializeField]
    GameObject cameraInstruction;

	[SerializeField]
	RawImage messageView;

    [SerializeField]
    RawImage messageBackground;

	[SerializeField]
	Text message;

	[SerializeField]
	GameObject itemZoomView;

	[SerializeField]
	GameObject yesNoButtons;

    [SerializeField]
    Button messageCloseButton;

    [SerializeField]
    public Button HintButton;

	[SerializeField]
    public Button AdHintButton;

    [SerializeField]
    public Button LeftButton;

    [SerializeField]
    public Button BackButton;

    [SerializeField]
    public Button RightButton;

    [SerializeField]
    Button[] selectItemButtons;

    [SerializeField]
    Button selectItem;

    /// <summary>
    /// Indexed by the spot's image indices; entry 0 also fills any part slot that has no sub-image,
    /// so the array must not be empty.
    /// </summary>
    [SerializeField]
    public Texture[] stateImages;

	[SerializeField]
	Sprite[] itemImages;

    [SerializeField]
    Sprite[] smallItemImages;

    /// <summary>
    /// Matched by position with `selectItemButtons` and `Data.OwnItemIndexs`; both of those must be
    /// at least as long as this array.
    /// </summary>
    [SerializeField]
    Image[] ownImages;

    [SerializeField]
    Image zoomItemImage;

    [SerializeField]
    GameObject tapEffect;

	[SerializeField]
    GameObject cover;

    /// <summary>
    /// When set, `UpdateMoveButtons` draws an overlay for every tap rectangle of the current spot.
    /// </summary>
    [SerializeField]
    bool showTapAreas;

    [SerializeField]
    GameObject tapAreaView;

    [SerializeField]
    GameObject tapAreaOverlay;

    /// <summary>
    /// True when view A holds the current scene. It is flipped as soon as a transition starts, so a
    /// non-animated refresh repaints the view that is now in front.
    /// </summary>
    bool isShowA;

    /// <summary>
    /// Set at the start of `UpdateMainView` and during a shake; cleared by `UpdateMoveButtons`, by
    /// the puzzle branch of `UpdateMainView` and by the end of `ShakeIterator`. While it is set, a
    /// tap only shows its effect.
    /// </summary>
    bool isTapLock;

    /// <summary>
    /// One-shot callbacks: the message button handlers run them once and then set them to null.
    /// </summary>
    public System.Action YesAction;

    public System.Action MessageCloseAction;

	public MainViewModel() { }

    /// <summary>
    /// The gray cover stays on while either instruction is visible, so each setter reads the other
    /// overlay's state before it changes its own.
    /// </summary>
    bool IsShowHintInstruction {
        get { return hintInstruction.activeInHierarchy; }
        set {
            hintInstructionGrayCover.SetActive(value || IsShowAdHintInstruction);
            hintInstruction.SetActive(value);
        }
    }

	bool IsShowAdHintInstruction {
        get { return adHintInstruction.activeInHierarchy; }
        set {
            hintInstructionGrayCover.SetActive(value || IsShowHintInstruction);
            adHintInstruction.SetActive(value);
        }
    }

    public Sprite[] ItemImages { get { return itemImages; } }

    /// <summary>
    /// Calls `SetNativeAdPause` after every change to the cover.
    /// </summary>
    public bool IsShowCover {
        get { return cover.activeInHierarchy; }
        set {
            cover.SetActive(value);
            SetNativeAdPause();
        }
    }

    /// <summary>
    /// 0 means the spot view is showing; a value N &gt; 0 selects `ViewModels.Puzzles[N - 1]`.
    /// </summary>
    public int CurrentPuzzle { get; set; }

	/// <summary>
	/// Puts `stateImages[0]` in every slot of both materials so they have textures before the first
	/// `SetCurrentViewShader` call.
	/// </summary>
	public void Awake() {
        viewAShader.SetTexture("_BaseTex", stateImages[0]);
        viewAShader.SetTexture("_Part1Tex", stateImages[0]);
        viewAShader.SetTexture("_Part2Tex", stateImages[0]);
        viewAShader.SetTexture("_Part3Tex", stateImages[0]);
        viewBShader.SetTexture("_BaseTex", stateImages[0]);
        viewBShader.SetTexture("_Part1Tex", stateImages[0]);
        viewBShader.SetTexture("_Part2Tex", stateImages[0]);
        viewBShader.SetTexture("_Part3Tex", stateImages[0]);
    }

	/// <summary>
	/// Reads `Data.CurrentSpot` on every access, so it points to the new spot once `MoveSpot`
	/// assigns that index.
	/// </summary>
	public SpotBase CurrentSpot { get { return States.Models[Data.CurrentSpot]; } }

    public int CurrentImageIndex { get { return CurrentSpot.CurrentImageIndex; } }

    public List<int> CurrentSubImageIndexs { get { return CurrentSpot.CurrentSubImages; } }

    /// <summary>
    /// Locks taps, then hides the ad (inside the spot's ad area when not in a puzzle) before
    /// anything changes. A puzzle is shown at once and unlocks taps itself. For a spot, the
    /// animated path runs only when `animation` is true and `direction` is 0, so the delta it
    /// passes is 240 × 0 = 0 and the transition zooms. Every other call repaints the visible view
    /// in place.
    /// </summary>
    public void UpdateMainView(bool animation = true, int direction = 0) {
        isTapLock = true;

        var adArea = CurrentSpot.NativeMovieAdArea;

        if (AdController.Instance.IsAdfurilyNativeMovieShowing) {
            if (CurrentPuzzle < 1 && adArea != default(Rect)) {
                AdController.Instance.HideAdfurilyNativeMovie((int)adArea.x, (int)adArea.y, (int)adArea.width, (int)adArea.height);
            } else {
                AdController.Instance.HideAdfurilyNativeMovie();
            }
        }

        if (CurrentPuzzle > 0) {
            var currentView = ViewModels.Puzzles[CurrentPuzzle - 1];
            currentView.Initialize();
            currentView.gameObject.SetActive(true);

            LeftButton.gameObject.SetActive(false);
            RightButton.gameObject.SetActive(false);
            BackButton.gameObject.SetActive(true);
            ViewModels.InGameCamera.CaptureButton.interactable = false;

            HintButton.interactable = currentView.HintIndex >= 0;
            if (!Data.ConfirmHintInstruction && HintButton.interactable) {
                IsShowHintInstruction = true;
            }

            AdHintButton.interactable = currentView.AdHintIndex >= 0 && AdController.Instance.IsMovieRewardReady;
            if (!Data.ConfirmAdHintInstruction && AdHintButton.interactable) {
                IsShowAdHintInstruction = true;
            }

            isTapLock = false;
        } else {
            // Redraws the view in front, reshows the ad, and lets `UpdateMoveButtons` clear the
            // tap lock.
            if (!animation || direction != 0) {
                if (isShowA) {
                    SetCurrentViewShader(viewAShader);
                } else {
                    SetCurrentViewShader(viewBShader);
                }

                if (CurrentPuzzle < 1 && adArea != default(Rect)) {
                    AdController.Instance.ShowAdfurilyNativeMovie((int)adArea.x, (int)adArea.y, (int)adArea.width, (int)adArea.height);
                }

                UpdateMoveButtons();
            } else {
                // Hides the base UI and navigation buttons and resets the item selection while the
                // other view animates in; the transition later calls `UpdateMoveButtons` to
                // restore them.
                IsShowBaseUI = false;

                LeftButton.gameObject.SetActive(false);
                RightButton.gameObject.SetActive(false);
                BackButton.gameObject.SetActive(false);

                SelectItemIndex = 0;
                IsItemSelected = false;

                if (isShowA) {
                    StartCoroutine(TransitionB(240.0f * direction));
                } else {
                    StartCoroutine(TransitionA(240.0f * direction));
                }

                isShowA = !isShowA;
            }
        }
    }

	/// <summary>
	/// Uses up to three entries of `CurrentSubImages`, in order; any missing entry falls back to
	/// `stateImages[0]` and extra entries are ignored. Example: sub-images [5] give Part1 =
	/// `stateImages[5]` and Part2 = Part3 = `stateImages[0]`.
	/// </summary>
	void SetCurrentViewShader(Material mainView) {
        mainView.SetTexture("_BaseTex", stateImages[CurrentImageIndex]);
        mainView.SetTexture("_Part1Tex", CurrentSubImageIndexs.Count > 0 ? stateImages[CurrentSubImageIndexs[0]] : stateImages[0]);
        mainView.SetTexture("_Part2Tex", CurrentSubImageIndexs.Count > 1 ? stateImages[CurrentSubImageIndexs[1]] : stateImages[0]);
        mainView.SetTexture("_Part3Tex", CurrentSubImageIndexs.Count > 2 ? stateImages[CurrentSubImageIndexs[2]] : stateImages[0]);
    }

    public void Shake() {
        StartCoroutine(ShakeIterator());
    }

    /// <summary>
    /// Sets navigation, capture and hint buttons from the current spot's flags. Each instruction
    /// overlay opens only if no tutorial is showing, the player has not confirmed it yet, and its
    /// button is enabled.
    /// </summary>
    public void UpdateMoveButtons() {
        LeftButton.gameObject.SetActive(CurrentSpot.IsLeftEnabled);
        RightButton.gameObject.SetActive(CurrentSpot.IsRightEnabled);
        BackButton.gameObject.SetActive(CurrentSpot.IsBackEnabled);

        ViewModels.InGameCamera.CaptureButton.interactable = CurrentSpot.IsCaptureEnabled;

        HintButton.interactable = CurrentSpot.HintIndex >= 0;
        if (!ViewModels.Dialog.IsShowTutorialView && !Data.ConfirmHintInstruction && HintButton.interactable) {
            IsShowHintInstruction = true;
        }

        AdHintButton.interactable = CurrentSpot.AdHintIndex >= 0 && AdController.Instance.IsMovieRewardReady;
        if (!ViewModels.Dialog.IsShowTutorialView && !Data.ConfirmAdHintInstruction && AdHintButton.interactable) {
            IsShowAdHintInstruction = true;
        }

        isTapLock = false;

        // Rebuilds the debug overlays. `Destroy` is deferred to the end of the frame, so reading
        // children by index over the saved count still works. The rectangle's y is negated for the
        // anchored position, and every value is scaled by 1.25, the same factor
        // `OnTapAreaCliecked` divides out.
        if (showTapAreas) {
            var childCount = tapAreaView.transform.childCount;
            for (var i = 0; i < childCount; i++) {
                Destroy(tapAreaView.transform.GetChild(i).gameObject);
            }

            foreach (var tapArea in CurrentSpot.CurrentTapAres) {
                var overlay = Instantiate(tapAreaOverlay);
                overlay.transform.parent = tapAreaView.transform;
                var overlayRectTransform = overlay.GetComponent<RectTransform>();
                overlayRectTransform.SetParent(tapAreaView.transform);
                overlayRectTransform.localScale = Vector3.one;
                overlayRectTransform.anchoredPosition3D = new Vector3(tapArea.x, -tapArea.y, 0) * 1.25f;
                overlayRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tapArea.width * 1.25f);
                overlayRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tapArea.height * 1.25f);
            }
        }
    }

	/// <summary>
	/// History is pushed only on a forward move to a different spot, but it is saved on every call.
	/// The old spot is uninitialized before `Data.CurrentSpot` changes, because `CurrentSpot` reads
	/// that index. The state is set before `Initialize`, and whatever state `Initialize` leaves is
	/// copied back to `Data`. The move ends with a zoom transition.
	/// </summary>
	public void MoveSpot(int spotIndex, int state = 0, bool isBack = false) {
        if (!isBack && Data.CurrentSpot != spotIndex) {
            Data.SpotHistories.Push(Data.CurrentSpot);
            Data.StateHistories.Push(Data.CurrentSpotState);
        }
        Data.SaveHistories();

        CurrentSpot.Uninitialize();
        Data.CurrentSpot = spotIndex;
        CurrentSpot.CurrentState = state;
        CurrentSpot.Initialize();
        Data.CurrentSpotState = CurrentSpot.CurrentState;

        SelectItemIndex = 0;
        IsItemSelected = false;

        UpdateMainView(true, 0);
    }

	/// <summary>
	/// Quintic ease-out: returns max × ((t − 1)^5 + 1), so t = 0 gives 0 and t = 1 gives max. At t
	/// = 0.5, (−0.5)^5 = −0.03125, which gives 0.96875 × max.
	/// </summary>
	static float QuinticOut(float time, float max) {
		var timeTemp = time / 1.0f - 1.0f;

		return max * (timeTemp * timeTemp * timeTemp * timeTemp * timeTemp + 1);
	}

    /// <summary>
    /// Activates both views with A fully transparent, and fills A's textures one frame later. Over
    /// 8 frames (i = 0…224) A's alpha rises and its scale eases from 1.1 toward 1; at i = 32 the
    /// scale is about 1.051. Then it snaps to opaque at scale 1 and, a frame later, restores the
    /// buttons, hides B and initializes the spot again.
    /// </summary>
    IEnumerator ZoomingA() {
        viewAShader.SetColor("_Color", new Color32(255, 255, 255, 0));
        mainViewA.SetActive(true);
        mainViewB.SetActive(true);

        yield return new WaitForEndOfFrame();
        SetCurrentViewShader(viewAShader);

        for(var i = 0; i < 256; i += 32) {
            var time = i / 255.0f;
			var scale = 1.1f - QuinticOut(time, 0.1f);
            viewAShader.SetColor("_Color", new Color32(255, 255, 255, (byte)i));
            viewA.rectTransform.localScale = new Vector3(scale, scale, 1.0f);
            yield return new WaitForEndOfFrame();
        }

        viewAShader.SetColor("_Color", Color.white);
        viewA.rectTransform.localScale = Vector3.one;
        IsShowBaseUI = true;

        yield return new WaitForEndOfFrame();

        UpdateMoveButtons();
        mainViewB.SetActive(false);
        CurrentSpot.Initialize();
    }

    /// <summary>
    /// Mirror of `ZoomingA`: A starts opaque and its alpha falls over 8 frames to uncover B
    /// underneath, while B's scale eases from 1.1 toward 1. At the end A is fully transparent and
    /// then deactivated.
    /// </summary>
    IEnumerator ZoomingB() {
        viewAShader.SetColor("_Color", Color.white);
        mainViewA.SetActive(true);
        mainViewB.SetActive(true);

        var viewRect = mainViewB.GetComponent<RectTransform>();

        yield return new WaitForEndOfFrame();
        SetCurrentViewShader(viewBShader);

        for (var i = 0; i < 256; i += 32) {
            var time = i / 255.0f;
            var scale = 1.1f - QuinticOut(time, 0.1f);
            viewAShader.SetColor("_Color", new Color32(255, 255, 255, (byte)(255 - i)));
            viewB.rectTransform.localScale = new Vector3(scale, scale, 1.0f);
            yield return new WaitForEndOfFrame();
        }

        viewAShader.SetColor("_Color", new Color32(255, 255, 255, 0));
        viewRect.localScale = Vector3.one;
        IsShowBaseUI = true;

        yield return new WaitForEndOfFrame();

        UpdateMoveButtons();
        mainViewA.SetActive(false);
        CurrentSpot.Initialize();
    }

	/// <summary>
	/// With a zero delta it zooms, then shows or hides the ad using the area read before the zoom.
	/// Otherwise A slides in from x = delta while B slides out to x = −delta. With delta = 240, the
	/// first frame puts A at 240 and B at 0. After the spot is initialized, the ad area is read
	/// again.
	/// </summary>
	IEnumerator TransitionA(float delta) {
        var adArea = CurrentSpot.NativeMovieAdArea;

        if (delta == 0.0f) {
            yield return ZoomingA();

            if (adArea != default(Rect)) {
                AdController.Instance.ShowAdfurilyNativeMovie((int)adArea.x, (int)adArea.y, (int)adArea.width, (int)adArea.height);
            } else if (AdController.Instance.IsAdfurilyNativeMovieShowing) {
                AdController.Instance.HideAdfurilyNativeMovie();
            }

            yield break;
        }

        viewAShader.SetColor("_Color", new Color32(255, 255, 255, 0));
        mainViewA.SetActive(true);
        mainViewB.SetActive(true);

        yield return new WaitForEndOfFrame();
        SetCurrentViewShader(viewAShader);

        for (var i = 0; i < 256; i += 32) {
            var time = i / 255.0f;
            var width = QuinticOut(time, delta);
            viewAShader.SetColor("_Color", new Color32(255, 255, 255, (byte)i));
            viewB.rectTransform.localPosition = new Vector3(-width, 0.0f, 0);
            viewA.rectTransform.localPosition = new Vector3(delta - width, 0.0f, 0);
            yield return new WaitForEndOfFrame();
        }

        viewAShader.SetColor("_Color", Color.white);
        viewA.rectTransform.localPosition = Vector3.zero;
        viewB.rectTransform.localPosition = Vector3.zero;
        IsShowBaseUI = true;

        yield return new WaitForEndOfFrame();

        UpdateMoveButtons();
        mainViewB.SetActive(false);
        CurrentSpot.Initialize();
        adArea = CurrentSpot.NativeMovieAdArea;
        if (adArea != default(Rect)) {
            AdController.Instance.ShowAdfurilyNativeMovie((int)adArea.x, (int)adArea.y, (int)adArea.width, (int)adArea.height);
        } else if (AdController.Instance.IsAdfurilyNativeMovieShowing) {
            AdController.Instance.HideAdfurilyNativeMovie();
        }
    }

    /// <summary>
    /// Mirror of `TransitionA` for B: A fades out and slides out to −delta while B slides in from
    /// delta; A is then deactivated.
    /// </summary>
    IEnumerator TransitionB(float delta) {
        var adArea = CurrentSpot.NativeMovieAdArea;

        if (delta == 0.0f) {
            yield return ZoomingB();

            if (adArea != default(Rect)) {
                AdController.Instance.ShowAdfurilyNativeMovie((int)adArea.x, (int)adArea.y, (int)adArea.width, (int)adArea.height);
            } else if (AdController.Instance.IsAdfurilyNativeMovieShowing) {
                AdController.Instance.HideAdfurilyNativeMovie();
            }

            yield break;
        }

        viewAShader.SetColor("_Color", Color.white);
        mainViewB.SetActive(true);
        mainViewA.SetActive(true);

        yield return new WaitForEndOfFrame();
        SetCurrentViewShader(viewBShader);

        for (var i = 0; i < 256; i += 32) {
            var time = i / 255.0f;
            var width = QuinticOut(time, delta);
            viewAShader.SetColor("_Color", new Color32(255, 255, 255, (byte)(255 - i)));
            viewA.rectTransform.localPosition = new Vector3(-width, 0.0f, 0);
            viewB.rectTransform.localPosition = new Vector3(delta - width, 0.0f, 0);
            yield return new WaitForEndOfFrame();
        }

        viewAShader.SetColor("_Color", new Color32(255, 255, 255, 0));
        viewB.rectTransform.localPosition = Vector3.zero;
        viewA.rectTransform.localPosition = Vector3.zero;
        IsShowBaseUI = true;

        yield return new WaitForEndOfFrame();

        UpdateMoveButtons();
        mainViewA.SetActive(false);
        CurrentSpot.Initialize();
        adArea = CurrentSpot.NativeMovieAdArea;
        if (adArea != default(Rect)) {
            AdController.Instance.ShowAdfurilyNativeMovie((int)adArea.x, (int)adArea.y, (int)adArea.width, (int)adArea.height);
        } else if (AdController.Instance.IsAdfurilyNativeMovieShowing) {
            AdController.Instance.HideAdfurilyNativeMovie();
        }
    }

    /// <summary>
    /// Locks taps and hides the base UI, then moves both views by −16 and +16 in turn for 12
    /// frames, starting with −16. It recenters them and unlocks at the end.
    /// </summary>
    public IEnumerator ShakeIterator() {
		isTapLock = true;

        IsShowBaseUI = false;

        yield return new WaitForEndOfFrame();

        for (var i = 0; i < 12; i++) {
            var width = (i % 2 == 0) ? -16.0f : 16.0f;
            viewA.rectTransform.localPosition = new Vector3(width, 0.0f, 0);
            viewB.rectTransform.localPosition = new Vector3(width, 0.0f, 0);
            yield return new WaitForEndOfFrame();
        }

        viewA.rectTransform.localPosition = new Vector3(0.0f, 0.0f, 0);
        viewB.rectTransform.localPosition = new Vector3(0.0f, 0.0f, 0);
        IsShowBaseUI = true;
		isTapLock = false;

        yield return new WaitForEndOfFrame();
    }

	bool isShowItemZoomView;

    /// <summary>
    /// Setting the same value does nothing; any change toggles the zoom view and calls
    /// `SetNativeAdPause`.
    /// </summary>
    public bool IsShowItemZoomView {
        get { return isShowItemZoomView; }
        set {
            if (isShowItemZoomView == value) { return; }

            isShowItemZoomView = value;
            itemZoomView.gameObject.SetActive(isShowItemZoomView);

			SetNativeAdPause();
        }
    }

    int selectItemIndex;

    /// <summary>
    /// The zoom sprite is refreshed before the equality check, so setting the same slot still shows
    /// that slot's current item. The value is a slot index into `Data.OwnItemIndexs`. The marker's
    /// x is index × 88 − 304: slot 0 gives −304 and slot 3 gives −40.
    /// </summary>
    public int SelectItemIndex {
		get { return selectItemIndex; }
        set {
            zoomItemImage.sprite = itemImages[Data.OwnItemIndexs[value]];

            if (selectItemIndex == value) { return; }

            selectItemIndex = value;
            selectItem.transform.localPosition = new Vector3(selectItemIndex * 88.0f - 304.0f, -360.0f, 0.0f);
        }
    }

    bool isItemSelected;

    public bool IsItemSelected {
        get { return isItemSelected; }
        set {
            if (isItemSelected == value) { return; }

            isItemSelected = value;
            selectItem.gameObject.SetActive(isItemSelected);
        }
    }

    /// <summary>
    /// Stores the confirmation so `UpdateMainView` and `UpdateMoveButtons` do not open this overlay
    /// again.
    /// </summary>
    public void OnHintInstructionCloseButtonClicked() {
        IsShowHintInstruction = false;
        IsShowBaseUI = true;

        Data.ConfirmHintInstruction = true;
    }

	public void OnAdHintInstructionCloseButtonClicked() {
        IsShowAdHintInstruction = false;
        IsShowBaseUI = true;

        Data.ConfirmAdHintInstruction = true;
    }

    /// <summary>
    /// Runs only until the instruction is confirmed: it hides the base UI and opens the instruction
    /// after 1.5 seconds.
    /// </summary>
    public void ConfirmCameraInstruction() {
        if (Data.ConfirmCameraInstruction) { return; }

        IsShowBaseUI = false;
        StartCoroutine(ShowCameraInstractionIterator());
    }
    IEnumerator ShowCameraInstractionIterator() {
        yield return new WaitForSeconds(1.5f);
        cameraInstruction.gameObject.SetActive(true);
    }

    /// <summary>
    /// Calls `UpdateMoveButtons` at the end, which also clears the tap lock.
    /// </summary>
    public void OnCameraInstructionCloseButtonClicked() {
        cameraInstruction.gameObject.SetActive(false);
        IsShowBaseUI = true;

        Data.ConfirmCameraInstruction = true;

        UpdateMoveButtons();
    }

	/// <summary>
	/// Starts fully transparent with both buttons hidden, so nothing can be pressed during the
	/// fade. Alpha then rises in steps of 32 (0…192, 7 frames) and settles at 204, and only then
	/// does the Yes/No pair or the close button appear, depending on `showYesNo`.
	/// </summary>
	public IEnumerator ShowingMessage(string japanese, string english = null, bool showYesNo = false) {
        IsShowBaseUI = false;

        var grayout = messageView.GetComponent<RawImage>();
		var frame = messageBackground;

        grayout.color = new Color32(0, 0, 0, 0);
        frame.color = new Color32(0, 0, 0, 0);
        LocalizeText.SetMessage(message, japanese, english);
        message.color = new Color32(255, 255, 255, 0);
		messageView.gameObject.SetActive(true);
        messageCloseButton.gameObject.SetActive(false);
        yesNoButtons.SetActive(false);

        yield return new WaitForEndOfFrame();

		for (var i = 0; i < 204; i += 32) {
            var color = new Color32(0, 0, 0, (byte)i);
			grayout.color = color;
            frame.color = color;
			message.color = new Color32(255, 255, 255, (byte)i);

            yield return new WaitForEndOfFrame();
        }

		grayout.color = new Color32(0, 0, 0, 204);
        frame.color = new Color32(0, 0, 0, 204);
		message.color = new Color32(255, 255, 255, 204);
        yesNoButtons.SetActive(showYesNo);
        messageCloseButton.gameObject.SetActive(!showYesNo);
        messageCloseButton.interactable = !showYesNo;
    }

    /// <summary>
    /// Disables the buttons first, then fades the alpha from 204 down to 12 in steps of 32 and sets
    /// it to 0. It then deactivates the message and restores the base UI.
    /// </summary>
    public IEnumerator HideingMessage() {
		var grayout = messageView.GetComponent<RawImage>();
        var frame = messageBackground;

        yesNoButtons.SetActive(false);
        messageCloseButton.interactable = false;
        grayout.color = new Color32(0, 0, 0, 255);
        frame.color = new Color32(0, 0, 0, 255);
        message.color = new Color32(255, 255, 255, 255);
        messageView.gameObject.SetActive(true);
        messageCloseButton.gameObject.SetActive(false);
        yesNoButtons.SetActive(false);

        yield return new WaitForEndOfFrame();

        for (var i = 0; i < 204; i += 32) {
            var color = new Color32(0, 0, 0, (byte)(204 - i));
            grayout.color = color;
            frame.color = color;
			message.color = new Color32(255, 255, 255, (byte)(204 - i));

			yield return new WaitForEndOfFrame();
        }

        grayout.color = new Color32(0, 0, 0, 0);
        frame.color = new Color32(0, 0, 0, 0);
		message.color = new Color32(255, 255, 255, 0);
		messageView.gameObject.SetActive(false);
        IsShowBaseUI = true;
    }

    /// <summary>
    /// Item id 0 marks an empty slot: it gets `smallItemImages[0]`, and its button is not
    /// interactable.
    /// </summary>
    public void UpdateItemList() {
        for (var i = 0; i < ownImages.Length; i++) {
            ownImages[i].sprite = smallItemImages[Data.OwnItemIndexs[i]];
            selectItemButtons[i].interactable = Data.OwnItemIndexs[i] > 0;
        }
    }

    /// <summary>
    /// Fills the first empty slot, unless the item turns up in an earlier slot; in that case it
    /// returns at once without saving or refreshing. The duplicate check covers only slots before
    /// the first empty one, and `RemoveItem`'s compaction keeps owned items ahead of empty slots.
    /// If no slot is free, nothing is stored but the list is still refreshed.
    /// </summary>
    public void AddItem(int itemIndex, bool sound = true, bool zoom = false) {
        for (var i = 0; i < Data.OwnItemIndexs.Length; i++) {
            if (Data.OwnItemIndexs[i] == 0) {
                if (sound) {
                    Sound.PlaySound("get");
                }

                Data.OwnItemIndexs[i] = itemIndex;
                Data.Save();

                if (zoom) {
                    SelectItemIndex = i;
                    IsShowItemZoomView = true;
                }

                break;
            } else if (Data.OwnItemIndexs[i] == itemIndex) {
                return;
            }
        }

        UpdateItemList();
    }

    /// <summary>
    /// Clears the first matching slot and deselects, then moves owned items to the front. Example:
    /// [3,5,7,0] minus 5 gives [3,0,7,0], which becomes [3,7,0,0]. The compaction and save also run
    /// when the item is not found.
    /// </summary>
    public void RemoveItem(int itemIndex) {
        for (var i = 0; i < Data.OwnItemIndexs.Length; i++) {
            if (Data.OwnItemIndexs[i] == itemIndex) {
                Data.OwnItemIndexs[i] = 0;
                IsItemSelected = false;
                break;
            }
        }

		var ownItems = Data.OwnItemIndexs.Where(i => i > 0).ToArray();

		for (var i = 0; i < ownItems.Count(); i++) {
			Data.OwnItemIndexs[i] = ownItems[i];
		}

		for (var i = ownItems.Count(); i < Data.OwnItemIndexs.Length; i++) {
			Data.OwnItemIndexs[i] = 0;
		}

        Data.Save();
        UpdateItemList();
    }

    /// <summary>
    /// Takes the hint index from the open puzzle or the current spot; a negative index does
    /// nothing. `ignore` shows the hint without recording it in `ShowHints`.
    /// </summary>
    public void OnHintButtonClicked(bool ignore = false) {
        var index = CurrentPuzzle > 0 ? ViewModels.Puzzles[CurrentPuzzle - 1].HintIndex : CurrentSpot.HintIndex;

        if (index >= 0) {
            Debug.Log(index);

            if (!ignore) {
                Data.ShowHints[index] = true;
            }

            StartCoroutine(ShowingMessage(Data.JapaneseHints[index], Data.EnglishHints[index]));
            Data.Save();
            Sound.PlaySound("meow2");
        }
    }

    public void OnAdHintButtonClicked(bool ignore = false) {
        var index = CurrentPuzzle > 0 ? ViewModels.Puzzles[CurrentPuzzle - 1].AdHintIndex : CurrentSpot.AdHintIndex;

        if (index >= 0) {
            Debug.Log(index);
            StartCoroutine(ConfirmMovieRewardIterator(index, ignore));
        }
    }

	/// <summary>
	/// Stores the action that mutes music, covers the screen and plays the reward movie; the
	/// movie's callback continues in `ShowAdHintIterator`. The first time, a Yes/No message asks
	/// first and the Yes handler runs the action; after the player has confirmed once, it runs at
	/// once.
	/// </summary>
	IEnumerator ConfirmMovieRewardIterator(int index, bool ignore) {
        YesAction = new System.Action(() => {
            SoundMixer.Instance.MusicSource.mute = true;
            IsShowCover = true;

            AdController.Instance.ShowAdfullyMovieReward(() => ViewModels.Main.StartCoroutine(ShowAdHintIterator(index, ignore)));
        });

        if (!Data.ConfirmMovieReward) {
            yield return ShowingMessage(
                "大ヒントを見るには動画広告の視聴が必要です\n視聴しますか？",
                "You need to watch ad movie for confirm big hint\nWould you like to watch it ? ",
                true
            );
        } else {
            YesAction();
        }
    }

    /// <summary>
    /// Restores music to the player's mute setting and clears `YesAction`. It records the
    /// confirmation so later requests skip the question, then saves and shows the big hint.
    /// </summary>
    IEnumerator ShowAdHintIterator(int index, bool ignore) {
        SoundMixer.Instance.MusicSource.mute = SoundMixer.Instance.IsMusicMute;

        YesAction = null;

        Data.ConfirmMovieReward = true;
        if (!ignore) { Data.ShowAdHints[index] = true; }
        Data.Save();

        IsShowCover = false;
        Sound.PlaySound("hint");
        yield return ShowingMessage(Data.JapaneseAdHints[index], Data.EnglishAdHints[index]);
    }

    /// <summary>
    /// Spawns the effect at the pointer, 5 units in front of the main camera, and removes it after
    /// 1 second.
    /// </summary>
    public void ShowTapEffect() {
        Sound.PlaySound("whiff");

        var worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));

        var effect = Instantiate(tapEffect, worldPoint, Quaternion.identity);
        Destroy(effect, 1.0f);
    }

    public void OnTapAreaCliecked() {
        // The effect is spawned before the lock check, so it appears even while taps are blocked.
        // Worked example: world (0, 0) shifts to (270, 315), then × 1.185 / 1.25 gives about (256,
        // 298.7).
        var worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));
        // Shifts the world point so (-270, 315) becomes the origin with y growing downward, then
        // scales, and divides by 1.25 to undo the 1.25 factor used when drawing the tap-area
        // overlays.
        var tapPoint = new Vector2(worldPoint.x + 270.0f, 315.0f - worldPoint.y) * Rate / 1.25f;

        var effect = Instantiate(tapEffect, worldPoint, Quaternion.identity);
        Destroy(effect, 1.0f);

        if (isTapLock) { return; }

        // Passes −1 when no item is selected, otherwise the item id in the selected slot; a tap
        // that `Tap` does not handle plays the whiff sound.
        if (!IsItemSelected) {
            if (!CurrentSpot.Tap(tapPoint, -1)) {
                Sound.PlaySound("whiff");
            }
        } else if (!CurrentSpot.Tap(tapPoint, Data.OwnItemIndexs[SelectItemIndex])) {
            Sound.PlaySound("whiff");
        }
    }

	public void OnLeftButtonClicked() {
        Sound.PlaySound("click");
        CurrentSpot.Left();
    }

    public void OnBackButtonClicked() {
        Sound.PlaySound("click");

        // Inside a puzzle, hides the puzzle view before calling its `Back`; otherwise the spot
        // handles going back.
        if (CurrentPuzzle > 0) {
            var currentView = ViewModels.Puzzles[CurrentPuzzle - 1];
            currentView.gameObject.SetActive(false);
            currentView.Back();
        } else {
            CurrentSpot.Back();
        }
    }

    public void OnRightButtonClicked() {
        Sound.PlaySound("click");
        CurrentSpot.Right();
    }

    public void OnItemClicked(int index) {
        Sound.PlaySound("tap");
        IsItemSelected = true;
        SelectItemIndex = index;
    }

    public void OnItemZoomButtonClicked() {
        IsShowBaseUI = false;
        IsShowItemZoomView = true;
    }

    /// <summary>
    /// Closing the zoom view also clears the item selection.
    /// </summary>
    public void OnItemZoomCloseButtonClicked() {
        IsItemSelected = false;
        IsShowItemZoomView = false;
        IsShowBaseUI = true;
    }

    /// <summary>
    /// Starts the fade-out, then runs the pending Yes callback once and clears it, so a later Yes
    /// cannot run it again.
    /// </summary>
    public void OnMessageYesButtonClicked() {
        Sound.PlaySound("click");
       	StartCoroutine(HideingMessage());

        if (YesAction != null) {
            YesAction();
            YesAction = null;
        }
    }

    public void OnMessageCloseButtonClicked() {
        Sound.PlaySound("click");
        StartCoroutine(HideingMessage());

        if (MessageCloseAction != null) {
            MessageCloseAction();
            MessageCloseAction = null;
        }
    }
}
