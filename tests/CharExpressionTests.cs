/*
 * Checks the passenger's walking, its stop at the taxi and its animation clips in the
 * charExpression scene.
 */
using UnityEngine;
using Xunit;

public class CharExpressionTests
{
	private GameObject passenger;

	/// <summary>
	/// The movement flags are static and the Host constructor already runs a frame, so they are set
	/// before it.
	/// </summary>
	private Host Open(bool canMove, bool canMoveOn)
	{
		charExpression.canMove = canMove;
		charExpression.canMoveOn = canMoveOn;
		Host host = new Host("charExpression");
		passenger = GameObject.Find("passenger");
		return host;
	}

	private float To(string name)
	{
		return (GameObject.Find(name).transform.position - passenger.transform.position).magnitude;
	}

	/// <summary>
	/// Each frame the passenger moves 0.05 towards dest1 when canMove is set, towards finalDest1
	/// when only canMoveOn is, and stays put otherwise; when it moves it faces its destination.
	/// </summary>
	[Theory]
	[InlineData(true, false, "dest1", 0.05f)]
	[InlineData(false, true, "finalDest1", 0.05f)]
	[InlineData(false, false, "dest1", 0f)]
	public void WalkingTowardsItsDestination(bool canMove, bool canMoveOn, string destination, float step)
	{
		Host host = Open(canMove, canMoveOn);
		float before = To(destination);
		host.Frame();
		Assert.Equal(before - step, To(destination), 4);
		Vector3 facing = passenger.transform.forward;
		Vector3 way = GameObject.Find(destination).transform.position - passenger.transform.position;
		if (step > 0f)
		{
			Assert.Equal(0f, (facing - way * (1f / way.magnitude)).magnitude, 4);
		}
	}

	[Fact]
	public void TheTaxiStopsItAndOpensItsDoor()
	{
		Host host = Open(true, false);
		// dest1 gets a Collider only so the trigger command accepts it; entering it must not stop
		// the passenger.
		GameObject.Find("dest1").AddComponent<Collider>();
		string screen = host.Run("trigger dest1");
		Assert.True(charExpression.canMove);
		Assert.DoesNotContain("plays", screen);
		screen = host.Run("trigger taxi_new");
		Assert.False(charExpression.canMove);
		Assert.Equal("doorOpen", charExpression.anim);
		Assert.Contains("passenger plays walk2", screen);
		Assert.Contains("car_anim plays openDoor", screen);
		Vector3 stopped = passenger.transform.position;
		// Five more frames leave the stopped passenger where it is.
		host.Run("frames 5");
		Assert.Equal(stopped, passenger.transform.position);
	}

	[Theory]
	[InlineData("static", "static_1")]
	[InlineData("walk", "walk1")]
	public void ChangeAnimPlaysTheClipOfTheState(string anim, string clip)
	{
		Open(false, false);
		charExpression.anim = anim;
		passenger.GetComponent<charExpression>().changeAnim();
		Assert.Equal(clip, passenger.GetComponent<Animation>().playing);
	}
}
