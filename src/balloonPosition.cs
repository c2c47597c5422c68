/*
 * A status balloon that follows an animal in viewport space on the UI camera and shows an edge
 * arrow while that animal is off screen. The owning animal calls InitBalloon first. Each Update
 * then follows the animal, picks the arrow side from the balloon's viewport position, pins the
 * arrow to that edge and turns a tap into a selection through the ingame script. When the tracked
 * animal is destroyed, the balloon removes itself and its arrow.
 */
using UnityEngine;

public class balloonPosition : MonoBehaviour
{
	private Camera myCam;

	private exViewportPosition myPos;
	private Transform myParent;
	private animal parentScript;

	private uibutton myButton;
	private ingame ingameScript;

	private Vector3 myPosition = new Vector3(0, 0, 0);

	private bool init = false;


	public GameObject arrowPrefab;
	private GameObject myArrow;
	private exViewportPosition arrowPos;
	//0 right, 1 top, 2 left, 3 bottom
	private int arrowSide;

	public void Start ()
	{

		myCam = Camera.main;

		((exSprite) GetComponent(typeof(exSprite))).renderCamera = (Camera) GameObject.Find("UI Camera").GetComponent(typeof(Camera));

		// Starting at -2, -2 keeps the balloon off screen until MoveToParent places it.
		myPos = (exViewportPosition) GetComponent(typeof(exViewportPosition));
		myPos.x = -2;
		myPos.y = -2;

		myButton = (uibutton) GetComponent(typeof(uibutton));
		ingameScript = (ingame)Camera.main.GetComponent(typeof(ingame));
		
		myArrow = (GameObject) Instantiate(arrowPrefab, transform.position, Quaternion.identity);
		((exSprite) myArrow.GetComponent(typeof(exSprite))).renderCamera = ((exSprite) GetComponent(typeof(exSprite))).renderCamera;
		arrowPos = (exViewportPosition) myArrow.GetComponent(typeof(exViewportPosition));
		myArrow.SetActiveRecursively(false);
	}

	public void Update ()
	{
		MoveToParent();

		SetSideArrow();
		MoveSideArrow();

		// Clearing began consumes the tap, so it selects only once.
		if (myButton.began == true){
			myButton.began = false;
			ingameScript.SelectAnimalManually(parentScript);
			ingameScript.uiAnimalSelected = true;
		}

	}

	public void OnDestroy ()
	{
		Destroy(myArrow);
	}

	public void InitBalloon(Transform setParent)
	{
		myParent = setParent;
		parentScript = (animal) myParent.GetComponent(typeof(animal));
		init = true;
	}

	public void MoveToParent()
	{
		// myCam is set only in Start, so a call made before Start has run leaves the position
		// unchanged.
		if (myParent != null){
			if (myCam != null){
				myPosition = myCam.WorldToViewportPoint(myParent.position);
				// The 0.1 offset places the balloon up and right of the animal; an animal at
				// viewport (0.5, 0.5) puts it at (0.6, 0.6).
				myPos.x = myPosition.x + 0.1f;
				myPos.y = myPosition.y + 0.1f; 
			}
		}else{	
			// A destroyed parent compares equal to null, and init tells that case apart from a
			// balloon that was never linked.
			if (init == true){
				Destroy(myArrow);
				Destroy(gameObject);
			}
		}

	}

	public void SetSideArrow()
	{
		if (myArrow != null){
			// Horizontal sides are tested first, so a corner such as (1.2, 1.3) points right; the
			// first off-screen frame only shows the arrow, and its rotation is set from the next
			// frame.
			if (myPos.x >= 1){
				if (myArrow.active){
					// arrowSide starts at 0, matching the identity rotation the arrow spawned
					// with, so the right side needs no turn at first.
					if (arrowSide != 0){
						arrowSide = 0;
						int degree = 0;
						Quaternion rot = myArrow.transform.rotation;
						Vector3 temp = rot.eulerAngles;
						temp.z = degree;
						rot.eulerAngles = temp;
						myArrow.transform.rotation = rot;
					}
				}else{
					myArrow.active = true;
				}
			}else if (myPos.x <= 0){
				if (myArrow.active){
					if (arrowSide != 2){
						arrowSide = 2;
						int degree = 180;
						Quaternion rot = myArrow.transform.rotation;
						Vector3 temp = rot.eulerAngles;
						temp.z = degree;
						rot.eulerAngles = temp;
						myArrow.transform.rotation = rot;
					}
				}else{
					myArrow.active = true;
				}
			}else if (myPos.y >= 1){
				if (myArrow.active){
					if (arrowSide != 1){
						arrowSide = 1;
						int degree = 90;
						Quaternion rot = myArrow.transform.rotation;
						Vector3 temp = rot.eulerAngles;
						temp.z = degree;
						rot.eulerAngles = temp;
						myArrow.transform.rotation = rot;
					}
				}else{
					myArrow.active = true;
				}
			}else if (myPos.y <= 0){
				if (myArrow.active){
					if (arrowSide != 3){
						arrowSide = 3;
						int degree = 270;
						Quaternion rot = myArrow.transform.rotation;
						Vector3 temp = rot.eulerAngles;
						temp.z = degree;
						rot.eulerAngles = temp;
						myArrow.transform.rotation = rot;
					}
				}else{
					myArrow.active = true;
				}
			}else{
				// Back inside the viewport the arrow is hidden, but arrowSide keeps its last
				// value.
				if (myArrow.active){
					myArrow.active = false;
				}
			}
		}
	}

	public void MoveSideArrow()
	{
		if (arrowPos != null){
			// The arrow sits on the chosen edge and slides along it with the balloon, clamped to
			// 0..1; (1.3, 0.4) gives (1, 0.4).
			if (arrowSide == 0){
				arrowPos.x = 1;
				arrowPos.y = Mathf.Clamp01(myPos.y);
			}else if (arrowSide == 1){
				arrowPos.x = Mathf.Clamp01(myPos.x);
				arrowPos.y = 1;
			}else if (arrowSide == 2){
				arrowPos.x = 0;
				arrowPos.y = Mathf.Clamp01(myPos.y);
			}else if (arrowSide == 3){
				arrowPos.x = Mathf.Clamp01(myPos.x);
				arrowPos.y = 0;
			}
		}
	}

}
