/*
 * Closes a message panel when its button is tapped, clearing the manager's isMsg flag and
 * deactivating the panel's whole hierarchy.
 */
using UnityEngine;

public class closeMsgButton : MonoBehaviour
{
	public ingame ingameManager;
	public GameObject msgParent;
	
	private uibutton myButton;

	public void Start ()
	{

		myButton = (uibutton) GetComponent(typeof(uibutton));

	}

	public void Update ()
	{
		if (myButton.began == true){
			// Resetting began consumes the tap so it is handled once.
			myButton.began = false;
			ingameManager.isMsg = false;
			msgParent.SetActiveRecursively(false);
		}
	}


}
