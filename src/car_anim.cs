using UnityEngine;

public class car_anim : MonoBehaviour
{
	// Sent by the passenger when the taxi reaches it.
	private void openDoor()
	{
		base.animation.Play("openDoor");
	}
}
