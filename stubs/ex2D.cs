// Stand-in for the ex2D sprite plug-in: a sprite's colour and render camera, a text sprite, and a
// component that keeps its object at a viewport point of that camera. Draws nothing.
using UnityEngine;

public class exSprite : Component
{
	public Color color = new Color(1, 1, 1);
	public Camera renderCamera;
}

public class exSpriteFont : exSprite
{
	public string text;
}

/// <summary>Keeps its object at viewport point (x, y) of its sprite's render camera, at its own distance from it.</summary>
public class exViewportPosition : MonoBehaviour
{
	public float x, y;

	void Update()
	{
		Camera cam = ((exSprite)GetComponent(typeof(exSprite))).renderCamera;
		if (cam == null) return;
		transform.position = cam.ViewportToWorldPoint(new Vector3(x, y, cam.WorldToViewportPoint(transform.position).z));
	}
}
