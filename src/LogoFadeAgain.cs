/*
 * Fades the sprite on this object in from transparent, holds it, fades it out, then loads the
 * "logo" scene a second later. Update starts the fade coroutine every frame, so each frame applies
 * one step, and the loaded flag switches the step from fading in to fading out.
 */
using UnityEngine;
using System.Collections;

public class LogoFadeAgain : MonoBehaviour
{
	private exSprite sprite;
	private bool loaded = false;

	public void Start ()
	{
		sprite = (exSprite) gameObject.GetComponent(typeof(exSprite));
		Color startColor = sprite.color;
		startColor.a = 0;
		sprite.color = startColor;
	}

	public void Update ()
	{
		StartCoroutine(fade());
	}
	
	public IEnumerator  fade (){	
		if (loaded == false){
			if (sprite.color.a < 1){
				// At 0.5 alpha per second, a fade from 0 to 1 takes about two seconds.
				float a = sprite.color.a + (0.5f * Time.deltaTime);
				Color color = sprite.color;
				color.a = a;
				sprite.color = color;
				
			}else{
				// Only this branch yields, so the one-second wait delays only the switch to fading
				// out.
				yield return new WaitForSeconds(1);
				loaded = true;
				
			}
		}else{
			if (sprite.color.a > 0){
				float a = sprite.color.a - (0.5f * Time.deltaTime);
				Color color = sprite.color;
				color.a = a;
				sprite.color = color;
				
			}else{
				StartCoroutine(gotoLogo());
			}		
		}
				
	}
	
	public IEnumerator  gotoLogo (){
		yield return new WaitForSeconds(1);
		Application.LoadLevel("logo");
				
	}

}
