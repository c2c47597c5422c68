/*
 * Turns the first mouse click or touch into a ray from rayCamera and forwards it to the uibutton
 * on any collider tagged "Button" that the ray hits. Mouse input forwards only presses, while a
 * touch forwards both its Began and Ended phases.
 */
using UnityEngine;

[System.Serializable]
public class TouchRaycaster : MonoBehaviour {
	public Camera rayCamera;
	// Update is called once per frame
	void Update () {
		#region PC
		if (Input.GetMouseButtonDown (0)) 
			mouseDown(Input.mousePosition);
		#endregion 
		#region Touch
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) mouseDown(touch.position);
			if (touch.phase == TouchPhase.Ended) mouseUp(touch.position);
		}	
		#endregion 
	}
	void mouseDown(Vector2 pos){
		RaycastHit hit = new RaycastHit ();
		Ray ray = rayCamera.ScreenPointToRay(pos); // Jarak Ray ketanah 1000
		// Hits farther than 1000 units from the camera are ignored, so buttons must lie within
		// that distance.
		if (Physics.Raycast (ray, out hit, 1000)) {
			// Any object tagged Button is expected to carry a uibutton component.
			if (hit.collider.transform.tag == "Button") (hit.collider.gameObject.GetComponent(typeof(uibutton))as uibutton).mouseDown();
		}
	}
	void mouseUp(Vector2 pos){
		RaycastHit hit = new RaycastHit ();
		Ray ray = rayCamera.ScreenPointToRay(pos); // Jarak Ray ketanah 1000
		if (Physics.Raycast (ray, out hit, 1000)) {
			if (hit.collider.transform.tag == "Button") (hit.collider.gameObject.GetComponent(typeof(uibutton))as uibutton).mouseUp();
		}
	}
}
