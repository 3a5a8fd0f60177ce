public class gameEnum
{
	// Saved-data key of the no-ads purchase.
	public static string NoAds = "NoAds";
}
