// Stand-in for the AdMob plug-in: no ad is shown here, so there is no banner to hide.
public class AdMobAndroid
{
	public static void hideBanner(bool shouldHide)
	{
	}
}
