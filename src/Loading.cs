using UnityEngine;

public class Loading : MonoBehaviour
{
	// The level that the Loading scene goes on to.
	public static string levelName;
}
