/*
 * Full-screen RawImage overlay used for scene fades. Awake makes it opaque and active, and Start
 * runs FadeIn with the image's own tint, so each scene opens by revealing itself. FadeOut raises
 * the overlay to opaque and loads a scene if one is named. Both fades are coroutines that change
 * alpha once per frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(RawImage))]
public class Transition : MonoBehaviour {

	private RawImage image;

	// 初期
	public void Awake()
	{
		image = GetComponent<RawImage> ();
		
		// Rounds the tint to Color32 so the inspector color is kept and only alpha becomes 255.
		image.color = new Color32 (
			(byte)Mathf.RoundToInt (image.color.r * 255f),
			(byte)Mathf.RoundToInt (image.color.g * 255f),
			(byte)Mathf.RoundToInt (image.color.b * 255f),
			255
		);
		
		gameObject.SetActive( true );
	}

	public void Start ()
	{
		StartCoroutine ( 
			FadeIn( 
				new Color32 (
					(byte)Mathf.RoundToInt (image.color.r * 255f),
					(byte)Mathf.RoundToInt (image.color.g * 255f),
					(byte)Mathf.RoundToInt (image.color.b * 255f),
					255
				)
			)
		);
	}

	// フェードイン
	public IEnumerator FadeIn(Color32 color = default(Color32)) {
		// default(Color32) is transparent black, so an unset color becomes opaque black; an
		// explicit transparent black can't be told apart from unset.
		if( color.Equals( default(Color32) ) ) {
			color = new Color32(0,0,0,255);
		}

		gameObject.SetActive( true );
		image.color = new Color32( color.r, color.g, color.b, 255);
		// Alpha drops by 16 per frame from 255 to 15 over 16 frames. The next lines clear it and
		// deactivate the overlay.
		for( int i = 0; i < 256; i+=0x10 ) {
			image.color = new Color32( color.r, color.g, color.b, (byte)(255 - i) );
			yield return new WaitForEndOfFrame();
		}

		image.color = new Color32( color.r, color.g, color.b, 0 );
		yield return new WaitForEndOfFrame();

		gameObject.SetActive( false );
	}

	// フェードアウト
	public IEnumerator FadeOut(string sceneName = "", Color32 color = default(Color32), int step = 16 ) {
		// An unset color becomes (0, 0, 0, 255), opaque black.
		if( color.Equals( default(Color32) ) ) {
			color = new Color32( color.r, color.g, color.b, 255);
		}

		gameObject.SetActive( true );
		image.color = new Color32( color.r, color.g, color.b, 255);
		// With the default step of 16, alpha climbs 0, 16 … 240 over 16 frames; a larger step
		// shortens the fade. step must be positive for the loop to end.
		for( int i = 0; i < 256; i+= step ) {
			image.color = new Color32( color.r, color.g, color.b, (byte)i );
			yield return new WaitForEndOfFrame();
		}
		
		image.color = new Color32( color.r, color.g, color.b, 255);
		yield return new WaitForEndOfFrame();

		// With no scene name, the overlay stays active and opaque over the screen.
		if( !string.IsNullOrEmpty( sceneName ) ) {
			SceneManager.LoadScene( sceneName );
		}
	}
}
