// The game's scenes, built in code from its own classes (the scene files are not written). Objects are
// named after the fields they fill. Art is a blank placeholder: no object carries an image.
// The UI camera sits at z 900 and looks along +z at the UI (z 1000; panels nearer), one pixel a unit;
// the main camera looks along +x and down at the farm, so neither camera's rays reach the other's objects.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The UI camera of the scene being built. UICamera sets it, and UI stores it as each sprite's
	/// render camera, so Menu and Farm call UICamera before any UI, Button, Panel or Balloon. The
	/// logo scenes never read it.
	/// </summary>
	static Camera ui;

	/// <summary>
	/// Engine.Load looks these builders up by name. The splash and logo scenes build the same
	/// camera and logo and differ only in the behaviour type put on the logo.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["splash"] = Logo<LogoFadeAgain>;
		Engine.scenes["logo"] = Logo<LogoFadeIn>;
		Engine.scenes["menu"] = Menu;
		Engine.scenes["farm"] = Farm;
	}

	static void Logo<T>() where T : MonoBehaviour, new()
	{
		// With identity rotation the camera looks along +z from the origin, so the logo at (0, 0,
		// 100) lands at the screen centre: WorldToScreenPoint gives x 0.5 × 800 = 400 and y 0.5 ×
		// 480 = 240. The MainCamera tag is what Camera.main searches for.
		Cam("Main Camera", Vector3.zero, Quaternion.identity, 240).gameObject.tag = "MainCamera";
		var logo = new GameObject("logo");
		logo.transform.position = new Vector3(0, 0, 100);
		logo.AddComponent<exSprite>();
		logo.AddComponent<T>();
	}

	static void Menu()
	{
		UICamera();
		var menu = new GameObject("mainmenu").AddComponent<mainmenu>();
		// Both buttons are children of the menu object, so they stop being live when it is made
		// inactive. Continue sits 80 pixels above New Game.
		menu.continueButton = Button("continueButton", 400, 280, menu.gameObject);
		menu.newgameButton = Button("newgameButton", 400, 200, menu.gameObject);
	}

	static void Farm()
	{
		UICamera();
		// Euler(45, 90, 0) turns the view direction to (0.707, -0.707, 0). From (-100, 100, 0) the
		// camera looks along +x and down 45 degrees and meets the ground plane y 0 at the origin.
		// Size 40 shows 80 units of height.
		Camera main = Cam("Main Camera", new Vector3(-100, 100, 0), Quaternion.Euler(45, 90, 0), 40);
		main.gameObject.tag = "MainCamera";
		main.gameObject.AddComponent<AudioSource>();
		var g = main.gameObject.AddComponent<ingame>();
		g.sceneCamera = main;
		g.uiCamera = ui;
		g.animalSpawnPoint = new GameObject("animalSpawnPoint").transform;
		// Seen from the main camera, this point is at screen (400, about 70). It lies in the
		// camera's centre column, 28.3 units below the centre, which is 0.354 of the 80-unit view
		// height; 0.5 - 0.354 = 0.146, times 480.
		g.animalSpawnPoint.position = new Vector3(-40, 0, 0);

		var arrow = UI<exSprite>("arrow", 0, 0, null).gameObject;
		arrow.AddComponent<exViewportPosition>();
		arrow.AddComponent<arrowPosition>();
		// Once a prefab, the arrow is out of Engine.objects, so Find, Show and Raycast skip it and
		// Frame never updates it; its copies come from Instantiate. The balloons keep this same
		// prefab as arrowPrefab, because Clone remaps only references inside the cloned object.
		Engine.Prefab(arrow);
		GameObject hungry = Balloon("msgHungry", arrow), harvest = Balloon("msgHarvest", arrow), sick = Balloon("msgSick", arrow);
		// Type numbers run 0 to 3 in the order chicken, pig, goat, cow. The inline assignment also
		// stores each animal's sound clip on ingame.
		g.chicken = Animal("chicken", 0, g.chickenSound = new AudioClip("chicken"), hungry, harvest, sick);
		g.pig = Animal("pig", 1, g.pigSound = new AudioClip("pig"), hungry, harvest, sick);
		g.goat = Animal("goat", 2, g.goatSound = new AudioClip("goat"), hungry, harvest, sick);
		g.cow = Animal("cow", 3, g.cowSound = new AudioClip("cow"), hungry, harvest, sick);
		g.coinSound = new AudioClip("coin");
		g.cashregSound = new AudioClip("cashreg");
		g.coinsPrefab = new GameObject("coins");
		g.coinsPrefab.AddComponent<destroyOnTime>();
		Engine.Prefab(g.coinsPrefab);
		g.gravePrefab = Engine.Prefab(new GameObject("grave"));

		g.farm1 = new GameObject("farm1");
		g.farm2 = new GameObject("farm2");
		g.farm3 = new GameObject("farm3");
		g.selectionArrow = new GameObject("selectionArrow");
		g.selectionArrow.SetActiveRecursively(false);

		g.text_money = UI<exSpriteFont>("text_money", 40, 450, null);
		g.text_chickenCount = UI<exSpriteFont>("text_chickenCount", 120, 450, null);
		g.text_pigCount = UI<exSpriteFont>("text_pigCount", 200, 450, null);
		g.text_goatCount = UI<exSpriteFont>("text_goatCount", 280, 450, null);
		g.text_cowCount = UI<exSpriteFont>("text_cowCount", 360, 450, null);

		g.animalButtons = new GameObject("animalButtons");
		// These four buttons are parented to animalButtons, so making that object inactive takes
		// all of them out of Find, Raycast and Show at once.
		g.feedButton = Button("feedButton", 760, 300, g.animalButtons);
		g.harvestButton = Button("harvestButton", 760, 240, g.animalButtons);
		g.medicButton = Button("medicButton", 760, 180, g.animalButtons);
		g.slaughtButton = Button("slaughtButton", 760, 120, g.animalButtons);
		// Button's UI call adds an exSprite first, so this lookup finds that sprite.
		g.feedButtonSprite = (exSprite)g.feedButton.GetComponent(typeof(exSprite));
		g.harvestButtonSprite = (exSprite)g.harvestButton.GetComponent(typeof(exSprite));
		g.medicButtonSprite = (exSprite)g.medicButton.GetComponent(typeof(exSprite));
		g.slaughtButtonSprite = (exSprite)g.slaughtButton.GetComponent(typeof(exSprite));

		g.chickenButton = Button("chickenButton", 40, 40, null);
		g.pigButton = Button("pigButton", 120, 40, null);
		g.goatButton = Button("goatButton", 200, 40, null);
		g.cowButton = Button("cowButton", 280, 40, null);
		g.upgradeButton = Button("upgradeButton", 760, 440, null);

		// Depth 990 puts the tutorial in front of the z-1000 UI, and its buttons at 980 sit in
		// front of that. Being plain sprites, the pages carry no collider and never stop a tap.
		g.tutorial = UI<exSprite>("tutorial", 400, 240, null, 990).gameObject;
		g.tut1 = UI<exSprite>("tut1", 400, 240, g.tutorial, 990).gameObject;
		g.tut2 = UI<exSprite>("tut2", 400, 240, g.tutorial, 990).gameObject;
		g.tut3 = UI<exSprite>("tut3", 400, 240, g.tutorial, 990).gameObject;
		g.tut4 = UI<exSprite>("tut4", 400, 240, g.tutorial, 990).gameObject;
		g.tut5 = UI<exSprite>("tut5", 400, 240, g.tutorial, 990).gameObject;
		g.tut6 = UI<exSprite>("tut6", 400, 240, g.tutorial, 990).gameObject;
		g.tut7 = UI<exSprite>("tut7", 400, 240, g.tutorial, 990).gameObject;
		g.tut8 = UI<exSprite>("tut8", 400, 240, g.tutorial, 990).gameObject;
		g.prevBut = (g.prevButton = Button("prevButton", 340, 120, g.tutorial, 980)).gameObject;
		g.nextBut = (g.nextButton = Button("nextButton", 460, 120, g.tutorial, 980)).gameObject;
		g.closeBut = (g.closeButton = Button("closeButton", 460, 120, g.tutorial, 980)).gameObject;

		g.msgChicken = Panel(g, "msgChicken", "buttonChickenYes", out g.buttonChickenYes);
		g.msgPig = Panel(g, "msgPig", "buttonPigYes", out g.buttonPigYes);
		g.msgGoat = Panel(g, "msgGoat", "buttonGoatYes", out g.buttonGoatYes);
		g.msgCow = Panel(g, "msgCow", "buttonCowYes", out g.buttonCowYes);
		g.msgFarm2 = Panel(g, "msgFarm2", "buttonUpgrade2Yes", out g.buttonUpgrade2Yes);
		g.msgFarm3 = Panel(g, "msgFarm3", "buttonUpgrade3Yes", out g.buttonUpgrade3Yes);
		// Notice panels pass no Yes label, so only the OK button is made and the out value is
		// discarded.
		g.msgInsufficientCoins = Panel(g, "msgInsufficientCoins", null, out _);
		g.msgInsufficientCoins20 = Panel(g, "msgInsufficientCoins20", null, out _);
		g.msgInsufficientCoins25 = Panel(g, "msgInsufficientCoins25", null, out _);
		g.msgInsufficientCoins30 = Panel(g, "msgInsufficientCoins30", null, out _);
		g.msgInsufficientCoins45 = Panel(g, "msgInsufficientCoins45", null, out _);
		g.msgFarmFailed = Panel(g, "msgFarmFailed", null, out _);
		g.msgFarmUpgraded = Panel(g, "msgFarmUpgraded", null, out _);
	}

	static Camera Cam(string name, Vector3 position, Quaternion rotation, float size)
	{
		// orthographicSize is half the visible height in world units; the visible width is that
		// times 800 / 480.
		var cam = new GameObject(name).AddComponent<Camera>();
		cam.transform.position = position;
		cam.transform.rotation = rotation;
		cam.orthographicSize = size;
		return cam;
	}

	static void UICamera()
	{
		ui = Cam("UI Camera", new Vector3(0, 0, 900), Quaternion.identity, 240);
		// Only this camera is given a TouchRaycaster, so taps are cast from the UI camera.
		ui.gameObject.AddComponent<TouchRaycaster>().rayCamera = ui;
	}

	/// <summary>A sprite at screen pixel (x, y) of the UI camera; z is its depth (smaller is nearer).</summary>
	static T UI<T>(string name, float x, float y, GameObject parent, float z = 1000) where T : exSprite, new()
	{
		var g = new GameObject(name);
		// Shifting by (400, 240) centres the screen on the UI camera at (0, 0). With size 240 that
		// camera shows 800 by 480 units, one pixel a unit, so text_money at (40, 450) goes to
		// (-360, 210, 1000) and back to screen (40, 450).
		g.transform.position = new Vector3(x - 400, y - 240, z);
		// The parent is set before AddComponent so that the Wake it runs already judges liveness
		// through the parent.
		if (parent != null) g.transform.parent = parent.transform;
		var sprite = g.AddComponent<T>();
		// Program's Drawer uses this render camera to place the object on screen for click and
		// show.
		sprite.renderCamera = ui;
		return sprite;
	}

	static uibutton Button(string name, float x, float y, GameObject parent, float z = 1000)
	{
		var g = UI<exSprite>(name, x, y, parent, z).gameObject;
		g.tag = "Button";
		// Under the UI camera a radius of 20 units is 20 pixels, so a tap within 20 pixels of the
		// centre hits the button.
		g.AddComponent<SphereCollider>().radius = 20;
		return g.AddComponent<uibutton>();
	}

	/// <summary>A hidden message panel: its Yes button where it has one, and a No (or, alone, an OK) button that closes it.</summary>
	static GameObject Panel(ingame g, string name, string yes, out uibutton yesButton)
	{
		var panel = UI<exSprite>(name, 400, 240, null, 990).gameObject;
		// Yes sits 60 pixels left of the panel centre and No or OK 60 pixels right. Both are at
		// depth 980, in front of the panel.
		yesButton = yes == null ? null : Button(yes, 340, 200, panel, 980);
		// The close button is named after its panel, for example "msgChicken No" or "msgFarmFailed
		// OK", and that is the name the click command takes.
		var close = Button(name + (yes == null ? " OK" : " No"), 460, 200, panel, 980).gameObject.AddComponent<closeMsgButton>();
		close.ingameManager = g;
		close.msgParent = panel;
		// Hiding comes last. The buttons are built while the panel is still live, so
		// AddComponent's Wake gives their behaviours Awake now rather than on first showing.
		panel.SetActiveRecursively(false);
		return panel;
	}

	static GameObject Balloon(string name, GameObject arrow)
	{
		// A balloon is a clickable button built at screen (0, 0). Its copies keep pointing at the
		// shared arrow prefab.
		var balloon = Button(name, 0, 0, null).gameObject;
		balloon.AddComponent<exViewportPosition>();
		balloon.AddComponent<balloonPosition>().arrowPrefab = arrow;
		return Engine.Prefab(balloon);
	}

	static GameObject Animal(string name, int type, AudioClip sound, GameObject hungry, GameObject harvest, GameObject sick)
	{
		var g = new GameObject(name);
		g.tag = "Animals";
		var mesh = new GameObject(name + " mesh");
		mesh.transform.parent = g.transform;
		// The Animation sits on the child mesh object, not on the animal, so Show prints the
		// playing animation on the "name mesh" line. Prefab also takes this child out of the
		// scene.
		mesh.AddComponent<Animation>();
		// At time scale 1 the stub agent moves 5 / 30 of a unit each frame.
		g.AddComponent<NavMeshAgent>().speed = 5;
		// At the main camera's 6 pixels a unit (480 / 80), this radius spans 24 pixels.
		g.AddComponent<SphereCollider>().radius = 4;
		g.AddComponent<AudioSource>();
		var a = g.AddComponent<animal>();
		a.type = type;
		a.animalMesh = mesh;
		a.sound = sound;
		a.msgHungryPrefab = hungry;
		a.msgHarvestPrefab = harvest;
		a.msgSickPrefab = sick;
		return Engine.Prefab(g);
	}
}
