using UnityEngine;

public class newsmoothfollow : MonoBehaviour
{
	// The level number that the follow camera reads.
	public static int levelNum;
}
