using UnityEngine;

public class WebViewTest : MonoBehaviour
{
	// True while the more-games view covers the screen.
	public static bool ismoreGamesShowing;
}
