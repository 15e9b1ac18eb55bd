// The start: plays the Unity player's part for the game's scripts. It builds the scenes in code,
// loads "CompanyLogo", and runs frames of 1/30 s on the player's typed commands until the input
// ends or the game quits. README lists the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	private const float FrameTime = 1f / 30f;

	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Host.LoadScene("CompanyLogo");
		Console.WriteLine("Scene CompanyLogo. Type a command (wait, key, click, hover, select, set, enter, leave, show).");

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				Console.WriteLine(Run(words[0], words.Length > 1 ? words[1] : string.Empty));
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		Console.WriteLine(Host.QuitRequested ? "The game quit." : "Input ended.");
	}

	private static string Run(string command, string argument)
	{
		// What acts on the scene or shows it comes after the due Start calls, as input in Unity.
		if (command != "wait" && command != "key")
			Host.StartDue();
		switch (command)
		{
			case "wait":
				string scene = Host.SceneName;
				for (float t = float.Parse(argument); t > FrameTime / 2; t -= FrameTime)
					Host.Frame(FrameTime);
				return string.Format("Time {0:F1} s, scene {1}{2}", Time.time, Host.SceneName, scene == Host.SceneName ? string.Empty : " (loaded)");
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), argument, true);
				Host.PressKey(key);
				Host.Frame(FrameTime);
				return key + " pressed, scene " + Host.SceneName;
			case "click":
				Button button = Find(argument).GetComponent<Button>();
				if (button == null)
					return argument + " is not a button";
				if (!button.interactable)
					return argument + " is not interactable";
				button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
				return "Clicked " + argument;
			case "hover":
				Host.PointerEnter(Find(argument));
				return "Pointer entered " + argument;
			case "select":
				Host.Select(Find(argument));
				return "Selected " + argument;
			case "set":
				string[] parts = argument.Split(new[] { ' ' }, 2);
				return Set(Find(parts[0]), parts.Length > 1 ? parts[1] : string.Empty);
			case "enter":
			case "leave":
				return Walk(Find(argument), command == "enter");
			case "show":
				return argument.Length == 0 ? string.Join(", ", Host.SceneObjects().Select(g => g.name)) : Show(argument);
			default:
				return "Unknown command: " + command;
		}
	}

	private static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("No active object named " + name);
		return found;
	}

	private static string Set(GameObject control, string value)
	{
		Slider slider = control.GetComponent<Slider>();
		Toggle toggle = control.GetComponent<Toggle>();
		Dropdown dropdown = control.GetComponent<Dropdown>();
		if (slider != null)
			slider.value = float.Parse(value);
		else if (toggle != null)
			toggle.isOn = bool.Parse(value);
		else if (dropdown != null)
		{
			int index = dropdown.options.FindIndex(o => o.text.Equals(value, StringComparison.OrdinalIgnoreCase));
			dropdown.value = index >= 0 ? index : int.Parse(value);
		}
		else
			return control.name + " is not a slider, toggle or dropdown";
		return control.name + " set to " + value;
	}

	/// <summary>
	/// The player walks to the object and into its trigger, or out of it and 50 m away.
	/// </summary>
	private static string Walk(GameObject target, bool enter)
	{
		Collider player = GameObject.FindGameObjectsWithTag("Player").Single().GetComponent<Collider>();
		player.transform.position = target.transform.position + (enter ? Vector3.zero : new Vector3(0f, 0f, 50f));
		Host.Trigger(player, target, enter);
		return "Player " + (enter ? "entered " : "left ") + target.name;
	}

	/// <summary>
	/// The state of an object's components, or of an engine class, one line a member.
	/// </summary>
	private static string Show(string name)
	{
		Type engine = typeof(Time).Assembly.GetType("UnityEngine." + name);
		if (engine != null && GameObject.Find(name) == null)
			return string.Join(Environment.NewLine, engine.GetProperties(BindingFlags.Public | BindingFlags.Static)
				.Select(p => engine.Name + "." + p.Name + " = " + Format(p.GetValue(null))));

		GameObject target = Find(name);
		return string.Join(Environment.NewLine, target.GetComponents<Component>().SelectMany(c => Members(c).Select(m => c.GetType().Name + "." + m)));
	}

	private static string[] Members(Component c)
	{
		if (c is Transform)
			return new[] { "position = " + c.transform.position, "eulerAngles = " + c.transform.eulerAngles };
		var members = new System.Collections.Generic.List<string>();
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
		{
			const BindingFlags declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			foreach (PropertyInfo p in t.GetProperties(declared | BindingFlags.Static).Where(p => p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0 && !IsEvent(p.PropertyType) && p.Name != "rectTransform"))
				members.Add(p.Name + " = " + Format(p.GetValue(p.GetMethod.IsStatic ? null : c)));
			foreach (FieldInfo f in t.GetFields(declared).Where(f => !f.Name.Contains("<") && !IsEvent(f.FieldType) && t.Assembly != typeof(Time).Assembly))
				if (!members.Any(m => m.StartsWith(f.Name + " ", StringComparison.OrdinalIgnoreCase)))
					members.Add(f.Name + " = " + Format(f.GetValue(c)));
		}
		return members.ToArray();
	}

	private static bool IsEvent(Type type)
	{
		return type.Namespace == "UnityEngine.Events" || typeof(Delegate).IsAssignableFrom(type);
	}

	private static string Format(object value)
	{
		if (value is UnityEngine.Object && !(value is Material) && (UnityEngine.Object)value != null)
			return ((UnityEngine.Object)value).name;
		if (value is IEnumerable && !(value is string))
			return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		if (value is Dropdown.OptionData)
			return ((Dropdown.OptionData)value).text;
		// The game's own records, such as a saved item, show their properties.
		if (value != null && value.GetType().Assembly == typeof(AutoSave).Assembly && value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(object))
			return "{" + string.Join(", ", value.GetType().GetProperties().Select(p => p.Name + "=" + Format(p.GetValue(value)))) + "}";
		return value == null ? "null" : value.ToString();
	}
}
