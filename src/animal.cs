/*
 * A farm animal that wanders its nav mesh and moves through hunger, sickness and harvest-ready
 * states on random timers. Start spawns three status balloons, links them to this transform and
 * hides them. Update shows a balloon when its timer expires and kills the animal once its death
 * time passes. The ingame manager on the main camera receives button states, count changes and
 * selection, while Cure, Feed and Harvest clear a state and roll its next timer.
 */
using UnityEngine;

public class animal : MonoBehaviour
{
	
	private NavMeshAgent agent;

	public bool selected = false;

	private float moveTime;

	private float hungryTime;
	private float sickTime;

	[HideInInspector]
	public bool hungry = false;
	[HideInInspector]
	public bool sick = false;
	[HideInInspector]
	public bool canHarvest = false;

	private float nextHungryTime;
	private float nextSickTime;

	/// <summary>
	/// Shared deadline, set by whichever of sickness or hunger triggered last; Kill runs once it
	/// passes.
	/// </summary>
	private float nextDieTime;

	private float nextHarvestTime;

	[HideInInspector]
	public ingame ingameManager;

	public GameObject msgHungryPrefab;
	public GameObject msgHarvestPrefab;
	public GameObject msgSickPrefab;

	private GameObject msgHungry;
	private GameObject msgHarvest;
	private GameObject msgSick;

	private balloonPosition msgHungryScript;
	private balloonPosition msgHarvestScript;
	private balloonPosition msgSickScript;

	/// <summary>
	/// Species index 0 to 3, which picks the timer ranges and the manager counter that Kill lowers.
	/// </summary>
	public int type;
	public GameObject animalMesh;

	public AudioClip sound;

	public void Start ()
	{

		agent = (NavMeshAgent) GetComponent(typeof (NavMeshAgent));

		SetFeedTime();
		SetHarvestTime();
		SetSickTime();

		// Balloons spawn at z 1000, far from the scene, and stay hidden until a timer fires.
		msgSick = (GameObject)Instantiate(msgSickPrefab, new Vector3(0, 0, 1000), Quaternion.identity);
		msgHungry = (GameObject)Instantiate(msgHungryPrefab, new Vector3(0, 0, 1000), Quaternion.identity);
		msgHarvest = (GameObject)Instantiate(msgHarvestPrefab, new Vector3(0, 0, 1000), Quaternion.identity);

		msgSickScript = (balloonPosition) msgSick.GetComponent(typeof(balloonPosition));
		msgHungryScript = (balloonPosition) msgHungry.GetComponent(typeof(balloonPosition));
		msgHarvestScript = (balloonPosition) msgHarvest.GetComponent(typeof(balloonPosition));

		// Linking each balloon to this transform lets it follow the animal and remove itself once
		// the animal is gone.
		msgSickScript.InitBalloon(transform);
		msgHungryScript.InitBalloon(transform);
		msgHarvestScript.InitBalloon(transform);

		msgSick.SetActiveRecursively(false);
		msgHungry.SetActiveRecursively(false);
		msgHarvest.SetActiveRecursively(false);

		ingameManager = (ingame)Camera.main.GetComponent("ingame");

	}

	public void Update ()
	{
	
		// Speeds up to 1 count as standing still for the animation choice.
		if (agent.velocity.magnitude <= 1){
			animalMesh.animation.Play("idle");
		}else{
			animalMesh.animation.Play("walking");
		}

		// moveTime starts at 0, so the first frame picks a destination, then a new one every 10 to
		// 59 seconds, since integer Random.Range excludes its maximum; a selected animal stays
		// put.
		if (moveTime < Time.time && selected == false){
			moveTime = Time.time + Random.Range(10, 60);
			SetRandomPosition();
		}

		// While sick, no other state can start and only the sickness deadline is checked.
		if (sick == false){
			// Timers keep running while selected, so an expired one triggers on the first frame
			// after deselection.
			if (nextSickTime < Time.time && selected == false){
				sick = true;
				msgSick.SetActiveRecursively(true);
				msgHungry.SetActiveRecursively(false);
				msgHarvest.SetActiveRecursively(false);
				// Sickness hides the other balloons and sets a 30 to 59 second deadline, replacing
				// any hunger deadline.
				nextDieTime = Time.time + Random.Range(30, 60);
				msgSickScript.MoveToParent();
			}
			if (nextHungryTime < Time.time && selected == false && hungry == false ){
				hungry = true;
				msgHungry.SetActiveRecursively(true);
				msgHarvest.SetActiveRecursively(false);
				nextDieTime = Time.time + Random.Range(60, 120);
				msgHungryScript.MoveToParent();
			}
			// A hungry animal cannot become harvestable; harvest waits until it has been fed.
			if (nextHarvestTime < Time.time && selected == false && canHarvest == false && hungry == false ){
				canHarvest = true;
				msgHarvest.SetActiveRecursively(true);
				msgHarvestScript.MoveToParent();
			}
			if (hungry == true && nextDieTime < Time.time){
				Kill();
			}
		}else{
			if (nextDieTime < Time.time){
				Kill();
			}
		}

	}

	public void SetRandomPosition()
	{
		// Integer ranges, so x is a whole number in -70..64 and z in -85..64.
		float x = Random.Range(-70, 65);
		float z = Random.Range(-85, 65);
		agent.SetDestination(new Vector3(x, 0, z));
	}

	public void Select()
	{
		// The guard keeps the stop, button display and sound from repeating on a second tap.
		if (selected == false){
			selected = true;
			agent.Stop();
			ingameManager.DisplayAnimalButtons(true);
			SetAnimalButtons();
			audio.PlayOneShot(sound);
		}
	}

	public void Deselect()
	{
		if (selected == true){
			selected = false;
			agent.Resume();
			
			ingameManager.DisplayAnimalButtons(false);
		}
	}

	public void SetAnimalButtons()
	{
		ingameManager.SetAnimalButtons(hungry, canHarvest, sick, true);
	}

	public void Cure()
	{
		sick = false;
		msgSick.SetActiveRecursively(false);
		SetSickTime();
		// Sickness hid the hunger balloon and replaced its death time.
		if (hungry == true){
			msgHungry.SetActiveRecursively(true);
			nextDieTime = Time.time + Random.Range(60, 120);
			msgHungryScript.MoveToParent();
		}
	}

	public void Feed()
	{
		hungry = false;
		msgHungry.SetActiveRecursively(false);
		SetFeedTime();
	}

	public void Harvest()
	{
		canHarvest = false;
		msgHarvest.SetActiveRecursively(false);
		SetHarvestTime();
	}

	public void Kill()
	{
		// A type outside 0 to 3 changes no counter.
		if (type == 0){
			ingameManager.chickenCount--;
		}else if (type == 1){
			ingameManager.pigCount--;
		}else if (type == 2){
			ingameManager.goatCount--;
		}else if (type == 3){
			ingameManager.cowCount--;
		}
		ingameManager.UpdateCountDisplays();

		if (ingameManager.selectedAnimal == this){
			ingameManager.selectionArrow.SetActiveRecursively(false);
		}

		Instantiate(ingameManager.gravePrefab, transform.position, Quaternion.identity);

		// Hidden balloons run no Update, so they are destroyed here; each takes its arrow with it.
		Destroy(msgSick);
		Destroy(msgHungry);
		Destroy(msgHarvest);
		Destroy(gameObject);
	}

	public void SetSickTime()
	{
		// For a type outside 0 to 3 no branch runs and the time keeps its old value, at first 0,
		// so that state fires on the first unselected frame; the harvest and feed setters behave
		// the same way.
		if (type == 0){
			nextSickTime = Time.time + Random.Range(40, 120);
		}else if (type == 1){
			nextSickTime = Time.time + Random.Range(40, 200);
		}else if (type == 2){
			nextSickTime = Time.time + Random.Range(40, 400);
		}else if (type == 3){
			nextSickTime = Time.time + Random.Range(40, 600);
		}
	}

	public void SetHarvestTime()
	{
		if (type == 0){
			nextHarvestTime = Time.time + Random.Range(40, 60);
		}else if (type == 1){
			nextHarvestTime = Time.time + Random.Range(40, 60);
		}else if (type == 2){
			nextHarvestTime = Time.time + Random.Range(40, 120);
		}else if (type == 3){
			nextHarvestTime = Time.time + Random.Range(40, 180);
		}
	}

	public void SetFeedTime()
	{
		// Hunger intervals widen with type, from 40 to 119 seconds for type 0 up to 40 to 599 for
		// type 3.
		if (type == 0){
			nextHungryTime = Time.time + Random.Range(40, 120);
		}else if (type == 1){
			nextHungryTime = Time.time + Random.Range(40, 200);
		}else if (type == 2){
			nextHungryTime = Time.time + Random.Range(40, 400);
		}else if (type == 3){
			nextHungryTime = Time.time + Random.Range(40, 600);
		}
	}

}
