/*
 * Runs the store page against the billing stub, whose answers arrive frames after a call, and
 * checks which buy buttons show and what PlayerPrefs saves. Console output is captured per test so
 * Asked can count the stub's logged calls, and GoogleIAB.paid decides whether a purchase succeeds
 * and what an inventory query returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StorePageTests : IDisposable
{
	private StringWriter log = new StringWriter();
	private TextWriter console = Console.Out;

	public StorePageTests()
	{
		PlayerPrefs.DeleteAll();
		GoogleIAB.paid.Clear();
		Console.SetOut(log);
	}

	/// <summary>
	/// Restores the console and empties the static paid list so no purchase leaks into other tests.
	/// </summary>
	public void Dispose()
	{
		Console.SetOut(console);
		GoogleIAB.paid.Clear();
	}

	private int Asked(string call)
	{
		return Regex.Matches(log.ToString(), "GoogleIAB." + call).Count;
	}

	/// <summary>
	/// The product ids that the store page asks billing about, no ads first.
	/// </summary>
	private static List<string> ProductIds()
	{
		List<string> ids = null;
		Action<List<GooglePurchase>, List<GoogleSkuInfo>> answered = (purchases, skus) => ids = skus.Select(s => s.productId).ToList();
		GoogleIABManager.queryInventorySucceededEvent += answered;
		// The stub raises an answer on its manager's second Update after the ask, so two frames
		// after the constructor's one are needed for the inventory answer; the handler is removed
		// because the event is static.
		new Host("StorePage").Run("frames 2");
		GoogleIABManager.queryInventorySucceededEvent -= answered;
		return ids;
	}

	[Fact]
	public void OpeningHidesWhatIsBought()
	{
		string[] shown = CarSelectionTests.Shown(new Host("StorePage").Screen());
		Assert.Contains("buy1", shown);
		Assert.Contains("buy2", shown);
		PlayerPrefs.SetString(gameEnum.NoAds, "true");
		// buy2 stays while any of carBuy2 to carBuy6 is unsaved, and buy1 goes once no ads is
		// saved.
		for (int i = 2; i <= 5; i++)
		{
			PlayerPrefs.SetString("carBuy" + i, "true");
		}
		shown = CarSelectionTests.Shown(new Host("StorePage").Screen());
		Assert.DoesNotContain("buy1", shown);
		Assert.Contains("buy2", shown);
		PlayerPrefs.SetString("carBuy6", "true");
		Assert.DoesNotContain("buy2", CarSelectionTests.Shown(new Host("StorePage").Screen()));
	}

	[Fact]
	public void BuyingUnpaidAsksOnceAndLeavesTheButton()
	{
		Host host = new Host("StorePage");
		host.Run("frames 2");
		Rect buy = GameObject.Find("buy1").guiTexture.GetScreenRect();
		int queries = Asked("queryInventory");
		// An extra held frame between press and release still makes a single purchase request.
		host.Press(buy.x + 5f, buy.y + 5f);
		host.Frame();
		host.Release(buy.x + 5f, buy.y + 5f);
		Assert.Equal(1, Asked("purchaseProduct"));
		string screen = host.Run("frames 2");
		Assert.Contains("buy1", CarSelectionTests.Shown(screen));
		Assert.Equal("", PlayerPrefs.GetString(gameEnum.NoAds));
		// A failed purchase is followed by a new inventory query.
		Assert.True(Asked("queryInventory") > queries);
		host.Run("click buy1");
		Assert.Equal(2, Asked("purchaseProduct"));
	}

	[Fact]
	public void BuyingPaidSavesAndUnlocks()
	{
		List<string> ids = ProductIds();
		Host host = new Host("StorePage");
		host.Run("frames 2");
		// Paid is filled only after the opening query has been answered, so the saved purchases
		// come from the clicks rather than from a restore.
		GoogleIAB.paid.AddRange(ids);
		host.Run("click buy1");
		Assert.DoesNotContain("buy1", CarSelectionTests.Shown(host.Run("frames 2")));
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.NoAds));
		host.Run("click buy2");
		Assert.DoesNotContain("buy2", CarSelectionTests.Shown(host.Run("frames 2")));
		for (int i = 2; i <= 6; i++)
		{
			Assert.Equal("true", PlayerPrefs.GetString("carBuy" + i));
		}
		// Saved purchases carry over to the car selection scene.
		Host cars = new Host("car_selection");
		Assert.Contains("equip2", CarSelectionTests.Shown(cars.Run("click right_arrow")));
	}

	[Fact]
	public void OpeningRestoresEarlierPurchases()
	{
		GoogleIAB.paid.AddRange(ProductIds());
		Host host = new Host("StorePage");
		string[] shown = CarSelectionTests.Shown(host.Run("frames 2"));
		Assert.DoesNotContain("buy1", shown);
		Assert.DoesNotContain("buy2", shown);
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.NoAds));
		Assert.Equal("true", PlayerPrefs.GetString("carBuy6"));
	}

	[Fact]
	public void BackLoadsTheMenu()
	{
		Host host = new Host("StorePage");
		host.Run("click back");
		Assert.True(host.ended);
		Assert.Equal("JMenu", Application.loadedLevelName);
	}
}
