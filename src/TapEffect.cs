/*
 * Plays a one-shot tap ripple on the attached sprite. It starts invisible at scale 0.2, then a
 * coroutine grows and fades it in over eight frames and fades it out over sixteen more.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class TapEffect : MonoBehaviour
{
    #region Variables
	private const float Size = 2;
    private SpriteRenderer render;
    #endregion

    #region MonoBehaviour Functions
    public void Start()
    {
    	render = GetComponent<SpriteRenderer>();
    	render.color = new Color32(255, 255, 255, 0);
    	transform.localScale = new Vector3( 0.1f, 0.1f, 1 ) * Size;
    	
    	StartCoroutine( Effect() );
    }
	#endregion
	
	#region Functions
	private IEnumerator Effect()
	{
		yield return new WaitForEndOfFrame();
		// i runs 0, 32 … 224, so alpha peaks at 224. At i = 224, QuinticOut gives about 0.3, so
		// the scale reaches about 0.6.
		for( int i = 0; i < 256; i +=0x20 )
		{
			float scale = QuinticOut( i / 255f, 0.3f ) * Size;
			transform.localScale = new Vector3( scale, scale, 1 );
			render.color = new Color32( 255, 255, 255, (byte) i );
			yield return new WaitForEndOfFrame();
		}
		
		for( int i = 0; i < 256; i +=0x10 )
		{
			render.color = new Color32( 255, 255, 255, (byte) ( 255 - i ) );
			yield return new WaitForEndOfFrame();
		}
		
		// The fade loop stops at alpha 15, so this final step clears the sprite fully.
		render.color = new Color32( 255, 255, 255, 0 );
	}
	
	/// <summary>
	/// Ease-out quintic: t = time - 1, result = max * (t^5 + 1), so time 0 maps to 0 and time 1
	/// maps to max.
	/// </summary>
	private static float QuinticOut( float time, float max )
	{
		time = time / 1 - 1;
		return max * ( ( ( time * time) * time * time ) * time + 1 );
	}
	#endregion
}
