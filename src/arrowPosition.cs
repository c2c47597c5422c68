/*
 * A component with empty Start and Update, so it has no effect per frame.
 */
using UnityEngine;

public class arrowPosition : MonoBehaviour
{

	private exViewportPosition myPos;
	private Transform myParent;

	public void Start ()
	{

	}

	public void Update ()
	{
	
	}

}
