// Replacement for the iTween tweening library: each tween sets at once the position, scale or
// GUITexture alpha that it ends in, for the keys that its hash gives. No animation runs here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.transform.position = Apply(target.transform.position, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		target.transform.localScale = Apply(target.transform.localScale, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		GUITexture texture = target.guiTexture;
		if (texture != null && args.ContainsKey("alpha"))
		{
			Color color = texture.color;
			color.a = Convert.ToSingle(args["alpha"]);
			texture.color = color;
		}
	}

	private static Vector3 Apply(Vector3 v, Hashtable args)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}
}
