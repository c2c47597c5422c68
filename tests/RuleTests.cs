/*
 * Checks the numbers and boundary cases that the whole-feature tests rely on: prices and care
 * costs per animal, upgrade requirements, camera limits, the tutorial's end pages and Escape on
 * each platform.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Game
{
	/// <summary>
	/// Parallel arrays: lower-case names for buy buttons and clones, capitalised ones for the
	/// confirm buttons.
	/// </summary>
	static readonly string[] types = { "chicken", "pig", "goat", "cow" }, yes = { "Chicken", "Pig", "Goat", "Cow" };

	[Fact]
	public void PricesAndNoticesByTypeForBuyingFeedingAndCuring()
	{
		int[] price = { 100, 150, 250, 400 }, care = { 20, 25, 30, 45 };
		// 1140 is the four prices (900) plus feeding and curing each animal once (2 × 120 = 240),
		// so the coins reach exactly 0.
		Farm("FinishedTutorial=1 MyCoins=1140");
		var game = Get<ingame>("Main Camera");
		for (int i = 0; i < 4; i++)
		{
			int coins = Coins;
			Run("click " + types[i] + "Button", "click button" + yes[i] + "Yes");
			Assert.Equal(coins - price[i], Coins);
		}
		for (int i = 0; i < 4; i++)
		{
			// Set just before the press: an animal that is hungry or sick past its time dies on its next frame.
			var a = Get<animal>(types[i] + "(Clone)");
			// Selects the animal directly, without clicking its clone.
			game.SelectAnimalManually(a);
			int coins = Coins;
			a.hungry = true;
			Run("click feedButton");
			a.sick = true;
			Run("click medicButton");
			Assert.Equal(coins - 2 * care[i], Coins);
		}
		// With no coins left, feeding must show the insufficient-coins notice named after that
		// animal's care cost.
		for (int i = 0; i < 4; i++)
		{
			var a = Get<animal>(types[i] + "(Clone)");
			a.hungry = true;
			game.SelectAnimalManually(a);
			Run("click feedButton");
			Assert.True(Shows("msgInsufficientCoins" + care[i]));
			Run("click msgInsufficientCoins" + care[i] + " OK");
		}
		// A cow purchase with 0 coins shows the general notice and spends nothing.
		Run("click cowButton", "click buttonCowYes");
		Assert.True(Shows("msgInsufficientCoins"));
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void UpgradeNeedsEveryAnimalCountAndTheCoinsOfItsLevel()
	{
		// One coin short of the 500 needed for level 2.
		Farm("FinishedTutorial=1 MyCoins=499 MyChickenCount=10 MyPigCount=5 MyGoatCount=2 MyCowCount=2");
		Run("click upgradeButton", "click buttonUpgrade2Yes");
		Assert.True(Shows("msgFarmFailed") && Shows("farm1"));
		// One chicken short of the 15 needed for level 3, with the coins available.
		Farm("FinishedTutorial=1 MyLevel=2 MyCoins=2000 MyChickenCount=14 MyPigCount=10 MyGoatCount=5 MyCowCount=5");
		Run("click upgradeButton", "click buttonUpgrade3Yes");
		Assert.True(Shows("msgFarmFailed") && Shows("farm2"));
		Farm("FinishedTutorial=1 MyLevel=2 MyCoins=2000 MyChickenCount=15 MyPigCount=10 MyGoatCount=5 MyCowCount=5");
		Run("click upgradeButton", "click buttonUpgrade3Yes");
		Assert.True(Shows("farm3") && !Shows("farm2") && !Shows("upgradeButton"));
		// The level-3 upgrade costs all 2000 coins, and the upgrade button is gone at the top
		// level.
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void TheCameraStaysWithinItsBounds()
	{
		Farm();
		// Drags far past the limits, so the camera stops at its bounds on each axis.
		Run("drag 400 240 400 0", "drag 400 240 800 240");
		Assert.Equal((-10f, 150f), (Camera.main.transform.position.x, Camera.main.transform.position.z));
		Run("drag 400 0 400 480", "drag 800 240 0 240");
		Assert.Equal((-230f, -30f), (Camera.main.transform.position.x, Camera.main.transform.position.z));
	}

	[Fact]
	public void TheTutorialsFirstPageHasNoPreviousAndItsLastClosesInsteadOfNext()
	{
		Farm("");
		Assert.True(Shows("nextButton") && !Shows("prevButton") && !Shows("closeButton"));
		for (int i = 1; i < 8; i++) Run("click nextButton");
		Assert.True(Shows("tut8") && Shows("prevButton") && Shows("closeButton") && !Shows("nextButton"));
	}

	[Fact]
	public void EscapeQuitsOnTheDesktopAndOpensOneConfirmOnAndroid()
	{
		Farm();
		string desktop = Run("key Escape");
		Assert.Contains("quit", desktop);
		Assert.DoesNotContain("alert", desktop);
		Farm(android: true);
		// Two presses give one alert and no quit; Start resets AdManager.Esc, so its true value
		// comes from these presses.
		string android = Run("key Escape", "key Escape");
		Assert.DoesNotContain("quit", android);
		Assert.Single(Regex.Matches(android, "alert Exit Game"));
		Assert.True(AdManager.Esc);
	}
}
