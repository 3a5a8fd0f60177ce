// The engine's part for one scene: makes the objects that the scene's script finds, with the
// components and inspector fields it reads, runs frames (Start once, then Update and OnGUI of each
// enabled MonoBehaviour of each active object), feeds the mouse and trigger collisions, and prints
// the screen as text. Commands:
//   click NAME | click X Y     press, then release, over a GUI element's centre or at a pixel
//   swipe X1 Y1 X2 Y2          press at the first point, release at the second
//   frames N                   N frames with no input
//   set CLASS.FIELD VALUE      a public static field of the game's classes
//   trigger NAME               NAME's collider enters the passenger's trigger
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Host
{
	public static readonly string[] scenes = { "car_selection", "StorePage", "charExpression" };

	public bool ended;
	private string scene;
	private HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	private List<GameObject> watched = new List<GameObject>();
	private GameObject passenger;

	public Host(string scene)
	{
		this.scene = scene;
		GameObject.scene.Clear();
		Application.loadedLevelName = scene;
		Input.mouseHeld = Input.mousePressed = Input.mouseReleased = false;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		if (scene == "car_selection")
		{
			BuildCarSelection();
		}
		else if (scene == "StorePage")
		{
			BuildStorePage();
		}
		else
		{
			BuildCharExpression();
		}
		Frame();
	}

	private void BuildCarSelection()
	{
		Texture("homeBtn", 0.02f, 0.87f);
		Texture("money_box", 0.8f, 0.87f);
		Text("moneyTxt", 0.83f, 0.92f);
		for (int i = 1; i <= 6; i++)
		{
			Texture("cab" + i, 0.335f, 0.5f);
			Text("R" + i, 0.45f, 0.45f);
			watched.Add(new GameObject("B" + i));
			Transform group = new GameObject("buyB_" + i).transform;
			foreach (string button in i == 1 ? new[] { "equip", "equiped" } : new[] { "buy", "equip", "equiped" })
			{
				Texture(button + i, 0.4f, 0.15f).transform.parent = group;
			}
		}
		Texture("_bar", 0f, 0f);
		Texture("continueBtn", 0.81f, 0.005f);
		Texture("left_arrow", 0.02f, 0.45f);
		Texture("right_arrow", 0.89f, 0.45f);
		car_selection selection = new GameObject("car_selection").AddComponent<car_selection>();
		selection.guiskin = new GUISkin();
		selection.selectionAC = new AudioClip();
	}

	private void BuildStorePage()
	{
		foreach (string name in new[] { "buy1", "buy2", "no ads", "unlock car", "f_b", "more", "sound", "title", "lBorad", "gplus", "webaddress" })
		{
			Texture(name, 0f, 0f);
		}
		Texture("box", 0.09f, 0.12f);
		Texture("vehicle", 0.25f, 0.2f);
		Texture("back", 0.02f, 0.88f);
		new GameObject("StorePage").AddComponent<StorePage>();
	}

	private void BuildCharExpression()
	{
		passenger = new GameObject("passenger");
		passenger.AddComponent<Animation>();
		passenger.AddComponent<Collider>();
		passenger.AddComponent<charExpression>();
		watched.Add(passenger);
		new GameObject("dest1").transform.position = new Vector3(6f, 0f, 8f);
		new GameObject("finalDest1").transform.position = new Vector3(10f, 0f, 20f);
		GameObject car = new GameObject("car_anim");
		car.transform.position = new Vector3(6f, 0f, 9f);
		car.AddComponent<Animation>();
		car.AddComponent<car_anim>();
		GameObject taxi = new GameObject("taxi_new");
		taxi.transform.position = new Vector3(6f, 0f, 9f);
		taxi.AddComponent<Collider>();
	}

	private static GameObject Texture(string name, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0f);
		g.AddComponent<GUITexture>();
		return g;
	}

	private static void Text(string name, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0f);
		g.AddComponent<GUIText>();
	}

	/// <summary>
	/// One frame. The mouse stays held until released; a press or release lasts one frame. A level
	/// that the scene loads ends the run, since those scenes are not part of this project.
	/// </summary>
	public void Frame()
	{
		List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
		foreach (MonoBehaviour b in live.Where(b => started.Add(b)).ToList())
		{
			Call(b, "Start");
		}
		foreach (string method in new[] { "Update", "OnGUI" })
		{
			foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
			{
				Call(b, method);
			}
		}
		Input.mousePressed = Input.mouseReleased = false;
		ended = Application.loadedLevelName != scene;
	}

	private static void Call(MonoBehaviour b, string name)
	{
		MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
		{
			method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mousePressed = Input.mouseHeld = true;
		Frame();
	}

	public void Release(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseHeld = false;
		Input.mouseReleased = true;
		Frame();
	}

	/// <summary>
	/// Carries out one command line and answers with the screen, or with what was wrong.
	/// </summary>
	public string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		float[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		bool numeric = numbers.Length > 0 && !numbers.Any(float.IsNaN);
		switch (words[0])
		{
			case "click":
				if (numeric && numbers.Length == 2)
				{
					Press(numbers[0], numbers[1]);
					Release(numbers[0], numbers[1]);
					break;
				}
				GameObject target = GameObject.Find(rest);
				if (target == null || target.guiTexture == null || !target.guiTexture.enabled)
				{
					return "no GUI element " + rest + " on screen";
				}
				Rect r = target.guiTexture.GetScreenRect();
				Press(r.x + r.width / 2f, r.y + r.height / 2f);
				Release(r.x + r.width / 2f, r.y + r.height / 2f);
				break;
			case "swipe":
				if (!numeric || numbers.Length != 4)
				{
					return "swipe takes X1 Y1 X2 Y2";
				}
				Press(numbers[0], numbers[1]);
				Release(numbers[2], numbers[3]);
				break;
			case "frames":
				if (!numeric || numbers.Length != 1)
				{
					return "frames takes a number";
				}
				for (int i = 0; i < numbers[0] && !ended; i++)
				{
					Frame();
				}
				break;
			case "set":
				string error = Set(rest);
				if (error != null)
				{
					return error;
				}
				break;
			case "trigger":
				GameObject other = GameObject.Find(rest);
				if (passenger == null || other == null || other.GetComponent<Collider>() == null)
				{
					return "no collider " + rest + " to enter a trigger";
				}
				passenger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				break;
			default:
				return "unknown command: " + line;
		}
		return Screen();
	}

	private static string Set(string assignment)
	{
		string[] parts = assignment.Split(' ', 2);
		string[] names = parts[0].Split('.');
		Type type = names.Length == 2 ? typeof(car_selection).Assembly.GetType(names[0]) : null;
		FieldInfo field = type == null ? null : type.GetField(names[1], BindingFlags.Public | BindingFlags.Static);
		if (field == null || parts.Length < 2)
		{
			return "set takes CLASS.FIELD VALUE, a public static field of the game";
		}
		try
		{
			field.SetValue(null, Convert.ChangeType(parts[1].Trim(), field.FieldType, CultureInfo.InvariantCulture));
		}
		catch (FormatException)
		{
			return parts[1] + " is no " + field.FieldType.Name;
		}
		return null;
	}

	/// <summary>
	/// The screen as text: the enabled GUITextures of active objects, each enabled GUIText with its
	/// text, the watched objects' positions and the clip of each Animation that plays one.
	/// </summary>
	public string Screen()
	{
		StringBuilder screen = new StringBuilder();
		List<GameObject> active = GameObject.scene.Where(g => g.activeInHierarchy).ToList();
		List<string> shown = active.Where(g => g.guiTexture != null && g.guiTexture.enabled).Select(g => g.name).ToList();
		if (shown.Count > 0)
		{
			screen.Append("shown: ").AppendLine(string.Join(" | ", shown));
		}
		foreach (GameObject g in active)
		{
			if (g.guiText != null && g.guiText.enabled)
			{
				screen.AppendLine(g.name + ": " + g.guiText.text);
			}
			if (watched.Contains(g))
			{
				screen.AppendLine(g.name + " at " + g.transform.position);
			}
			if (g.GetComponent<Animation>() != null && g.GetComponent<Animation>().playing != null)
			{
				screen.AppendLine(g.name + " plays " + g.GetComponent<Animation>().playing);
			}
		}
		if (ended)
		{
			screen.AppendLine("level loaded: " + Application.loadedLevelName + ", Loading.levelName: " + Loading.levelName);
		}
		return screen.ToString().TrimEnd();
	}
}
