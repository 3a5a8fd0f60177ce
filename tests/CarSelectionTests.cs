/*
 * Drives the car selection scene through Host commands and checks the shown GUI textures, the
 * PlayerPrefs data and the game's statics after each step. Each Host clears the scene and runs a
 * first frame in its constructor, so saved data and statics a test needs are set before the Host
 * is made.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene, the saved data and the game's statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarSelectionTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test; 6000 saved
	/// earnings fix the money text and the purchase arithmetic.
	/// </summary>
	public CarSelectionTests()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("AllDaysEarning", 6000f);
		selectedBikeData.selectedbike = "Bus1";
		WebViewTest.ismoreGamesShowing = false;
	}

	/// <summary>
	/// Reads only the screen's first line, which lists the shown textures when any are shown; a
	/// screen without them yields its first other line as a single item.
	/// </summary>
	public static string[] Shown(string screen)
	{
		return screen.Split('\n')[0].Replace("shown: ", "").Split(" | ");
	}

	private static Vector3 At(string car)
	{
		return GameObject.Find(car).transform.position;
	}

	[Fact]
	public void Opening()
	{
		// A saved carBuy3 makes car 3 count as owned, so its page offers equip3 and no buy3.
		PlayerPrefs.SetString("carBuy3", "true");
		globalVar.dayEarningTotal = 80f;
		globalVar.passengerCount = 4;
		Host host = new Host("car_selection");
		string screen = host.Screen();
		Assert.Contains("moneyTxt: $ 6000", screen);
		Assert.Equal(0f, globalVar.dayEarningTotal);
		Assert.Equal(0, globalVar.passengerCount);
		Assert.Equal(new[] { "homeBtn", "money_box", "cab1", "equiped1", "_bar", "continueBtn", "left_arrow", "right_arrow" }, Shown(screen));
		Assert.Contains("R1: ", screen);
		Assert.DoesNotContain("R2: ", screen);
		Assert.Contains("buy2", Shown(host.Run("click right_arrow")));
		string[] car3 = Shown(host.Run("click right_arrow"));
		Assert.Contains("equip3", car3);
		Assert.DoesNotContain("buy3", car3);
		Assert.Single(GameObject.scene, g => g.name == "effectCar_sel(Clone)");
	}

	[Fact]
	public void BrowsingWrapsAndIgnoresStraySwipes()
	{
		Host host = new Host("car_selection");
		// Swiping right from car 1 wraps round to car 6, and swiping left goes back to car 1.
		Assert.Contains("cab6", Shown(host.Run("swipe 400 400 700 400")));
		Assert.Contains("cab1", Shown(host.Run("swipe 700 400 400 400")));
		Assert.Contains("cab6", Shown(host.Run("click left_arrow")));
		Assert.Equal(new Vector3(39.99f, 19f, -3.67f), At("B6"));
		Assert.Equal(new Vector3(9.3f, 17f, -12.5f), At("B5"));
		Assert.Equal(new Vector3(17.1f, 17f, -19.4f), At("B1"));
		Assert.Contains("cab1", Shown(host.Run("click right_arrow")));
		Assert.Contains("cab2", Shown(host.Run("swipe 700 400 400 400")));
		// A rightward swipe from x 200, a mostly vertical one and a two-pixel one each leave car 2
		// on screen.
		Assert.Contains("cab2", Shown(host.Run("swipe 200 400 600 400")));
		Assert.Contains("cab2", Shown(host.Run("swipe 500 300 560 600")));
		Assert.Contains("cab2", Shown(host.Run("swipe 600 400 602 400")));
	}

	[Fact]
	public void BuyingTakesThePriceOrNothing()
	{
		Host host = new Host("car_selection");
		host.Run("click right_arrow");
		host.Run("click right_arrow");
		string[] shown = Shown(host.Run("click buy3"));
		// 6000 saved less car 3's price leaves 1000, so car 3 costs 5000; buying it also equips
		// it.
		Assert.Equal(1000f, PlayerPrefs.GetFloat("AllDaysEarning"));
		Assert.Equal("true", PlayerPrefs.GetString("carBuy3"));
		Assert.Equal("Bus3", selectedBikeData.selectedbike);
		Assert.Contains("equiped3", shown);
		Assert.DoesNotContain("buy3", shown);
		host.Run("click right_arrow");
		string screen = host.Run("click buy4");
		// With only 1000 left the buy4 click changes nothing: money, ownership and the buy button
		// stay as they were.
		Assert.Equal(1000f, PlayerPrefs.GetFloat("AllDaysEarning"));
		Assert.NotEqual("true", PlayerPrefs.GetString("carBuy4"));
		Assert.Contains("buy4", Shown(screen));
		Assert.Contains("moneyTxt: $ 1000", screen);
	}

	[Fact]
	public void EquippingAnOwnedCar()
	{
		PlayerPrefs.SetString("carBuy2", "true");
		Host host = new Host("car_selection");
		host.Run("click right_arrow");
		Assert.Contains("equiped2", Shown(host.Run("click equip2")));
		Assert.Equal("Bus2", selectedBikeData.selectedbike);
		string[] car1 = Shown(host.Run("click left_arrow"));
		Assert.Contains("equip1", car1);
		Assert.DoesNotContain("equiped1", car1);
		Assert.Contains("equiped1", Shown(host.Run("click equip1")));
		Assert.Equal("Bus1", selectedBikeData.selectedbike);
		string[] car2 = Shown(host.Run("click right_arrow"));
		Assert.Contains("equip2", car2);
		Assert.DoesNotContain("equiped2", car2);
	}

	/// <summary>
	/// Opens a fresh scene, clicks the button and requires the click to have loaded another level.
	/// </summary>
	private static Host Leave(string button)
	{
		Host host = new Host("car_selection");
		host.Run("click " + button);
		Assert.True(host.ended);
		return host;
	}

	[Fact]
	public void LeavingLoadsTheMenuOrTheDaysLevel()
	{
		Leave("homeBtn");
		Assert.Equal("JMenu", Application.loadedLevelName);
		// The capitalised value leads to the savedDays level, while the lowercase one below, with
		// day text B and day 5, loads LEVEL1 and sets LEVEL5 and level number 5.
		PlayerPrefs.SetString("CarNOpen", "True");
		Leave("continueBtn");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("savedDays", Loading.levelName);
		PlayerPrefs.SetString("CarNOpen", "true");
		PlayerPrefs.SetString("CurbtnDayText", "B");
		PlayerPrefs.SetString("CurbtnDayB", "5");
		Leave("continueBtn");
		Assert.Equal("LEVEL1", Loading.levelName);
		Assert.Equal("LEVEL5", car_selection.currentLevel);
		Assert.Equal(5, car_selection.LEVELNUMBER);
		// Day 6 gives no fixed level number: it falls in 3 or 4, and the follow camera gets the
		// same one.
		PlayerPrefs.SetString("CurbtnDayB", "6");
		Leave("continueBtn");
		Assert.Equal("LEVEL1", Loading.levelName);
		Assert.InRange(car_selection.LEVELNUMBER, 3, 4);
		Assert.Equal(car_selection.LEVELNUMBER, newsmoothfollow.levelNum);
	}

	[Fact]
	public void ClicksDoNothingUnderTheMoreGamesView()
	{
		Host host = new Host("car_selection");
		host.Run("set WebViewTest.ismoreGamesShowing true");
		Assert.Contains("cab1", Shown(host.Run("click right_arrow")));
		host.Run("click homeBtn");
		Assert.False(host.ended);
		WebViewTest.ismoreGamesShowing = false;
	}
}
