/*
 * Runs a six-car choose-and-buy screen: Start looks up GUI textures and texts by name, sizes them
 * as fractions of the screen, and sets each car's buy or equip button from the carBuy2 to carBuy6
 * PlayerPrefs strings. Each frame, Update syncs the equip/equiped pair of every flagged car with
 * selectedBikeData.selectedbike. It then passes mouse releases to Mouseclicked unless
 * WebViewTest.ismoreGamesShowing is set, and runs tap detection, swipe detection and CheckIndex in
 * that order. Arrows and horizontal swipes step currentIndex through 1 to 6 with wrap-around and
 * clear loadIndex, so CheckIndex moves the taxi models and, through checkForActive, shows only
 * that car's page once per change. Purchases subtract a fixed price from the AllDaysEarning
 * PlayerPrefs float and record the car as bought, and the continue button picks the next scene
 * from saved day data.
 */
using UnityEngine;

public class car_selection : MonoBehaviour {

	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject car5;
	public GameObject car6;

	GUITexture _homeBtn;
	GUITexture moneyBox;
	
	/// <summary>
	/// Cab panel textures, one per car; checkForActive keeps only the one for currentIndex enabled.
	/// </summary>
	GUITexture cb1;
	GUITexture cb2;
	GUITexture cb3;
	GUITexture cb4;
	GUITexture cb5;
	GUITexture cb6;
	
	GUIText r_1;
	GUIText r_2;
	GUIText r_3;
	GUIText r_4;
	GUIText r_5;
	GUIText r_6;

	GUITexture continue_Btn;
	GUITexture bar;

	GUIText money_Txt;
		
	/// <summary>
	/// Per-car button groups; Start leaves only buyB_1 active, checkForActive later toggles them by
	/// currentIndex, and Mouseclicked reads activeInHierarchy so clicks count only on the car page
	/// now shown.
	/// </summary>
	GameObject buy_B_1;
	GameObject buy_B_2;
	GameObject buy_B_3;
	GameObject buy_B_4;
	GameObject buy_B_5;
	GameObject buy_B_6;
	
	/// <summary>
	/// Per-car button textures: buy (cars 2 to 6 only; car 1 has none and starts flagged as owned),
	/// equip (owned but not selected) and equiped (the current selection).
	/// </summary>
	GUITexture equip_1;
	GUITexture equiped_1;
	GUITexture buy_2;
	GUITexture equip_2;
	GUITexture equiped_2;
	GUITexture buy_3;
	GUITexture equip_3;
	GUITexture equiped_3;
	GUITexture buy_4;
	GUITexture equip_4;
	GUITexture equiped_4;
	GUITexture buy_5;
	GUITexture equip_5;
	GUITexture equiped_5;
	GUITexture buy_6;
	GUITexture equip_6;
	GUITexture equiped_6;

	/// <summary>
	/// Owned flags for cars 2 to 6, set by CheckBuyBtn for stored purchases or by a purchase in
	/// Mouseclicked; while false, Update leaves that car's equip textures alone.
	/// </summary>
	bool car2B = false;
	bool car3B = false;
	bool car4B = false;
	bool car5B = false;
	bool car6B = false;

	/// <summary>
	/// Car models found by the names B1 to B6; CheckIndex moves them between showcase and side
	/// positions.
	/// </summary>
	GameObject taxi_new_1;
	GameObject taxi_new_2;
	GameObject taxi_new_3;
	GameObject taxi_new_4;
	GameObject taxi_new_5;
	GameObject taxi_new_6;
	bool car1B = true;

	/// <summary>
	/// Showcase position of each taxi while its index is current; all share y = 19.
	/// </summary>
	Vector3 taxi1Pos = new Vector3(39.51f,19,-2.67f);
	Vector3 taxi2Pos = new Vector3(38.4f,19,-3.6f);
	Vector3 taxi3Pos = new Vector3(37.9f,19,-3.2f);
	Vector3 taxi4Pos = new Vector3(39.27f,19,-3.48f);
	Vector3 taxi5Pos = new Vector3(39.58f,19,-3.57f);
	Vector3 taxi6Pos = new Vector3(39.99f,19,-3.67f);

	/// <summary>
	/// Side position of each taxi while it is a ring neighbour of the current index; all share y =
	/// 17.
	/// </summary>
	Vector3 taxi1PrePos = new Vector3(17.1f,17,-19.4f);
	Vector3 taxi2PrePos = new Vector3(6.4f,17,-19.4f);
	Vector3 taxi3PrePos = new Vector3(0.8f,17,-11.4f);
	Vector3 taxi4PrePos = new Vector3(14.7f,17,-3.7f);
	Vector3 taxi5PrePos = new Vector3(9.3f,17,-12.5f);
	Vector3 taxi6PrePos = new Vector3(-5.8f,17,13.3f);

	/// <summary>
	/// Set by CheckLevelNumber to LEVEL plus the stored day number, only on the day-5-or-below
	/// path.
	/// </summary>
	public static string currentLevel;
	GUITexture leftArrow,rightArrow;

	/// <summary>
	/// Car page shown, kept in 1 to 6; stepping past either end wraps to the other.
	/// </summary>
	int currentIndex = 1;

	public GUISkin guiskin;

	public Font f;

	/// <summary>
	/// Assigned only in Start, to true; gates Swipe and CheckIndex in Update.
	/// </summary>
	bool swipe;

	/// <summary>
	/// CheckButtonEvent writes firstPressPos on press and Swipe reads it for its start-area test,
	/// so both work from one press record.
	/// </summary>
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	/// <summary>
	/// False means CheckIndex still has to lay out the page for currentIndex; it starts false, so
	/// the first Update lays out car 1.
	/// </summary>
	bool loadIndex = false;
    /// <summary>
    /// True after a release that CheckButtonEvent took as a tap; cleared on the next press.
    /// </summary>
    bool clickT = false;
    
    /// <summary>
    /// Level number for the coming run: the stored day number, or 3 or 4 at random past day 5.
    /// </summary>
    public static int LEVELNUMBER;
	public AudioClip selectionAC;
	public GameObject pos;

    // Use this for initialization
	void Start () {

		// Each lookup below uses GameObject.Find, which returns only active objects; if a name is
		// missing or inactive it returns null and the property access on the same line throws.
		// Sizes are screen fractions, e.g. on 1280x720 the home button is about 91x79 pixels.
		_homeBtn = GameObject.Find("homeBtn").guiTexture;
		_homeBtn.pixelInset = new Rect(0,0,Screen.width * 0.071f,Screen.height * 0.11f);
		
		moneyBox = GameObject.Find("money_box").guiTexture;
		moneyBox.pixelInset = new Rect(0,0,Screen.width * 0.17f,Screen.height * 0.11f);
		
		r_1 = GameObject.Find("R1").guiText;
		// Font size scales with width by integer division: a 1280-pixel-wide screen gives 32.
		r_1.fontSize = Screen.width / 40;
		r_2 = GameObject.Find("R2").guiText;
		r_2.fontSize = Screen.width / 40;
		r_3 = GameObject.Find("R3").guiText;
		r_3.fontSize = Screen.width / 40;
		r_4 = GameObject.Find("R4").guiText;
		r_4.fontSize = Screen.width / 40;
		r_5 = GameObject.Find("R5").guiText;
		r_5.fontSize = Screen.width / 40;
		r_6 = GameObject.Find("R6").guiText;
		r_6.fontSize = Screen.width / 40;

		cb1 = GameObject.Find("cab1").guiTexture;
		cb1.pixelInset = new Rect(0,0,Screen.width * 0.33f,Screen.height * 0.3f);
	
		cb2 = GameObject.Find("cab2").guiTexture;
		cb2.pixelInset = new Rect(0,0,Screen.width * 0.33f,Screen.height * 0.3f);

		cb3 = GameObject.Find("cab3").guiTexture;
		cb3.pixelInset = new Rect(0,0,Screen.width * 0.33f,Screen.height * 0.3f);

		cb4 = GameObject.Find("cab4").guiTexture;
		cb4.pixelInset = new Rect(0,0,Screen.width * 0.33f,Screen.height * 0.3f);

		cb5 = GameObject.Find("cab5").guiTexture;
		cb5.pixelInset = new Rect(0,0,Screen.width * 0.33f,Screen.height * 0.3f);

		cb6 = GameObject.Find("cab6").guiTexture;
		cb6.pixelInset = new Rect(0,0,Screen.width * 0.33f,Screen.height * 0.3f);

		bar = GameObject.Find("_bar").guiTexture;
		bar.pixelInset = new Rect(0,0,Screen.width,Screen.height * 0.12f);
		
		continue_Btn = GameObject.Find("continueBtn").guiTexture;
		continue_Btn.pixelInset = new Rect(0,0,Screen.width * 0.17f,Screen.height * 0.11f);

		taxi_new_1 = GameObject.Find("B1");
		taxi_new_2 = GameObject.Find("B2");
		taxi_new_3 = GameObject.Find("B3");
		taxi_new_4 = GameObject.Find("B4");
		taxi_new_5 = GameObject.Find("B5");
		taxi_new_6 = GameObject.Find("B6");

		leftArrow = GameObject.Find("left_arrow").guiTexture;
		leftArrow.pixelInset = new Rect(0,0,Screen.width * 0.09f,Screen.height * 0.13f);

		rightArrow = GameObject.Find("right_arrow").guiTexture;
		rightArrow.pixelInset = new Rect(0,0,Screen.width * 0.09f,Screen.height * 0.13f);
		
		swipe = true;
		
		/// Since this is last selected page. Reset day total earnings
		
		resetValues ();

		// Car 1 starts with equip hidden; Update's car1B branch then picks equip or equiped from
		// the stored selection on the first frame.
		equip_1 = GameObject.Find("equip1").guiTexture;
		equip_1.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		
		equiped_1 = GameObject.Find("equiped1").guiTexture;
		equiped_1.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equip_1.enabled = false;
		
		buy_2 = GameObject.Find("buy2").guiTexture;
		buy_2.pixelInset = new Rect(0,0,Screen.width * 0.15f,Screen.height * 0.085f);
		
		equip_2 = GameObject.Find("equip2").guiTexture;
		equip_2.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equip_2.enabled = false;

		equiped_2 = GameObject.Find("equiped2").guiTexture;
		equiped_2.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equiped_2.enabled = false;
		
		buy_3 = GameObject.Find("buy3").guiTexture;
		buy_3.pixelInset = new Rect(0,0,Screen.width * 0.15f,Screen.height * 0.085f);
		
		equip_3 = GameObject.Find("equip3").guiTexture;
		equip_3.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equip_3.enabled = false;
		
		equiped_3 = GameObject.Find("equiped3").guiTexture;
		equiped_3.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equiped_3.enabled = false;
		
		buy_4 = GameObject.Find("buy4").guiTexture;
		buy_4.pixelInset = new Rect(0,0,Screen.width * 0.15f,Screen.height * 0.085f);
		
		equip_4 = GameObject.Find("equip4").guiTexture;
		equip_4.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equip_4.enabled = false;
		
		equiped_4 = GameObject.Find("equiped4").guiTexture;
		equiped_4.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equiped_4.enabled = false;

		buy_5 = GameObject.Find("buy5").guiTexture;
		buy_5.pixelInset = new Rect(0,0,Screen.width * 0.15f,Screen.height * 0.085f);
		
		equip_5 = GameObject.Find("equip5").guiTexture;
		equip_5.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equip_5.enabled = false;

		equiped_5 = GameObject.Find("equiped5").guiTexture;
		equiped_5.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equiped_5.enabled = false;
		
		buy_6 = GameObject.Find("buy6").guiTexture;
		buy_6.pixelInset = new Rect(0,0,Screen.width * 0.15f,Screen.height * 0.085f);
		
		equip_6 = GameObject.Find("equip6").guiTexture;
		equip_6.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equip_6.enabled = false;
		
		equiped_6 = GameObject.Find("equiped6").guiTexture;
		equiped_6.pixelInset = new Rect(0,0,Screen.width * 0.2f,Screen.height * 0.085f);
		equiped_6.enabled = false;

		money_Txt = GameObject.Find("moneyTxt").guiText;
		// GetFloat returns 0 for a key never saved, so a new player sees $ 0.
		money_Txt.text = "$ " + PlayerPrefs.GetFloat("AllDaysEarning").ToString();
        Debug.Log(PlayerPrefs.GetFloat("AllDaysEarning") + "all day earn");
		// 1280 / 35 gives a font size of 36 on a 1280-pixel-wide screen.
		money_Txt.fontSize = Screen.width / 35;
		
		// Only an exact lowercase "true" hides the buy button; any other value, or a missing key,
		// leaves the car for sale with equip hidden.
		if(PlayerPrefs.GetString("carBuy2") == "true"){
			buy_2.enabled = false;
		}else{
			equip_2.enabled = false;
		}
		if(PlayerPrefs.GetString("carBuy3") == "true"){
			buy_3.enabled = false;
		}else{
			equip_3.enabled = false;
		}
		if(PlayerPrefs.GetString("carBuy4") == "true"){
			buy_4.enabled = false;
		}else{
			equip_4.enabled = false;
		}
		if(PlayerPrefs.GetString("carBuy5") == "true"){
			buy_5.enabled = false;
		}else{
			equip_5.enabled = false;
		}
		if(PlayerPrefs.GetString("carBuy6") == "true"){
			buy_6.enabled = false;
		}else{
			equip_6.enabled = false;
		}
		// buyB_1 stays active because currentIndex starts at 1; the others are looked up before
		// SetActive(false), since GameObject.Find cannot find them once inactive.
		buy_B_1 = GameObject.Find("buyB_1");

		buy_B_2 = GameObject.Find("buyB_2");
		buy_B_2.SetActive(false);

		buy_B_3 = GameObject.Find("buyB_3");
		buy_B_3.SetActive(false);

		buy_B_4 = GameObject.Find("buyB_4");
		buy_B_4.SetActive(false);

		buy_B_5 = GameObject.Find("buyB_5");
		buy_B_5.SetActive(false);

		buy_B_6 = GameObject.Find("buyB_6");
		buy_B_6.SetActive(false);
		
		
		
		// Re-shows the equip button for bought cars and flags them for Update; together with the
		// checks above, each car shows exactly one of buy or equip.
		CheckBuyBtn();
		
	}

    private void OnGUI()
    {
        // The skin's label font size is reassigned on every GUI pass, at 1/50 of the screen width
        // (25 at 1280).
        GUI.skin = guiskin;
        guiskin.label.fontSize = Screen.width / 50;
		GUI.Label(new Rect(Screen.width * 0.16f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.4f), "");
        GUI.Label(new Rect(Screen.width * 0.19f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.4f), "");
    }
    
	// Update is called once per frame
	void Update () {

		// Only cars whose carNB flag is set are refreshed each frame. Car 1 starts flagged; cars 2
		// to 6 get flagged when CheckBuyBtn finds them bought or when bought on this screen.
		if(car1B == true){
			// Both textures follow one string compare, so once another car is selected this pair
			// flips back to equip on the next frame.
			if(selectedBikeData.selectedbike == "Bus1"){
				equip_1.enabled = false;
				equiped_1.enabled = true;
			}else{
				equip_1.enabled = true;
				equiped_1.enabled = false;
			}
		}
		if(car2B == true){
			if(selectedBikeData.selectedbike == "Bus2"){
				equip_2.enabled = false;
				equiped_2.enabled = true;
			}else{
				equip_2.enabled = true;
				equiped_2.enabled = false;
			}
		}
		if(car3B == true){
			if(selectedBikeData.selectedbike == "Bus3"){
				equip_3.enabled = false;
				equiped_3.enabled = true;
			}else{
				equip_3.enabled = true;
				equiped_3.enabled = false;
			}
		}
		if(car4B == true){
			if(selectedBikeData.selectedbike == "Bus4"){
				equip_4.enabled = false;
				equiped_4.enabled = true;
			}else{
				equip_4.enabled = true;
				equiped_4.enabled = false;
			}
		}
		if(car5B == true){
			if(selectedBikeData.selectedbike == "Bus5"){
				equip_5.enabled = false;
				equiped_5.enabled = true;
			}else{
				equip_5.enabled = true;
				equiped_5.enabled = false;
			}
		}
		if(car6B == true){
			if(selectedBikeData.selectedbike == "Bus6"){
				equip_6.enabled = false;
				equiped_6.enabled = true;
			}else{
				equip_6.enabled = true;
				equiped_6.enabled = false;
			}
		}
		// A release is dropped here while WebViewTest.ismoreGamesShowing is true, so none of this
		// screen's buttons react to it.
		if(Input.GetKeyUp(KeyCode.Mouse0)){
            if (WebViewTest.ismoreGamesShowing){
                
            }
            else{
			    Mouseclicked(Input.mousePosition);
            }
		}
		// Order matters: CheckButtonEvent updates firstPressPos and clickT before Swipe reads them
		// in the same frame, so a release taken as a tap is never also taken as a swipe.
		CheckButtonEvent ();
		if(swipe){
			Swipe ();
			CheckIndex ();
		}
	}

	/// <summary>
	/// Zeroes each per-day counter held in globalVar so the next run starts its day totals from
	/// zero; the saved AllDaysEarning in PlayerPrefs is not touched.
	/// </summary>
	void resetValues(){
		
		globalVar.dollarValue = 0;
		globalVar.passengerCount = 0;
		globalVar.totalCash = 0;
		globalVar.bonusValue = 0;
		globalVar.cashCollected = 0;
		globalVar.totalBonus = 0;
		globalVar.timeBonusValue = 0;
		globalVar.timebonusCollected = 0;
		globalVar.totaltimeBonus = 0;
		globalVar.dayEarningTotal = 0;
		
	}

	/// <summary>
	/// Shows the cab panel, R text and button group of car currentIndex and hides the other five;
	/// with currentIndex 3, only cb3, r_3 and buyB_3 stay on. Hiding a group also makes
	/// Mouseclicked ignore its buttons through the activeInHierarchy checks.
	/// </summary>
	void checkForActive()
	{
		if(currentIndex == 1)
		{
			buy_B_1.SetActive(true);
			cb1.enabled = true;
			r_1.enabled = true;
		}else{
			
			buy_B_1.SetActive(false);
			cb1.enabled = false;
			r_1.enabled = false;
		}
		if(currentIndex == 2)
		{
			buy_B_2.SetActive(true);
			r_2.enabled = true;
			cb2.enabled = true;
		}else{
			
			buy_B_2.SetActive(false);
			cb2.enabled = false;
			r_2.enabled = false;
		}
		if(currentIndex == 3)
		{
			cb3.enabled = true;
			buy_B_3.SetActive(true);
			r_3.enabled = true;
		}else{
			cb3.enabled = false;
			buy_B_3.SetActive(false);
			r_3.enabled = false;
		}
		if(currentIndex == 4)
		{
			cb4.enabled = true;
			buy_B_4.SetActive(true);
			r_4.enabled = true;
		}else{
			
			buy_B_4.SetActive(false);
			cb4.enabled = false;
			r_4.enabled = false;
		}
		if(currentIndex == 5)
		{
			buy_B_5.SetActive(true);
			cb5.enabled = true;
			r_5.enabled = true;
		}else{
			
			buy_B_5.SetActive(false);
			cb5.enabled = false;
			r_5.enabled = false;
		}
		if(currentIndex == 6)
		{
			buy_B_6.SetActive(true);
			cb6.enabled = true;
			r_6.enabled = true;
		}else{
			buy_B_6.SetActive(false);
			cb6.enabled = false;
			r_6.enabled = false;
		}
	}

	/// <summary>
	/// Turns a horizontal drag into one page step, only when the press began between 23% and 78% of
	/// the screen width and above the bottom 25% of the height (mouse y counts up from the bottom
	/// of the screen).
	/// </summary>
	public void Swipe()
	{
		
		if(firstPressPos.x > Screen.width * 0.23f && firstPressPos.x < Screen.width * 0.78f && firstPressPos.y > Screen.height * 0.25f){
			
			if(Input.GetMouseButtonDown(0))
			{
				//save began touch 2d point
				firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			}
			// A release that CheckButtonEvent took as a tap (clickT) is not a swipe.
			if(Input.GetMouseButtonUp(0) && !clickT)
			{
				//save ended touch 2d point
				secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				
				//create vector from the two points
				currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
				
				//normalize the 2d vector
				currentSwipe.Normalize();
				
				// Right swipe steps back: the unit vector must lie within 30 degrees of
				// horizontal. A drag from (300,400) to (500,420) normalizes to about
				// (0.995,0.100), so index 1 wraps to 6.
				if(currentSwipe.x >0.8 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
				{
					if(currentIndex <= 1)
					{
						currentIndex = 6;
					}else{
						currentIndex--;
					}
					Debug.Log(currentIndex);
					loadIndex = false;
				}
				
				//swipe left
				if(currentSwipe.x < -0.8 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
				{
					// Left swipe steps forward, so 6 wraps to 1.
					if(currentIndex >= 6)
					{
						currentIndex = 1;
					}else{
						currentIndex++;
					}
					loadIndex = false;
					
				}
			}		
		}
	}
	
	/// <summary>
	/// Classes each release as tap or drag by horizontal travel alone: at most 4.5 pixels either
	/// way is a tap, e.g. press at x=100 and release at x=103, even with a large vertical move.
	/// </summary>
	void CheckButtonEvent()
	{
		if(Input.GetMouseButtonDown(0))
		{
			//save began touch 2d point
			firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
            clickT = false;
		}
		if(Input.GetMouseButtonUp(0))
		{
			//save ended touch 2d point
			secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			
			//create vector from the two points
			currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
			if(currentSwipe.x <= 4.5 && currentSwipe.x >= -4.5)
            {
                clickT = true;
				// clickT is set first so that ButtonAction's press-or-tap test passes on this
				// release frame.
				ButtonAction("Table");
            }else{
                clickT = false;
            }

		}
	}

	/// <summary>
	/// Writes "false" to the purchase keys of cars 2 to 6, which makes Start and CheckBuyBtn treat
	/// all five as for sale.
	/// </summary>
	void ResetBuyBtn()
	{
		PlayerPrefs.SetString("carBuy2","false");
		PlayerPrefs.SetString("carBuy3","false");
		PlayerPrefs.SetString("carBuy4","false");
		PlayerPrefs.SetString("carBuy5","false");
		PlayerPrefs.SetString("carBuy6","false");
	}

	/// <summary>
	/// Only turns buttons on, and the carNB flag, for bought cars; it never hides equip for unbought ones.
	/// </summary>
	void CheckBuyBtn(){
		
		if(PlayerPrefs.GetString("carBuy2") == "true"){
			buy_2.enabled = false;
			equip_2.enabled = true;
			car2B = true;
		}
		
		if(PlayerPrefs.GetString("carBuy3") == "true"){
			buy_3.enabled = false;
			equip_3.enabled = true;
			car3B = true;
		}
		
		if(PlayerPrefs.GetString("carBuy4") == "true"){
			buy_4.enabled = false;
			equip_4.enabled = true;
			car4B = true;
		}
		
		if(PlayerPrefs.GetString("carBuy5") == "true"){
			buy_5.enabled = false;
			equip_5.enabled = true;
			car5B = true;
		}
		
		if(PlayerPrefs.GetString("carBuy6") == "true"){
			buy_6.enabled = false;
			equip_6.enabled = true;
			car6B = true;
		}
	}
	
	/// <summary>
	/// Casts a ray from the main camera through the cursor, up to 5000 units, and goes on only for
	/// a collider tagged CarSel while the button went down this frame or a tap was just registered.
	/// </summary>
	void ButtonAction(string s){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit, 5000f))
		{
			if(hit.transform.tag == "CarSel")
			{
				if(Input.GetMouseButtonDown(0) || clickT)
				{
					if(hit.transform.name == "taxi_new1")
					{

					}else if(hit.transform.name == "taxi_new2")
					{
					
					}else if(hit.transform.name == "taxi_new3")
					{
					}else if(hit.transform.name == "taxi_new4")
					{
					}else if(hit.transform.name == "taxi_new5")
					{
					}else if(hit.transform.name == "taxi_new6"){
						
					}
					
					
				}
			}
		}
		
	}

	/// <summary>
	/// Picks the next target and, on every branch, loads the Loading scene, passing the target
	/// through Loading.levelName.
	/// </summary>
	void CheckLevelNumber()
	{
		// This compare is case-sensitive and expects "True", unlike the lowercase "true" used by
		// the purchase keys.
		if(PlayerPrefs.GetString("CarNOpen") == "True"){

			Loading.levelName = "savedDays";
			Application.LoadLevel ("Loading");
		}
		else if(PlayerPrefs.GetInt("CurbtnDay"+PlayerPrefs.GetString("CurbtnDayText")) <= 5)
		{
			// The day number comes from a key built from another stored string: if CurbtnDayText
			// holds 4, the key read is CurbtnDay4. A missing key reads as 0 and also takes this
			// path.
			currentLevel = "LEVEL"+PlayerPrefs.GetInt("CurbtnDay"+PlayerPrefs.GetString("CurbtnDayText"));
			LEVELNUMBER = PlayerPrefs.GetInt("CurbtnDay"+PlayerPrefs.GetString("CurbtnDayText"));
            Debug.Log(LEVELNUMBER + "LEVELNUMBER before day 5");
            // Loading.levelName is LEVEL1 on both day branches; which level to play is carried by
            // currentLevel and LEVELNUMBER.
            Loading.levelName = "LEVEL1";
			Application.LoadLevel ("Loading");
		}
		else{
			// The integer Random.Range excludes its upper bound, so this yields 3 or 4, which is
			// also handed to newsmoothfollow.levelNum.
			LEVELNUMBER = Random.Range(3,5);
            Loading.levelName = "LEVEL1";
			newsmoothfollow.levelNum = LEVELNUMBER;

			Debug.Log(LEVELNUMBER + "level number in random");
            
			Application.LoadLevel ("Loading");
			
			Debug.Log(Loading.levelName + " lname");
		}
	}

	/// <summary>
	/// Lays out the page for currentIndex once per change: plays the selection clip at the main
	/// camera, spawns effectCar_sel from Resources if no copy exists (Instantiate adds the (Clone)
	/// suffix this Find looks for), moves the taxis, then sets loadIndex so later frames skip it.
	/// </summary>
	void CheckIndex()
	{
		if(!loadIndex)
		{
			AudioSource.PlayClipAtPoint(selectionAC,GameObject.FindWithTag("MainCamera").transform.position);
            
			if(GameObject.Find("effectCar_sel(Clone)")==null)
				Instantiate(Resources.Load("effectCar_sel"));
			
			// The current taxi goes to its showcase spot and its two ring neighbours to their side
			// spots; for index 1 those are 6 and 2, for 6 they are 5 and 1. After a one-step
			// change the outgoing car is one of those neighbours, so it is moved back; taxis
			// farther away are not touched.
			switch(currentIndex)
			{
			case 1:
				taxi_new_1.transform.position = new Vector3(taxi1Pos.x,taxi1Pos.y,taxi1Pos.z);
				taxi_new_6.transform.position = new Vector3(taxi6PrePos.x,taxi6PrePos.y,taxi6PrePos.z);
				taxi_new_2.transform.position = new Vector3(taxi2PrePos.x,taxi2PrePos.y,taxi2PrePos.z);
				checkForActive();
				break;
			case 2:
				taxi_new_2.transform.position = new Vector3(taxi2Pos.x,taxi2Pos.y,taxi2Pos.z);
				taxi_new_1.transform.position = new Vector3(taxi1PrePos.x,taxi1PrePos.y,taxi1PrePos.z);
				taxi_new_3.transform.position = new Vector3(taxi3PrePos.x,taxi3PrePos.y,taxi3PrePos.z);
				checkForActive();
				break;
			case 3:
				taxi_new_3.transform.position = new Vector3(taxi3Pos.x,taxi3Pos.y,taxi3Pos.z);
				taxi_new_2.transform.position = new Vector3(taxi2PrePos.x,taxi2PrePos.y,taxi2PrePos.z);
				taxi_new_4.transform.position = new Vector3(taxi4PrePos.x,taxi4PrePos.y,taxi4PrePos.z);
				checkForActive();
				break;
			case 4:
				taxi_new_4.transform.position = new Vector3(taxi4Pos.x,taxi4Pos.y,taxi4Pos.z);
				taxi_new_3.transform.position = new Vector3(taxi3PrePos.x,taxi3PrePos.y,taxi3PrePos.z);
				taxi_new_5.transform.position = new Vector3(taxi5PrePos.x,taxi5PrePos.y,taxi5PrePos.z);
				checkForActive();
				break;
			case 5:
				taxi_new_5.transform.position = new Vector3(taxi5Pos.x,taxi5Pos.y,taxi5Pos.z);
				taxi_new_4.transform.position = new Vector3(taxi4PrePos.x,taxi4PrePos.y,taxi4PrePos.z);
				taxi_new_6.transform.position = new Vector3(taxi6PrePos.x,taxi6PrePos.y,taxi6PrePos.z);
				checkForActive();
				break;
			case 6:
				taxi_new_6.transform.position = new Vector3(taxi6Pos.x,taxi6Pos.y,taxi6Pos.z);
				taxi_new_5.transform.position = new Vector3(taxi5PrePos.x,taxi5PrePos.y,taxi5PrePos.z);
				taxi_new_1.transform.position = new Vector3(taxi1PrePos.x,taxi1PrePos.y,taxi1PrePos.z);
				checkForActive();
				break;
			}
            loadIndex = true;
		}
	}
	
	/// <summary>
	/// Handles a release at screen position pos; every check is a separate if, so one release can
	/// fire several actions, and the home button's scene load does not stop the checks after it.
	/// </summary>
	void Mouseclicked(Vector3 pos){
		
	
		if(_homeBtn.GetScreenRect().Contains(pos))
		{
			Application.LoadLevel("JMenu");
		}

		// Arrows step the index like swipes, left back and right forward, wrapping at 1 and 6;
		// clearing loadIndex makes CheckIndex lay out the new page later in this same Update.
		if(leftArrow.GetScreenRect().Contains(pos))
		{
			if(currentIndex <= 1)
			{
				currentIndex = 6;
			}else{
				currentIndex--;
			}
			loadIndex = false;
		}
		if(rightArrow.GetScreenRect().Contains(pos))
		{
			if(currentIndex >= 6)
			{
				currentIndex = 1;
			}else{
				currentIndex++;
			}
			loadIndex = false;
		}
		
			// Car 1 is gated by car1B rather than equip_1.enabled; selecting Bus1 here lets Update
			// flip the previously selected car back to equip on the next frame.
			if(equip_1.GetScreenRect().Contains(pos) && buy_B_1.gameObject.activeInHierarchy && car1B == true){
				equip_1.enabled = false;
				equiped_1.enabled = true;
				selectedBikeData.selectedbike = "Bus1";
			}
			// Buy buttons react only while their car page is shown and the buy texture is still
			// visible.
			if(buy_2.GetScreenRect().Contains(pos) && buy_B_2.gameObject.activeInHierarchy && buy_2.enabled ){
                Debug.Log(PlayerPrefs.GetString("carBuy2") + " can buy");
                Debug.Log(PlayerPrefs.GetFloat("AllDaysEarning") + " allday earning");
                
                PlayerPrefs.SetString("carBuy2","false");
			
			// Prices are 1500 for car 2, then 5000, 20000, 25000 and 40000 for cars 3 to 6. With
			// 1800 saved, buying car 2 leaves 300, selects Bus2 and stores "true"; with 1000, the
			// balance stays as it is and only a log line is written.
			if(PlayerPrefs.GetString("carBuy2") != "true" && PlayerPrefs.GetFloat("AllDaysEarning") >= 1500 ){
				PlayerPrefs.SetFloat("AllDaysEarning",PlayerPrefs.GetFloat("AllDaysEarning") - 1500);
				selectedBikeData.selectedbike = "Bus2";
				money_Txt.text = "$ "+PlayerPrefs.GetFloat("AllDaysEarning").ToString();
				// Setting car2B hands this car's pair to Update from the next frame; equip_2 is
				// not enabled here because Update keeps equiped showing while Bus2 stays selected.
				car2B = true;
				PlayerPrefs.SetString("carBuy2","true");
				buy_2.enabled = false;
				equiped_2.enabled = true;
			}
            else{
                Debug.Log("not enough money");
            }
			}
			if(buy_3.GetScreenRect().Contains(pos) && buy_B_3.gameObject.activeInHierarchy && buy_3.enabled){
			PlayerPrefs.SetString("carBuy3","false");
			
			if(PlayerPrefs.GetString("carBuy3") != "true" && PlayerPrefs.GetFloat("AllDaysEarning") >= 5000){
				PlayerPrefs.SetFloat("AllDaysEarning",PlayerPrefs.GetFloat("AllDaysEarning") - 5000);
				selectedBikeData.selectedbike = "Bus3";
				money_Txt.text = "$ "+PlayerPrefs.GetFloat("AllDaysEarning").ToString();
				car3B = true;
				PlayerPrefs.SetString("carBuy3","true");
				buy_3.enabled = false;
				equiped_3.enabled = true;
			}
            else{
                Debug.Log("not enough money");
            }
			}
			if(buy_4.GetScreenRect().Contains(pos) && buy_B_4.gameObject.activeInHierarchy && buy_4.enabled){
			PlayerPrefs.SetString("carBuy4","false");
			
			if(PlayerPrefs.GetString("carBuy4") != "true" && PlayerPrefs.GetFloat("AllDaysEarning") >= 20000 ){
				PlayerPrefs.SetFloat("AllDaysEarning",PlayerPrefs.GetFloat("AllDaysEarning") - 20000);
				selectedBikeData.selectedbike = "Bus4";
				money_Txt.text = "$ "+PlayerPrefs.GetFloat("AllDaysEarning").ToString();
				car4B = true;
				PlayerPrefs.SetString("carBuy4","true");
				buy_4.enabled = false;
				equiped_4.enabled = true;
			}
            else{
                Debug.Log("not enough money");
            }
			}
			if(buy_5.GetScreenRect().Contains(pos) && buy_B_5.gameObject.activeInHierarchy && buy_5.enabled){
			PlayerPrefs.SetString("carBuy5","false");
			
			if(PlayerPrefs.GetString("carBuy5") != "true" && PlayerPrefs.GetFloat("AllDaysEarning") >= 25000 ){
				PlayerPrefs.SetFloat("AllDaysEarning",PlayerPrefs.GetFloat("AllDaysEarning") - 25000);
				selectedBikeData.selectedbike = "Bus5";
				money_Txt.text = "$ "+PlayerPrefs.GetFloat("AllDaysEarning").ToString();
				car5B = true;
				PlayerPrefs.SetString("carBuy5","true");
				buy_5.enabled = false;
				equiped_5.enabled = true;
			}
            else{
                Debug.Log("not enough money");
            }
			}
			if(buy_6.GetScreenRect().Contains(pos) && buy_B_6.gameObject.activeInHierarchy && buy_6.enabled){
			PlayerPrefs.SetString("carBuy6","false");
			
			if(PlayerPrefs.GetString("carBuy6") != "true" && PlayerPrefs.GetFloat("AllDaysEarning") >= 40000 ){
				PlayerPrefs.SetFloat("AllDaysEarning",PlayerPrefs.GetFloat("AllDaysEarning") - 40000);
				selectedBikeData.selectedbike = "Bus6";
				money_Txt.text = "$ "+PlayerPrefs.GetFloat("AllDaysEarning").ToString();
				car6B = true;
				PlayerPrefs.SetString("carBuy6","true");
				buy_6.enabled = false;
				equiped_6.enabled = true;
			}
            else{
                Debug.Log("not enough money");
            }
			}
			// Equip buttons select their car; the equip_2.enabled test keeps the hidden button of
			// a car not yet owned from reacting.
			if(equip_2.GetScreenRect().Contains(pos) && buy_B_2.gameObject.activeInHierarchy && equip_2.enabled){
				equip_2.enabled = false;
				equiped_2.enabled = true;
				selectedBikeData.selectedbike = "Bus2";
			}
			if(equip_3.GetScreenRect().Contains(pos) && buy_B_3.gameObject.activeInHierarchy && equip_3.enabled){
				equip_3.enabled = false;
				equiped_3.enabled = true;
				selectedBikeData.selectedbike = "Bus3";
			}
			if(equip_4.GetScreenRect().Contains(pos) && buy_B_4.gameObject.activeInHierarchy && equip_4.enabled){
				equip_4.enabled = false;
				equiped_4.enabled = true;
				selectedBikeData.selectedbike = "Bus4";
			}
			if(equip_5.GetScreenRect().Contains(pos) && buy_B_5.gameObject.activeInHierarchy && equip_5.enabled){
				equip_5.enabled = false;
				equiped_5.enabled = true;
				selectedBikeData.selectedbike = "Bus5";
			}
			if(equip_6.GetScreenRect().Contains(pos) && buy_B_6.gameObject.activeInHierarchy && equip_6.enabled){
				equip_6.enabled = false;
				equiped_6.enabled = true;
				selectedBikeData.selectedbike = "Bus6";
			}
		
		// Continue hands off to CheckLevelNumber, which loads a new scene on every path.
		if(continue_Btn.GetScreenRect().Contains(pos)){
			
			CheckLevelNumber();
		}
		
		
	}

	/// <summary>
	/// Maps the stored carType integer 1 to 6 to the matching Bus name; any other value, including
	/// 0 for a missing key, leaves selectedBikeData.selectedbike unchanged.
	/// </summary>
	void LoadCurrentCar()
	{
		switch (PlayerPrefs.GetInt("carType")) {
            
		case 1:
			selectedBikeData.selectedbike = "Bus1";
			break;
		case 2:
			selectedBikeData.selectedbike = "Bus2";
			break;
		case 3:
			selectedBikeData.selectedbike = "Bus3";
			break;
		case 4:
			selectedBikeData.selectedbike = "Bus4";
			break;
		case 5:
			selectedBikeData.selectedbike = "Bus5";
			break;
		case 6:
			selectedBikeData.selectedbike = "Bus6";
			break;
        }
    }
}
