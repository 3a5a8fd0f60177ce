public class selectedBikeData
{
	// The equipped car, "Bus1" until another is equipped.
	public static string selectedbike = "Bus1";
}
