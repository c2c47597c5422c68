/*
 * Runs the farm screen: it restores saved coins, farm level and animal counts, respawns that many
 * animals, and each frame turns mouse or touch drags into clamped camera panning and short taps
 * into animal selection. Action buttons raise a began flag that Update consumes and routes to the
 * feed, cure, harvest, slaughter, purchase and upgrade handlers, which charge or pay coins against
 * the selected animal. While the tutorial or a message dialog is open (isTutorial or isMsg),
 * panning, selection, income and the action buttons are skipped and only the dialog buttons are
 * polled. Every coin change made here goes through UpdateCountDisplays, which refreshes the labels
 * and writes the values back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class ingame : MonoBehaviour {
	
	public Camera sceneCamera;
	public Camera uiCamera;
	public Transform animalSpawnPoint;
	public GameObject chicken;
	public GameObject cow;
	public GameObject goat;
	public GameObject pig;
	
	private bool pressed;
	/// <summary>
	/// Pointer and camera positions captured when a press begins; Update pans relative to these,
	/// and the release compares against savedMousePos to tell a tap from a drag.
	/// </summary>
	private Vector2 savedMousePos = new Vector2(0,0);
	private Vector3 savedCamPos = new Vector3(0,0,0);
	
	public GameObject farm1;
	public GameObject farm2;
	public GameObject farm3;
	
	public GameObject selectionArrow;
	[HideInInspector]
	public animal selectedAnimal;
	
	public exSpriteFont text_money;
	public exSpriteFont text_chickenCount;
	public exSpriteFont text_pigCount;
	public exSpriteFont text_goatCount;
	public exSpriteFont text_cowCount;
	
	/// <summary>
	/// Defaults of 500 coins and level 1 are replaced in Start by the stored values, which fall
	/// back to the same numbers.
	/// </summary>
	private int coins = 500;
	private int level = 1;
	/// <summary>
	/// Time.time after which AutoAddMoney pays the next income tick.
	/// </summary>
	private float nextAddMoneyTime;
	
	/// <summary>
	/// Animal counts are loaded from and saved to PlayerPrefs; Start spawns this many of each, and
	/// UpgradeFarm checks them against its thresholds.
	/// </summary>
	[HideInInspector]
	public int chickenCount;
	[HideInInspector]
	public int pigCount;
	[HideInInspector]
	public int goatCount;
	[HideInInspector]
	public int cowCount;
	
	/// <summary>
	/// Purchase prices; slaughtAnimal pays back half of these, using integer division.
	/// </summary>
	private int chickenPrice = 100;
	private int pigPrice = 150;
	private int goatPrice = 250;
	private int cowPrice = 400;
	
	/// <summary>
	/// Type chosen by the last purchase button (0 chicken, 1 pig, 2 goat, 3 cow), kept until a
	/// confirmation's Yes passes it to SpawnAnimal.
	/// </summary>
	private int nextSpawnAnimal;
	
	public GameObject animalButtons;
	
	public exSprite feedButtonSprite;
	public exSprite harvestButtonSprite;
	public exSprite medicButtonSprite;
	public exSprite slaughtButtonSprite;
	
	public uibutton feedButton;
	public uibutton harvestButton;
	public uibutton medicButton;
	public uibutton slaughtButton;
	
	public GameObject coinsPrefab;
	public GameObject gravePrefab;
	
	public uibutton chickenButton;
	public uibutton pigButton;
	public uibutton goatButton;
	public uibutton cowButton;
	
	public uibutton upgradeButton;
	
	/// <summary>
	/// Set when an on-screen button handled the press, so the matching release does not also run
	/// SelectAnimal; it is cleared on every release.
	/// </summary>
	private bool buttonPressed;
	
	public AudioClip chickenSound;
	public AudioClip pigSound;
	public AudioClip goatSound;
	public AudioClip cowSound;
	public AudioClip coinSound;
	public AudioClip cashregSound;
	
	public GameObject tutorial;
	public GameObject tut1;
	public GameObject tut2;
	public GameObject tut3;
	public GameObject tut4;
	public GameObject tut5;
	public GameObject tut6;
	public GameObject tut7;
	public GameObject tut8;
	public GameObject closeBut;
	public GameObject prevBut;
	public GameObject nextBut;
	public uibutton closeButton;
	public uibutton prevButton;
	public uibutton nextButton;
	
	private bool isTutorial;
	/// <summary>
	/// Current tutorial page, 1 to 8 as laid out in checkTutorial.
	/// </summary>
	private int tutoPage = 1;
	
	/// <summary>
	/// True while a confirmation or result dialog is open; it sends Update into the dialog branch
	/// and blocks panning and selection.
	/// </summary>
	[HideInInspector]
	public bool isMsg;
	public GameObject msgChicken;
	public GameObject msgPig;
	public GameObject msgGoat;
	public GameObject msgCow;
	public GameObject msgInsufficientCoins;
	public GameObject msgInsufficientCoins20;
	public GameObject msgInsufficientCoins25;
	public GameObject msgInsufficientCoins30;
	public GameObject msgInsufficientCoins45;
	public GameObject msgFarm2;
	public GameObject msgFarm3;
	public GameObject msgFarmFailed;
	public GameObject msgFarmUpgraded;
	public uibutton buttonUpgrade2Yes;
	public uibutton buttonUpgrade3Yes;
	public uibutton buttonChickenYes;
	public uibutton buttonPigYes;
	public uibutton buttonGoatYes;
	public uibutton buttonCowYes;
	
	/// <summary>
	/// While true, SelectAnimal neither selects nor deselects; checkUIAnimalSelected clears it 0.1
	/// seconds later.
	/// </summary>
	public bool uiAnimalSelected=false;
	
	// Use this for initialization
	public void Start () {
	
		// A stored 0, or no key at all, means the tutorial was never closed, so it opens on page 1
		// and blocks the game until it is closed.
		if(PlayerPrefs.GetInt("FinishedTutorial",0)==0){
			isTutorial = true;
			tutorial.SetActiveRecursively(true);
			checkTutorial();
		}else{
			tutorial.SetActiveRecursively(false);
		}
		
		
		level = PlayerPrefs.GetInt("MyLevel", 1);
		DisplayFarm(level);
		
		coins = PlayerPrefs.GetInt("MyCoins", 500);
		
		chickenCount = PlayerPrefs.GetInt("MyChickenCount", 0);
		pigCount = PlayerPrefs.GetInt("MyPigCount", 0);
		goatCount = PlayerPrefs.GetInt("MyGoatCount", 0);
		cowCount = PlayerPrefs.GetInt("MyCowCount", 0);
		
		// Only counts are saved, not positions, so each restored animal gets a new spot.
		// Random.Range with int arguments excludes the maximum, so x falls in -70..64 and z in
		// -85..64, at height 0 with the spawn point's rotation.
		if(chickenCount>0){
			for(int i=0; i<chickenCount; i++){
				float thisRange = Random.Range(-70, 65);
				float thisRange2 = Random.Range(-85, 65);
				Instantiate(chicken, new Vector3(thisRange, 0, thisRange2), animalSpawnPoint.rotation);
			}
		}
		
		if(pigCount>0){
			for(int i=0; i<pigCount; i++){
				float thisRange = Random.Range(-70, 65);
				float thisRange2 = Random.Range(-85, 65);
				Instantiate(pig, new Vector3(thisRange, 0, thisRange2), animalSpawnPoint.rotation);
			}
		}
		
		if(goatCount>0){
			for(int i=0; i<goatCount; i++){
				float thisRange = Random.Range(-70, 65);
				float thisRange2 = Random.Range(-85, 65);
				Instantiate(goat, new Vector3(thisRange, 0, thisRange2), animalSpawnPoint.rotation);
			}
		}
		
		if(cowCount>0){
			for(int i=0; i<cowCount; i++){
				float thisRange = Random.Range(-70, 65);
				float thisRange2 = Random.Range(-85, 65);
				Instantiate(cow, new Vector3(thisRange, 0, thisRange2), animalSpawnPoint.rotation);
			}
		}
		
		// Action buttons start hidden, and the first income tick comes 5 seconds after start.
		DisplayAnimalButtons(false);
		UpdateCountDisplays();
		nextAddMoneyTime = Time.time + 5;
	}
	
	// Update is called once per frame
	public void Update () {
		// Escape always calls AdManager.exit first. On Android, if AdManager.Esc is still false,
		// the same key press also opens a Yes/No exit prompt, sets Esc so it is not reopened,
		// freezes Time.timeScale and returns before any input is handled this frame.
		if (Input.GetKeyDown(KeyCode.Escape)){
     		AdManager.exit();
		}
		
		if (Application.platform == RuntimePlatform.Android && AdManager.Esc == false && Input.GetKeyDown(KeyCode.Escape))
		{
		   string[] btn = {"Yes","No" };
		   AdManager.BuyConsume("Exit Game", "Confirm?", btn, string.Empty);
		   AdManager.Esc = true;
		   Time.timeScale = 0;
		   return;
		}
		
		// Input is read by device type; any other device type gets neither mouse nor touch
		// handling, so pressed never changes.
		if(SystemInfo.deviceType == DeviceType.Desktop){
			MouseInput();
		}else if(SystemInfo.deviceType == DeviceType.Handheld){
			TouchInput();
		}
		
		if(!isTutorial && !isMsg){
			if(pressed){
				if(SystemInfo.deviceType == DeviceType.Desktop){
					// Screen motion maps crosswise onto the world: vertical pointer motion moves
					// the camera along x and horizontal motion along z, one world unit per pixel
					// on desktop and 0.1 on handhelds. For example, with savedCamPos.x = -100 and
					// the mouse 50 pixels lower than at the press, x becomes -50.
					Vector3 newPos = transform.position;
					newPos.x = savedCamPos.x + (savedMousePos.y - Input.mousePosition.y);
					newPos.z = savedCamPos.z - (savedMousePos.x - Input.mousePosition.x);
					transform.position = newPos;
				}else if(SystemInfo.deviceType == DeviceType.Handheld){
					Vector3 newPos = transform.position;
					newPos.x = savedCamPos.x + (savedMousePos.y - Input.mousePosition.y)*0.1f;
					newPos.z = savedCamPos.z - (savedMousePos.x - Input.mousePosition.x)*0.1f;
					transform.position = newPos;
				}
				
				// The clamp keeps the camera over the farm, with x in -230..-10 and z in -30..150;
				// a drag to x = 20 is pulled back to -10.
				Vector3 clampedPos = transform.position;
				if(clampedPos.x > -10){
					clampedPos.x = -10;
				}else if(clampedPos.x < -230){
					clampedPos.x = -230;
				}
				
				
				if(clampedPos.z > 150){
					clampedPos.z = 150;
				}else if(clampedPos.z < -30){
					clampedPos.z = -30;
				}
				transform.position = clampedPos;
			}
			
			// Each began flag is cleared after use so the action runs once per press, and
			// buttonPressed stops the release from also selecting an animal.
			if(harvestButton.began){
				harvestAnimal();
				harvestButton.began = false;
				buttonPressed = true;
			}
			if(slaughtButton.began){
				slaughtAnimal();
				slaughtButton.began = false;
				buttonPressed = true;
			}
			if(medicButton.began){
				cureAnimal();
				medicButton.began = false;
				buttonPressed = true;
			}
			if(feedButton.began){
				feedAnimal();
				feedButton.began = false;
				buttonPressed = true;
			}
			
			// Purchase buttons only remember the type and open a confirmation; coins are spent
			// later in SpawnAnimal, when Yes is pressed.
			if(chickenButton.began){
				nextSpawnAnimal = 0;
				msgChicken.SetActiveRecursively(true);
				isMsg = true;
				chickenButton.began = false;
				buttonPressed = true;
			}
			if(pigButton.began){
				nextSpawnAnimal = 1;
				msgPig.SetActiveRecursively(true);
				isMsg = true;
				pigButton.began = false;
				buttonPressed = true;
			}
			if(goatButton.began){
				nextSpawnAnimal = 2;
				msgGoat.SetActiveRecursively(true);
				isMsg = true;
				goatButton.began = false;
				buttonPressed = true;
			}
			if(cowButton.began){
				nextSpawnAnimal = 3;
				msgCow.SetActiveRecursively(true);
				isMsg = true;
				cowButton.began = false;
				buttonPressed = true;
			}
			
			// At level 3 no dialog opens, and UpdateCountDisplays hides this button.
			if(upgradeButton.began){
				if(level==1){
					msgFarm2.SetActiveRecursively(true);
					isMsg = true;
				}else if(level==2){
					msgFarm3.SetActiveRecursively(true);
					isMsg = true;
				}
				upgradeButton.began = false;
				buttonPressed = true;
			}
			
			// Income accrues only while no tutorial or dialog is open.
			AutoAddMoney();
		}else{
			
			// The tutorial buttons are null-checked; the dialog buttons below are not.
			if(prevButton!=null){
				if(prevButton.began){
					tutoPage--;
					checkTutorial();
					prevButton.began = false;
				}
			}
			if(nextButton!=null){
				if(nextButton.began){
					tutoPage++;
					checkTutorial();
					nextButton.began = false;
				}
			}
			// Closing stores FinishedTutorial = 1, so Start skips the tutorial next time.
			if(closeButton!=null){
				if(closeButton.began){
					tutorial.SetActiveRecursively(false);
					isTutorial = false;
					PlayerPrefs.SetInt("FinishedTutorial",1);
					closeButton.began = false;
				}
			}
			
			// Only one upgrade dialog is open at a time, so both flags and both dialogs are reset
			// together. isMsg is cleared first, so the result message that UpgradeFarm opens keeps it set.
			if(buttonUpgrade2Yes.began || buttonUpgrade3Yes.began){
				isMsg = false;
				UpgradeFarm();
				buttonUpgrade2Yes.began = false;
				buttonUpgrade3Yes.began = false;
				
				msgFarm2.SetActiveRecursively(false);
				msgFarm3.SetActiveRecursively(false);
			}
			
			// All four Yes buttons lead to the same call, with the type taken from
			// nextSpawnAnimal. isMsg is cleared before SpawnAnimal, so an insufficient-coins
			// message opened there keeps it set.
			if(buttonChickenYes.began||buttonPigYes.began||buttonGoatYes.began||buttonCowYes.began){
				isMsg = false;
				SpawnAnimal(nextSpawnAnimal);
				buttonChickenYes.began = false;
				buttonPigYes.began = false;
				buttonGoatYes.began = false;
				buttonCowYes.began = false;
				msgChicken.SetActiveRecursively(false);
				msgPig.SetActiveRecursively(false);
				msgGoat.SetActiveRecursively(false);
				msgCow.SetActiveRecursively(false);
			}
		}
			
		// A new coroutine is started every frame; while uiAnimalSelected is true each one waits
		// 0.1 seconds, and the first to finish clears the flag.
		StartCoroutine(checkUIAnimalSelected());
	}
	
	/// <summary>
	/// Ends at once when the flag is false. The wait uses scaled time, so it does not finish while
	/// Time.timeScale is 0.
	/// </summary>
	public IEnumerator checkUIAnimalSelected(){
		if(uiAnimalSelected){
			yield return new WaitForSeconds(0.1f);
			uiAnimalSelected = false;
		}
	}
	
	/// <summary>
	/// Buys one animal of type 0 to 3 at the spawn point if coins cover its price, updating count
	/// and coins together; otherwise it opens the insufficient-coins dialog. Any other type changes
	/// nothing. Labels and saved values are refreshed in every case.
	/// </summary>
	public void SpawnAnimal(int type){
		
		GameObject spawnedObj = null;
		
		if(type==0){
			if(coins>=chickenPrice){
				spawnedObj = (GameObject) Instantiate(chicken, animalSpawnPoint.position, animalSpawnPoint.rotation);
				chickenCount+=1;
				coins-=chickenPrice;
				audio.PlayOneShot(chickenSound);
			}else{
				msgInsufficientCoins.SetActiveRecursively(true);
				isMsg = true;
			}
		}else if(type==1){
			if(coins>=pigPrice){
				spawnedObj = (GameObject) Instantiate(pig, animalSpawnPoint.position, animalSpawnPoint.rotation);
				pigCount+=1;
				coins-=pigPrice;
				audio.PlayOneShot(pigSound);
			}else{
				msgInsufficientCoins.SetActiveRecursively(true);
				isMsg = true;
			}
		}else if(type==2){
			if(coins>=goatPrice){
				spawnedObj = (GameObject) Instantiate(goat, animalSpawnPoint.position, animalSpawnPoint.rotation);
				goatCount+=1;
				coins-=goatPrice;
				audio.PlayOneShot(goatSound);
			}else{
				msgInsufficientCoins.SetActiveRecursively(true);
				isMsg = true;
			}
		}else if(type==3){
			if(coins>=cowPrice){
				spawnedObj = (GameObject) Instantiate(cow, animalSpawnPoint.position, animalSpawnPoint.rotation);
				cowCount+=1;
				coins-=cowPrice;
				audio.PlayOneShot(cowSound);
			}else{
				msgInsufficientCoins.SetActiveRecursively(true);
				isMsg = true;
			}
		}
		
		// Only animals bought here get a back-reference to this manager; the component is looked
		// up by the name animal.
		if(spawnedObj != null){
			animal animalScript = (animal) spawnedObj.GetComponent("animal");
			animalScript.ingameManager = this;
		}
		
		UpdateCountDisplays();
	}
	
	/// <summary>
	/// Casts a ray of up to 1000 units from sceneCamera through the pointer. Hitting an object
	/// tagged Animals swaps the selection and places the arrow 10 units up over it; hitting
	/// anything else changes nothing.
	/// </summary>
	public void SelectAnimal(){
		
		RaycastHit hit;
		if (Physics.Raycast ( sceneCamera.ScreenPointToRay ( Input.mousePosition ), out hit, 1000 )){
			
			
			if(hit.transform.tag=="Animals" && !uiAnimalSelected){
				if(selectedAnimal!=null){
					selectedAnimal.Deselect();
				}
				selectedAnimal = (animal) hit.transform.gameObject.GetComponent("animal");
				selectedAnimal.Select();
				selectionArrow.SetActiveRecursively(true);
				Vector3 arrowPos = selectionArrow.transform.position;
				arrowPos.x = selectedAnimal.transform.position.x;
				arrowPos.y = 10;
				arrowPos.z = selectedAnimal.transform.position.z;
				selectionArrow.transform.position = arrowPos;
			}
		}else if(!uiAnimalSelected){
			if(selectedAnimal!=null){
				selectedAnimal.Deselect();
			}
			selectionArrow.SetActiveRecursively(false);	
		}
		
	}
	
	/// <summary>
	/// Does the same selection and arrow placement as SelectAnimal without a raycast, for callers
	/// that already hold the animal; thisAnimal must not be null.
	/// </summary>
	public void SelectAnimalManually(animal thisAnimal){
		if(selectedAnimal!=null){
			selectedAnimal.Deselect();
		}
		selectedAnimal = thisAnimal;
		selectedAnimal.Select();
		selectionArrow.SetActiveRecursively(true);
		Vector3 arrowPos = selectionArrow.transform.position;
		arrowPos.x = selectedAnimal.transform.position.x;
		arrowPos.y = 10;
		arrowPos.z = selectedAnimal.transform.position.z;
		selectionArrow.transform.position = arrowPos;
	}
	
	/// <summary>
	/// A press starts a drag only outside dialogs, but any release ends it. A release within 2
	/// pixels of the press point counts as a click and selects, unless a button consumed the press.
	/// </summary>
	public void MouseInput(){
		if(Input.GetMouseButtonDown(0) && !isTutorial && !isMsg){
			pressed = true;
			savedMousePos = Input.mousePosition;
			savedCamPos = transform.position;
		}
		if(Input.GetMouseButtonUp(0)){
			pressed = false;
			if(!isTutorial && !isMsg){
				if (Vector2.Distance(savedMousePos, Input.mousePosition) < 2) {
					if(!buttonPressed)SelectAnimal();
				}
			}
			buttonPressed = false;
		}
	}
	
	/// <summary>
	/// Follows only the first touch. The tap test compares the start position with
	/// Input.mousePosition rather than t.position and allows 20 pixels.
	/// </summary>
	public void TouchInput(){
		Touch t;
		if (Input.touchCount > 0) {
			t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began) {
				pressed = true;
				savedMousePos = t.position;
				savedCamPos = transform.position;
			} 
			
			if (t.phase == TouchPhase.Ended) {
				pressed = false;
				if (Vector2.Distance(savedMousePos, Input.mousePosition) < 20) {
					if(!buttonPressed && !isTutorial && !isMsg)SelectAnimal();
				}
				buttonPressed = false;
	        }
	    }
	}
	
	/// <summary>
	/// Besides updating the labels, this is where progress is persisted: level, coins and the four
	/// counts are written to PlayerPrefs on every call.
	/// </summary>
	public void UpdateCountDisplays(){
		text_money.text = coins.ToString();
		text_chickenCount.text = chickenCount.ToString();
		text_pigCount.text = pigCount.ToString();
		text_goatCount.text = goatCount.ToString();
		text_cowCount.text = cowCount.ToString();

		// Level 3 is the last level, so the upgrade button stays hidden from then on.
		if(level==3){
			upgradeButton.gameObject.SetActiveRecursively(false);
		}
		
		PlayerPrefs.SetInt("MyLevel", level);
		PlayerPrefs.SetInt("MyCoins", coins);
	
		PlayerPrefs.SetInt("MyChickenCount", chickenCount);
		PlayerPrefs.SetInt("MyPigCount", pigCount);
		PlayerPrefs.SetInt("MyGoatCount", goatCount);
		PlayerPrefs.SetInt("MyCowCount", cowCount);
	}

	/// <summary>
	/// Pays once every 5 seconds: 2 coins at level 1, 5 at level 2 and 10 at level 3. The next tick
	/// is scheduled from the current time, so time spent in dialogs is not paid for afterwards.
	/// </summary>
	public void AutoAddMoney(){
		if(nextAddMoneyTime < Time.time){
			if(level==1){
				coins += 2;
			}else if(level==2){
				coins += 5;
			}else if(level==3){
				coins += 10;
			}
			UpdateCountDisplays();
			nextAddMoneyTime = Time.time + 5;
		}
	}
	
	public void DisplayAnimalButtons(bool display){
		if(display){
			animalButtons.SetActiveRecursively(true);
		}else{
			animalButtons.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Tints each action button white when its action applies and half grey when it does not; only
	/// the look changes, and pressing a grey button still calls its handler.
	/// </summary>
	public void SetAnimalButtons(bool feed, bool harvest, bool medic, bool slaught){
		if(feed){
			feedButtonSprite.color = new Color(1,1,1);
		}else{
			feedButtonSprite.color = new Color(0.5f,0.5f,0.5f);
		}
		if(harvest){
			harvestButtonSprite.color = new Color(1,1,1);
		}else{
			harvestButtonSprite.color = new Color(0.5f,0.5f,0.5f);
		}
		if(medic){
			medicButtonSprite.color = new Color(1,1,1);
		}else{
			medicButtonSprite.color = new Color(0.5f,0.5f,0.5f);
		}
		if(slaught){
			slaughtButtonSprite.color = new Color(1,1,1);
		}else{
			slaughtButtonSprite.color = new Color(0.5f,0.5f,0.5f);
		}
	}
	
	/// <summary>
	/// Costs 20, 25, 30 or 45 coins for types 0 to 3, each with its own insufficient-coins dialog,
	/// and does nothing unless the selected animal is sick. Coins are taken and saved before Cure
	/// runs.
	/// </summary>
	public void cureAnimal(){
		if(selectedAnimal != null){
			if(selectedAnimal.sick){
				// animal type 0 chickens etc
				if(selectedAnimal.type==0){
					if(coins>=20){
						coins-=20;
						UpdateCountDisplays();
						selectedAnimal.Cure();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins20.SetActiveRecursively(true);
						isMsg = true;
					}
				}else if(selectedAnimal.type==1){
					if(coins>=25){
						coins-=25;
						UpdateCountDisplays();
						selectedAnimal.Cure();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins25.SetActiveRecursively(true);
						isMsg = true;
					}
				}else if(selectedAnimal.type==2){
					if(coins>=30){
						coins-=30;
						UpdateCountDisplays();
						selectedAnimal.Cure();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins30.SetActiveRecursively(true);
						isMsg = true;
					}
				}else if(selectedAnimal.type==3){
					if(coins>=45){
						coins-=45;
						UpdateCountDisplays();
						selectedAnimal.Cure();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins45.SetActiveRecursively(true);
						isMsg = true;
					}
				}	
			}
		}	
	}
	
	/// <summary>
	/// Pays a random amount by type, only when canHarvest is set. Int Random.Range excludes the top
	/// value, giving 20..44 for chickens, 30..49 for pigs, 50..89 for goats and 60..149 for cows.
	/// Coins spawn at the animal before its buttons are refreshed.
	/// </summary>
	public void harvestAnimal(){
		if(selectedAnimal != null){
			if(selectedAnimal.canHarvest){
				// animal type 0 chickens etc
				if(selectedAnimal.type==0){
					coins+=Random.Range(20, 45);
				}else if(selectedAnimal.type==1){
					coins+=Random.Range(30, 50);
				}else if(selectedAnimal.type==2){
					coins+=Random.Range(50, 90);
				}else if(selectedAnimal.type==3){
					coins+=Random.Range(60, 150);
				}
				UpdateCountDisplays();
				selectedAnimal.Harvest();
				SpawnCoins();
				selectedAnimal.SetAnimalButtons();
				audio.PlayOneShot(cashregSound);
				audio.PlayOneShot(coinSound);
			}	
		}	
	}
	
	/// <summary>
	/// Uses the same prices and dialogs as cureAnimal, applied only when the animal is hungry.
	/// </summary>
	public void feedAnimal(){
		if(selectedAnimal != null){
			if(selectedAnimal.hungry){
				// animal type 0 chickens etc
				if(selectedAnimal.type==0){
					if(coins>=20){
						coins-=20;
						UpdateCountDisplays();
						selectedAnimal.Feed();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins20.SetActiveRecursively(true);
						isMsg = true;
					}
				}else if(selectedAnimal.type==1){
					if(coins>=25){
						coins-=25;
						UpdateCountDisplays();
						selectedAnimal.Feed();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins25.SetActiveRecursively(true);
						isMsg = true;
					}
				}else if(selectedAnimal.type==2){
					if(coins>=30){
						coins-=30;
						UpdateCountDisplays();
						selectedAnimal.Feed();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins30.SetActiveRecursively(true);
						isMsg = true;
					}
				}else if(selectedAnimal.type==3){
					if(coins>=45){
						coins-=45;
						UpdateCountDisplays();
						selectedAnimal.Feed();
						selectedAnimal.SetAnimalButtons();
					}else{
						msgInsufficientCoins45.SetActiveRecursively(true);
						isMsg = true;
					}
				}	
			}
		}	
	}
	
	/// <summary>
	/// Needs no state on the animal: it pays half the purchase price, rounded down (50, 75, 125 or
	/// 200 for types 0 to 3). SpawnCoins runs before Kill so it can still read the animal's
	/// position. The arrow and action buttons are hidden, but selectedAnimal stays set.
	/// </summary>
	public void slaughtAnimal(){
		if(selectedAnimal != null){
			
			// animal type 0 chickens etc
			if(selectedAnimal.type==0){
				coins+=chickenPrice/2;
			}else if(selectedAnimal.type==1){
				coins+=pigPrice/2;
			}else if(selectedAnimal.type==2){
				coins+=goatPrice/2;
			}else if(selectedAnimal.type==3){
				coins+=cowPrice/2;
			}
			UpdateCountDisplays();
			SpawnCoins();
			
			selectedAnimal.Kill();
			selectionArrow.SetActiveRecursively(false);	
			DisplayAnimalButtons(false);
			
			audio.PlayOneShot(cashregSound);
			audio.PlayOneShot(coinSound);
		}	
	}
	
	/// <summary>
	/// Drops the coin effect at the selected animal with a random whole-degree yaw from 0 to 359;
	/// it assumes selectedAnimal is not null.
	/// </summary>
	public void SpawnCoins(){
		
		Quaternion newRot = Quaternion.identity;
		int randDir = Random.Range(0,360);
		Vector3 euler = newRot.eulerAngles;
		euler.y = randDir;
		newRot.eulerAngles = euler;
		Instantiate(coinsPrefab, selectedAnimal.transform.position, newRot);
	}
	
	/// <summary>
	/// Each level has fixed targets that must all be met at once: level 1 needs 10 chickens, 5
	/// pigs, 2 goats, 2 cows and 500 coins, and level 2 needs 15, 10, 5, 5 and 2000. For example,
	/// at level 1 with 600 coins and every count met, coins drop to 100 and level becomes 2. At
	/// level 3 nothing happens.
	/// </summary>
	public void UpgradeFarm(){
		if(level==1){	
			if(chickenCount>=10 && pigCount >=5 && goatCount >=2 && cowCount >=2 && coins >= 500){
				coins-=500;
				level += 1;
				UpdateCountDisplays();
				DisplayFarm(2);
				msgFarmUpgraded.SetActiveRecursively(true);
				isMsg =true;
			}else{
				msgFarmFailed.SetActiveRecursively(true);
				isMsg = true;
			}
		}else if(level==2){
			if(chickenCount>=15 && pigCount >=10 && goatCount >=5 && cowCount >=5 && coins >= 2000){
				coins-=2000;
				level += 1;
				UpdateCountDisplays();
				DisplayFarm(3);
				msgFarmUpgraded.SetActiveRecursively(true);
				isMsg = true;
			}else{
				msgFarmFailed.SetActiveRecursively(true);
				isMsg = true;
			}
		}
	}
	
	/// <summary>
	/// The parameter shadows the level field. All three farms are hidden first, so exactly one is
	/// shown for 1 to 3 and none for any other value.
	/// </summary>
	public void DisplayFarm(int level){
		farm1.SetActiveRecursively(false);
		farm2.SetActiveRecursively(false);
		farm3.SetActiveRecursively(false);
		
		if(level==1){
			farm1.SetActiveRecursively(true);
		}else if(level==2){
			farm2.SetActiveRecursively(true);
		}else if(level==3){
			farm3.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Hides every page and navigation button, then shows only the current page: page 1 has no
	/// Previous, and page 8 swaps Next for Close. A page outside 1..8 leaves everything hidden.
	/// </summary>
	public void checkTutorial(){
		tut1.SetActiveRecursively(false);
		tut2.SetActiveRecursively(false);
		tut3.SetActiveRecursively(false);
		tut4.SetActiveRecursively(false);
		tut5.SetActiveRecursively(false);
		tut6.SetActiveRecursively(false);
		tut7.SetActiveRecursively(false);
		tut8.SetActiveRecursively(false);
		closeBut.SetActiveRecursively(false);
		prevBut.SetActiveRecursively(false);
		nextBut.SetActiveRecursively(false);
		
		
		if(tutoPage==1){
			tut1.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==2){
			tut2.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==3){
			tut3.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==4){
			tut4.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==5){
			tut5.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==6){
			tut6.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==7){
			tut7.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			nextBut.SetActiveRecursively(true);
		}else if(tutoPage==8){
			tut8.SetActiveRecursively(true);
			prevBut.SetActiveRecursively(true);
			closeBut.SetActiveRecursively(true);
		}
	}
}
