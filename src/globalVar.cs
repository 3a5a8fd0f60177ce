public class globalVar
{
	// The day's counters, zeroed by the car selection screen.
	public static float dollarValue;
	public static int passengerCount;
	public static float totalCash;
	public static float bonusValue;
	public static float cashCollected;
	public static float totalBonus;
	public static float timeBonusValue;
	public static float timebonusCollected;
	public static float totaltimeBonus;
	public static float dayEarningTotal;
}
