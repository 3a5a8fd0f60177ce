// Stand-in for the Google Play billing plug-in. There is no store here: the account has paid for
// nothing, so a purchase fails and the inventory holds no purchases, unless a test's own call has
// added the product id to GoogleIAB.paid. No licence key is checked or made. As from a store, the
// answers come back on a later frame: init puts a GoogleIABManager into the scene, and its Update
// raises them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	/// <summary>
	/// Product ids that this account has paid for; only tests add to it.
	/// </summary>
	public static List<string> paid = new List<string>();
	private static GoogleIABManager manager;

	public static void init(string publicKey)
	{
		manager = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory " + string.Join(", ", skus));
		manager.answerQuery(skus);
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("GoogleIAB.purchaseProduct " + sku);
		manager.answerPurchase(sku);
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;

	private List<Action> asked = new List<Action>();
	private List<Action> due = new List<Action>();

	internal void answerQuery(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			skuInfos.Add(new GoogleSkuInfo { productId = sku });
			if (GoogleIAB.paid.Contains(sku))
			{
				purchases.Add(new GooglePurchase { productId = sku });
			}
		}
		asked.Add(() => queryInventorySucceededEvent?.Invoke(purchases, skuInfos));
	}

	internal void answerPurchase(string sku)
	{
		if (GoogleIAB.paid.Contains(sku))
		{
			asked.Add(() => purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku }));
		}
		else
		{
			asked.Add(() =>
			{
				Debug.Log("GoogleIABManager: purchase of " + sku + " failed: not paid");
				purchaseFailedEvent?.Invoke("not paid");
			});
		}
	}

	/// <summary>
	/// Raises the answers to what was asked before its last frame, never in the frame that asked.
	/// </summary>
	private void Update()
	{
		List<Action> now = due;
		due = asked;
		asked = new List<Action>();
		foreach (Action answer in now)
		{
			answer();
		}
	}
}

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "purchase " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString()
	{
		return "sku " + productId;
	}
}

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)obj)
			{
				items.Add(item.ToString());
			}
			Debug.Log("[" + string.Join(", ", items) + "]");
		}
	}
}
