using UnityEngine;
using System.Collections;

[System.Serializable]
public class uibutton : MonoBehaviour {
	public bool detectMouseDown = true;
	public AudioClip clickSound = null;
	
	[HideInInspector]
	public bool began = false;
	[HideInInspector]
	public bool stationary = false;
	[HideInInspector]
	public bool ended = false;
	// Set from this button's press to its release, so that only a pressed button is released.
	private bool pressed = false;
	
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp (0) && detectMouseDown && pressed)
						mouseUp ();
		if (Input.touchCount > 0)
						if (Input.GetTouch (0).phase == TouchPhase.Ended && detectMouseDown && pressed)
								mouseUp ();
		
		// Each frame starts a coroutine that, one frame later, turns began into stationary and
		// clears ended, so each flag stays true for about one frame.
		StartCoroutine (checkState());
	}
	
	public void mouseDown () {
		
		if (clickSound != null)
			audio.PlayOneShot (clickSound);
		pressed = true;
		
		// With detectMouseDown off, the sound still plays but began stays false.
		if (detectMouseDown) 
			began = true;	
	}
	public void mouseUp () {
		began = false;
		stationary = false;
		ended = true;
		pressed = false;
	}
	public IEnumerator checkState () {
		if (began) {
			yield return null;
			began = false;
			stationary = true;
		} 
		if (ended) {
			yield return null;
			ended = false;
		}
	}
}
