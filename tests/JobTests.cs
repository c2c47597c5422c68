/*
 * Plays each behaviour from a fresh start and checks it through what the player prints, the saved
 * PlayerPrefs and the objects that can be found. Every test begins with the base class's Start or
 * Farm, which rewrite the prefs file and boot the player, then advances simulated time or clicks
 * with Run and inspects the result with Shows, Get and Coins. Waits are game seconds, so pairs
 * such as 4.8 then 0.4 bracket the moment at 5 seconds. Passing null to Farm keeps what the last
 * run saved, which is how persistence across a restart is checked.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job of DESIGN.md's list, in its order.</summary>
public class JobTests : Game
{
	/// <summary>
	/// Reads the fourth colour component of the logo line in a show dump; if no such line is
	/// printed, the empty group makes float.Parse throw and the test fails.
	/// </summary>
	static float Alpha(string screen) => float.Parse(Regex.Match(screen, @"logo \(400, 240\) color \(1, 1, 1, ([\d.]+)\)").Groups[1].Value);

	[Fact]
	public void SplashFadesInHoldsFadesOutAndLoadsTheNextScene()
	{
		Start();
		// Times add up: alpha 0.5 at 1 s within two decimals, at least 1 at 2.5 s, and partly
		// faded between 0.2 and 0.9 at 4 s.
		Assert.Equal(0.5f, Alpha(Run("wait 1", "show")), 2);
		Assert.True(Alpha(Run("wait 1.5", "show")) >= 1);
		Assert.InRange(Alpha(Run("wait 1.5", "show")), 0.2f, 0.9f);
		// The logo scene is expected to load between 4 and 7 s and the menu within the following 7
		// s.
		Assert.Contains("scene logo", Run("wait 3"));
		Assert.Contains("scene menu", Run("wait 7"));
	}

	[Fact]
	public void MenuAsksForTheBannerAndContinueOpensTheSavedFarm()
	{
		Start("FinishedTutorial=1 MyCoins=321 MyPigCount=1");
		// Wait 13 is the same delay Farm uses to reach the menu, and the banner request is printed
		// during it.
		Assert.Contains("banner ad SmartBanner Bottom", Run("wait 13"));
		string farm = Run("click continueButton", "show");
		Assert.Contains("scene farm", farm);
		// The money text shows the saved 321, and MyPigCount=1 brings back one pig clone.
		Assert.Contains("text_money (40, 450) text \"321\"", farm);
		Assert.Contains("pig(Clone)", farm);
	}

	[Fact]
	public void NewGameErasesProgressAndOpensTheFarmOnOk()
	{
		Start("FinishedTutorial=1 MyLevel=2 MyCoins=321 MyPigCount=1");
		Run("wait 13");
		string alert = Run("click newgameButton");
		Assert.Contains("alert Completed: Your previous data has been erased. [Ok]", alert);
		// The farm must not open until the alert is dismissed.
		Assert.DoesNotContain("scene farm", alert);
		string farm = Run("alert Ok", "show");
		// After erasing, the coins read 500 with farm1 and no animal clones, the state a fresh
		// game starts in.
		Assert.Contains("text_money (40, 450) text \"500\"", farm);
		Assert.Contains("farm1 ", farm);
		Assert.DoesNotContain("(Clone)", farm);
	}

	[Fact]
	public void EscapeOnAndroidConfirmsAndPausesNoResumesYesQuits()
	{
		Start(android: true);
		Run("wait 13");
		Assert.Contains("alert Exit Game: Confirm? [Yes|No]", Run("key Escape"));
		// The confirm pauses play with a time scale of 0, and No restores 1.
		Assert.Equal(0, Time.timeScale);
		Run("alert No");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("alert Exit Game", Run("key Escape"));
		Assert.Contains("quit", Run("alert Yes"));
	}

	[Fact]
	public void TutorialShowsOnFirstVisitPagesAndClosesForGood()
	{
		// An empty prefs file has no FinishedTutorial, so the tutorial opens.
		Farm("");
		Assert.True(Shows("tut1"));
		Run("click nextButton");
		Assert.True(Shows("tut2") && !Shows("tut1"));
		Run("click prevButton");
		Assert.True(Shows("tut1"));
		// Seven next clicks lead from tut1 to the last page, whose close button ends the tutorial.
		for (int i = 1; i < 8; i++) Run("click nextButton");
		Run("click closeButton");
		Assert.False(Shows("tutorial"));
		// Null keeps the prefs the close just saved, so a restart must not show the tutorial
		// again.
		Farm(null);
		Assert.False(Shows("tutorial"));
	}

	[Fact]
	public void BuyingAnAnimalSpendsItsPriceAndItWalksOutOfTheSpawnPoint()
	{
		Farm();
		Run("click chickenButton");
		Assert.True(Shows("msgChicken"));
		Assert.Contains("sound chicken", Run("click buttonChickenYes"));
		Assert.False(Shows("msgChicken"));
		// 500 starting coins minus the chicken's price of 100.
		Assert.Equal(400, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("MyChickenCount", 0));
		var spawn = GameObject.Find("animalSpawnPoint").transform.position;
		// The new chicken is within 1 unit of the spawn point at purchase and more than 1 unit
		// away after 2 s.
		Assert.InRange((GameObject.Find("chicken(Clone)").transform.position - spawn).magnitude, 0, 1);
		Run("wait 2");
		Assert.True((GameObject.Find("chicken(Clone)").transform.position - spawn).magnitude > 1);
	}

	[Fact]
	public void TappingAnAnimalSelectsItAndTappingGroundDeselects()
	{
		Farm("FinishedTutorial=1 MyCowCount=1");
		Assert.Contains("sound cow", Run("click cow(Clone)"));
		var cow = GameObject.Find("cow(Clone)").transform.position;
		var arrow = GameObject.Find("selectionArrow").transform.position;
		Assert.Equal((cow.x, 10f, cow.z), (arrow.x, arrow.y, arrow.z));
		Assert.Equal(0.5f, Get<exSprite>("feedButton").color.r);
		Assert.Equal(1f, Get<exSprite>("slaughtButton").color.r);
		var p = Camera.main.WorldToScreenPoint(cow);
		// Taps the half of the 800-wide screen that the cow is not in, so the tap lands on ground.
		Run("tap " + (p.x < 400 ? 600 : 200) + " 380");
		Assert.False(Shows("selectionArrow") || Shows("animalButtons"));
	}

	[Fact]
	public void AnimalCareCuresHarvestsAndAnAnimalLeftSickDies()
	{
		Farm("FinishedTutorial=1 MyChickenCount=1 MyCoins=100");
		var chicken = Get<animal>("chicken(Clone)");
		WaitFor(() => chicken.sick);
		Assert.True(Shows("msgSick(Clone)"));
		Run("click msgSick(Clone)");
		Assert.Equal(1f, Get<exSprite>("medicButton").color.r);
		int coins = Coins;
		Run("click medicButton");
		// Curing a chicken costs 20.
		Assert.Equal(coins - 20, Coins);
		Assert.False(chicken.sick);
		Run("click harvestButton");
		// Adding back the 20 paid for the cure leaves the harvest gain, expected between 20 and
		// 44.
		Assert.InRange(Coins - coins + 20, 20, 44);
		Run("tap 600 380");
		// Sick while hungry: once cured it shows its hunger again, and has a hungry animal's time left.
		WaitFor(() => chicken.sick && chicken.hungry);
		Run("click msgSick(Clone)", "click medicButton", "tap 600 380", "wait 59");
		Assert.True(Shows("msgHungry(Clone)"));
		Run("click msgHungry(Clone)", "click feedButton", "tap 600 380");
		WaitFor(() => chicken == null, 500);
		Assert.True(Shows("grave(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("MyChickenCount", -1));
	}

	[Fact]
	public void IncomeComesEveryFiveSecondsByFarmLevel()
	{
		// Income per tick for levels 1, 2 and 3.
		int[] income = { 2, 5, 10 };
		for (int level = 1; level <= 3; level++)
		{
			Farm("FinishedTutorial=1 MyLevel=" + level);
			// At 4.8 s the coins are still the starting 500; by 5.2 s one tick has been paid.
			Run("wait 4.8");
			Assert.Equal(500, Coins);
			Run("wait 0.4");
			Assert.Equal(500 + income[level - 1], Coins);
		}
	}

	[Fact]
	public void UpgradingTheFarmSpendsCoinsAndShowsTheNextFarm()
	{
		Farm("FinishedTutorial=1 MyCoins=600 MyChickenCount=10 MyPigCount=5 MyGoatCount=2 MyCowCount=2");
		Run("click upgradeButton");
		Assert.True(Shows("msgFarm2"));
		Run("click buttonUpgrade2Yes");
		// The level-2 upgrade costs 500 of the 600 coins.
		Assert.Equal(100, Coins);
		Assert.Equal(2, PlayerPrefs.GetInt("MyLevel", 0));
		Assert.True(Shows("farm2") && !Shows("farm1") && Shows("msgFarmUpgraded"));
	}

	[Fact]
	public void ProgressIsSavedAndRestoredOnTheNextStart()
	{
		Farm();
		Run("click goatButton", "click buttonGoatYes");
		Farm(null);
		string farm = Run("show");
		// 500 minus the goat's 250, kept across the restart.
		Assert.Contains("text_money (40, 450) text \"250\"", farm);
		Assert.Contains("goat(Clone)", farm);
	}

	[Fact]
	public void DraggingPansTheCameraOneToOneWithTheMouseAndATenthWithTouch()
	{
		Farm();
		// A drag of 20 pixels left and 40 down; the mouse and touch runs are expected to end at
		// different camera positions.
		Run("drag 400 240 380 200");
		var cam = Camera.main.transform.position;
		Assert.Equal((-60f, -20f), (cam.x, cam.z));
		Farm(android: true);
		Run("drag 400 240 380 200");
		cam = Camera.main.transform.position;
		Assert.Equal(-96f, cam.x, 3);
		Assert.Equal(-2f, cam.z, 3);
	}

	[Fact]
	public void BalloonsFollowTheirAnimalAndAnEdgeArrowPointsToItOffScreen()
	{
		Farm("FinishedTutorial=1 MyChickenCount=1");
		WaitFor(() => Shows("msgHarvest(Clone)"));
		// One more tenth of a second lets the balloon take its position after it appears.
		Run("wait 0.1");
		var chicken = Camera.main.WorldToViewportPoint(GameObject.Find("chicken(Clone)").transform.position);
		var balloon = Get<exViewportPosition>("msgHarvest(Clone)");
		// The harvest balloon sits 0.1 right of and 0.1 above the chicken's viewport point.
		Assert.Equal((chicken.x + 0.1f, chicken.y + 0.1f), (balloon.x, balloon.y));
		Assert.False(Shows("arrow(Clone)"));
		// Dragging a full screen height moves the chicken out of view, so an arrow appears, turned
		// 90 degrees and pinned to the top edge.
		Run("drag 400 240 400 480", "wait 0.1");
		Assert.Equal(90, GameObject.Find("arrow(Clone)").transform.rotation.eulerAngles.z);
		Assert.Equal(1, Get<exViewportPosition>("arrow(Clone)").y);
	}

	[Fact]
	public void CoinsShownOnASaleGoAwayAfterEightSeconds()
	{
		Farm("FinishedTutorial=1 MyPigCount=1");
		Run("click pig(Clone)", "click slaughtButton");
		// Selling the pig adds 75 to the starting 500.
		Assert.Equal(575, Coins);
		Assert.True(Shows("coins(Clone)"));
		// The coins are still shown at 7.8 s and gone by 8.2 s.
		Run("wait 7.8");
		Assert.True(Shows("coins(Clone)"));
		Run("wait 0.4");
		Assert.False(Shows("coins(Clone)"));
	}
}
