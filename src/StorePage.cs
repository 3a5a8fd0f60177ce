/*
 * Runs the in-app store screen: on start it finds the scene's GUI textures, sizes them relative to
 * the screen, animates several into place with iTween, and sets up Google Play billing. Purchase
 * state is kept in PlayerPrefs string flags. checkLocks reads these flags to hide buy buttons, and
 * the purchase and inventory callbacks write them. Update passes a held left mouse button to
 * MovementControl, which either returns to the menu scene or starts a purchase. The onTimeclick
 * flag allows one purchase request at a time until a purchase callback clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StorePage : MonoBehaviour
{
	private GUITexture _box;
	private GUITexture _f_b;
	private GUITexture _more;
	private GUITexture _sound;
	private GUITexture _back;
	private GUITexture vehicle;
	private GUITexture lboard;
	private GUITexture facebook;
	private GUITexture lvlcomtext;
	private GUITexture title;
	private GUITexture noAds;
	private GUITexture bribevia;
	private GUITexture Buybtn1;
	private GUITexture Buybtn2;
	private GUITexture noadsGui;
	private GUITexture carBuyGui;
	/// <summary>
	/// Set when a purchase request is sent and cleared by the success or failure callback. Because
	/// Update fires on every frame the button is held, this keeps a single press from sending
	/// repeated purchase requests.
	/// </summary>
	private bool onTimeclick = false;
	private bool mgamesclicked = false;
	/// <summary>
	/// Target positions in viewport coordinates, where 0 to 1 spans the screen; z orders the
	/// overlapping textures.
	/// </summary>
	private Vector3 fbPos = new Vector3(0.16f, 0.23f, 3f);
	private Vector3 morePos = new Vector3(0.705f, 0.2116556f, 2f);
	private Vector3 soundPos = new Vector3(0.78f, 0.2116556f, 2f);
	private Vector3 buybtn1Pos = new Vector3(0.29f, 0.19f, 2f);
	private Vector3 buybtn2Pos = new Vector3(0.55f, 0.19f, 2f);
	private Vector3 noadsGuiPos = new Vector3(0.3f, 0.31f, 2f);
	private Vector3 carBuyGuiPos = new Vector3(0.56f, 0.31f, 2f);
	private Vector3 _titlePos = new Vector3(0.08f, 0.25f, 1f);
	private Vector3 _lvlconboxpos = new Vector3(0.01f, 0.05f, 1f);
	private Vector3 _homepos = new Vector3(0.69f, 0.12f, 1f);
	private Vector3 _retrypos = new Vector3(0.23f, 0.388f, 1f);
	private Vector3 _mgamespos = new Vector3(0.82f, 0.12f, 1f);
	private Vector3 _mutepos = new Vector3(0.55f, 0.12f, 1f);
	private Vector3 _fbpos = new Vector3(0.15f, 0.38f, 1f);
	private Vector3 _lvlcomtxtpos = new Vector3(0.45f, 0.55f, 1f);
	private Vector3 _lvltxtpos = new Vector3(0.45f, 0.75f, 1f);
	private Vector3 _achpos = new Vector3(0.64f, 0.7f, 1f);
	private Vector3 _lboardpos = new Vector3(0.88f, 0.7f, 1f);
	private Vector3 _googlepos = new Vector3(0.69f, 0.71f, 1f);
	private Vector3 _noadPos = new Vector3(-0.1f, 0.38f, 1f);
	private Vector3 _timuzpos = new Vector3(0.64f, 0.35f, 1f);
	private Vector3 _copypos = new Vector3(0.64f, 0.02f, 1f);
	/// <summary>
	/// Reference resolution that GuiTextureSizer scales art sizes from.
	/// </summary>
	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 720f;
	
	/// <summary>
	/// Scales a pixel size authored for 1280x720 to the current screen, keeping the same screen
	/// fraction. On 1920x1080, a 176x79 button gets an inset of 1920*(176/1280)=264 by
	/// 1080*(79/720)=118.5. The division uses floats because the page size fields are floats.
	/// </summary>
	private void GuiTextureSizer(GUITexture texture, int textureWidth, int textureHeight)
	{
		texture.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / this.buildTexPageWidth), Screen.height * (textureHeight / this.buildTexPageHeight));
	}
	
	private void Start()
	{
		// GameObject.Find returns null for a missing object, so the guiTexture access would throw
		// and stop the rest of Start.
		this.Buybtn1 = GameObject.Find("buy1").guiTexture;
		this.Buybtn2 = GameObject.Find("buy2").guiTexture;
		this.noadsGui = GameObject.Find("no ads").guiTexture;
		this.carBuyGui = GameObject.Find("unlock car").guiTexture;
		this.Buybtn1.transform.position = this.buybtn1Pos;
		this.Buybtn2.transform.position = this.buybtn2Pos;
		this.noadsGui.transform.position = this.noadsGuiPos;
		this.carBuyGui.transform.position = this.carBuyGuiPos;
		this.GuiTextureSizer(this.Buybtn1, 176, 79);
		this.GuiTextureSizer(this.Buybtn2, 176, 79);
		this.GuiTextureSizer(this.noadsGui, 154, 279);
		this.GuiTextureSizer(this.carBuyGui, 154, 279);
		this._box = GameObject.Find("box").guiTexture;
		// Unlike the buy panels, these sizes are fixed fractions of the screen rather than scaled
		// from the reference resolution.
		this._box.pixelInset = new Rect(0f, 0f, Screen.width * 0.82f, Screen.height * 0.76f);
		this._f_b = GameObject.Find("f_b").guiTexture;
		this._f_b.pixelInset = new Rect(0f, 0f, Screen.width * 0.16f, Screen.height * 0.056f);
		this._more = GameObject.Find("more").guiTexture;
		this._more.pixelInset = new Rect(0f, 0f, Screen.width * 0.06f, Screen.height * 0.09f);
		this._sound = GameObject.Find("sound").guiTexture;
		this._sound.pixelInset = new Rect(0f, 0f, Screen.width * 0.06f, Screen.height * 0.09f);
		this._back = GameObject.Find("back").guiTexture;
		this._back.pixelInset = new Rect(0f, 0f, Screen.width * 0.05f, Screen.height * 0.08f);
		this.vehicle = GameObject.Find("vehicle").guiTexture;
		// Screen.width / 2 is integer division, while the height uses a float divisor.
		this.vehicle.pixelInset = new Rect(0f, 0f, Screen.width / 2, Screen.height / 1.3f);
		this.title = GameObject.Find("title").guiTexture;
		// Both the width and height of the title come from Screen.width, so it keeps its shape
		// whatever the screen's aspect ratio.
		this.title.pixelInset = new Rect(0f, 0f, Screen.width / 9, Screen.width / 10);
		// The three buttons slide over one second to the fb, sound and more target positions.
		iTween.MoveTo(this._f_b.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.fbPos.x,
			"y",
			this.fbPos.y,
			"z",
			this.fbPos.z,
			"time",
			1f,
			"delay",
			0,
			"easetype",
			"easeInStrong"
		}));
		iTween.MoveTo(this._sound.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.soundPos.x,
			"y",
			this.soundPos.y,
			"z",
			this.soundPos.z,
			"time",
			1f,
			"delay",
			0,
			"easetype",
			"easeInStrong"
		}));
		iTween.MoveTo(this._more.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.morePos.x,
			"y",
			this.morePos.y,
			"z",
			this.morePos.z,
			"time",
			1f,
			"delay",
			0,
			"easetype",
			"easeInStrong"
		}));
		this.lboard = GameObject.Find("lBorad").guiTexture;
		this.lboard.pixelInset = new Rect(0f, 0f, Screen.width / 9.5f, Screen.height / 4);
		this.noAds = GameObject.Find("gplus").guiTexture;
		this.noAds.pixelInset = new Rect(0f, 0f, Screen.width / 13, Screen.width / 14);
		this.bribevia = GameObject.Find("webaddress").guiTexture;
		this.bribevia.pixelInset = new Rect(0f, 0f, Screen.width / 4, Screen.width / 12);
		// The title fades in after 0.2 seconds while it scales and drops to its y position with an
		// elastic ease.
		iTween.FadeTo(this.title.gameObject, iTween.Hash(new object[]
		{
			"alpha",
			1,
			"time",
			1,
			"delay",
			0.2,
			"easetype",
			"easeincubic"
		}));
		iTween.ScaleTo(this.title.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.1,
			"y",
			0.1,
			"time",
			1,
			"delay",
			0,
			"easetype",
			"easeOutElastic"
		}));
		iTween.MoveTo(this.title.gameObject, iTween.Hash(new object[]
		{
			"y",
			this._titlePos.y,
			"time",
			1,
			"delay",
			0,
			"easetype",
			"easeOutElastic"
		}));
		// The leaderboard, gplus and webaddress textures move only on y, and each starts after a
		// one-second delay so it follows the title animation.
		iTween.MoveTo(this.lboard.gameObject, iTween.Hash(new object[]
		{
			"y",
			this._lboardpos.y,
			"time",
			0.5,
			"delay",
			1,
			"easetype",
			"easeOutQuint"
		}));
		iTween.MoveTo(this.noAds.gameObject, iTween.Hash(new object[]
		{
			"y",
			this._noadPos.y,
			"time",
			1,
			"delay",
			1,
			"easetype",
			"EaseInOutElastic"
		}));
		iTween.MoveTo(this.bribevia.gameObject, iTween.Hash(new object[]
		{
			"y",
			this._timuzpos.y,
			"time",
			0.5,
			"delay",
			1,
			"easetype",
			"easeOutQuint"
		}));
		AdMobAndroid.hideBanner(true);
		// Runs before billing starts, so buttons for purchases already saved in PlayerPrefs are
		// hidden at once, without waiting for the store.
		this.checkLocks();
		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init(key);
		// The handlers are attached before queryInventory, so the result of that query reaches
		// queryInventorySucceededEvent.
		GoogleIABManager.purchaseSucceededEvent += this.purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += this.purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += this.queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += this.queryInventoryFailedEvent;
		this.onTimeclick = false;
		string[] skus = new string[]
		{
			"com.calvivia.taxi3d.noads",
			"com.calvivia.taxi3d.unlockallcars"
		};
		// Asks the store which of the two products this account already owns; owned items are
		// restored in queryInventorySucceededEvent.
		GoogleIAB.queryInventory(skus);
	}

	/// <summary>
	/// Hides the no-ads button once its flag is "true". The unlock-cars button is hidden only when
	/// all five carBuy2 to carBuy6 flags are "true"; if even one is missing, it stays visible.
	/// </summary>
	private void checkLocks()
	{
		if (PlayerPrefs.GetString(gameEnum.NoAds) == "true" && Buybtn1)
		{
			Buybtn1.gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString("carBuy2") == "true" && PlayerPrefs.GetString("carBuy3") == "true" && PlayerPrefs.GetString("carBuy4") == "true" && PlayerPrefs.GetString("carBuy5") == "true" && PlayerPrefs.GetString("carBuy6") == "true")
		{
			Buybtn2.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Saves the flags for the bought product and hides its button, then runs checkLocks to match
	/// the buttons to the stored state. Clearing onTimeclick allows another purchase.
	/// </summary>
	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		this.onTimeclick = false;
		if (purchase.productId == "com.calvivia.taxi3d.noads")
		{
			PlayerPrefs.SetString(gameEnum.NoAds, "true");
			this.Buybtn1.gameObject.SetActive(false);
		}
		if (purchase.productId == "com.calvivia.taxi3d.unlockallcars")
		{
			PlayerPrefs.SetString("carBuy2", "true");
			PlayerPrefs.SetString("carBuy3", "true");
			PlayerPrefs.SetString("carBuy4", "true");
			PlayerPrefs.SetString("carBuy5", "true");
			PlayerPrefs.SetString("carBuy6", "true");
			this.Buybtn2.gameObject.SetActive(false);
		}
		this.checkLocks();
	}

	/// <summary>
	/// After a failed purchase, queries the inventory again. If the product turns out to be owned,
	/// the success handler for that query still records it.
	/// </summary>
	private void purchaseFailedEvent(string error)
	{
		this.onTimeclick = false;
		string[] skus = new string[]
		{
			"com.calvivia.taxi3d.noads",
			"com.calvivia.taxi3d.unlockallcars"
		};
		GoogleIAB.queryInventory(skus);
	}

	private void queryInventoryFailedEvent(string error)
	{
	}

	/// <summary>
	/// Goes through every owned purchase and sets the same flags and hides the same buttons as a
	/// successful purchase does, so owned items are restored even if local PlayerPrefs were
	/// cleared.
	/// </summary>
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);
		foreach (GooglePurchase current in purchases)
		{
			if (current.productId == "com.calvivia.taxi3d.noads")
			{
				PlayerPrefs.SetString(gameEnum.NoAds, "true");
				this.Buybtn1.gameObject.SetActive(false);
			}
			if (current.productId == "com.calvivia.taxi3d.unlockallcars")
			{
				PlayerPrefs.SetString("carBuy2", "true");
				PlayerPrefs.SetString("carBuy3", "true");
				PlayerPrefs.SetString("carBuy4", "true");
				PlayerPrefs.SetString("carBuy5", "true");
				PlayerPrefs.SetString("carBuy6", "true");
				this.Buybtn2.gameObject.SetActive(false);
			}
		}
		this.checkLocks();
	}
	
	private void Update()
	{
		// GetMouseButton is true on every frame the button is held, so MovementControl can run
		// many times per press. The check is skipped while the more-games view is showing.
		if (Input.GetMouseButton(0) && !WebViewTest.ismoreGamesShowing)
		{
			this.MovementControl(Input.mousePosition);
		}
	}
	
	/// <summary>
	/// Checks each button's screen rectangle against the touch point. A buy button starts a
	/// purchase only if no request is pending and the button is still active, because hidden
	/// buttons keep their rectangles.
	/// </summary>
	private void MovementControl(Vector2 position)
	{
		if (this._back.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("JMenu");
		}
		if (this.Buybtn1.GetScreenRect().Contains(position) && !this.onTimeclick && this.Buybtn1.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct("com.calvivia.taxi3d.noads", "payload that gets stored and returned");
			this.onTimeclick = true;
		}
		if (this.Buybtn2.GetScreenRect().Contains(position) && !this.onTimeclick && this.Buybtn2.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct("com.calvivia.taxi3d.unlockallcars", "payload that gets stored and returned");
			this.onTimeclick = true;
		}
	}
}
