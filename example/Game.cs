using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: loads scene 0 and plays the player's actions, one a line, printing after each what
/// the screen shows.
/// </summary>
public static class Game
{
	public static void Boot()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The project's RCC settings asset is set up for the mobile controls.
		RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
		Scenes.Register();
		Host.Start((int)GameContants.SceneNames.MainMenu);
		Host.Step();
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Host.step) && !Host.quit; i++)
			Host.Step();
	}

	/// <summary>An object of the current scene by name, shown or not; the shown one first.</summary>
	public static GameObject Find(string name)
	{
		return Host.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
	}

	/// <summary>Plays one action and returns what the screen shows after it.</summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : null;
		string said = "";
		switch (words[0]) {
		case "key":
			if (!Enum.TryParse(arg, out KeyCode key))
				return "no key named " + arg;
			Host.Step(key);
			break;
		case "wait":
			Wait(float.Parse(arg));
			break;
		case "enter":
		case "exit":
			string[] names = arg.Split(' ');
			var trigger = Find(names[0])?.GetComponent<Collider>();
			var other = Find(names[1])?.GetComponent<Collider>();
			if (trigger == null || other == null)
				return "no collider named " + (trigger == null ? names[0] : names[1]);
			if (words[0] == "enter")
				Host.Enter(trigger, other);
			else
				Host.Exit(trigger, other);
			Host.Step();
			break;
		case "show":
			var shown = Find(arg);
			if (shown == null)
				return "nothing named " + arg;
			said = Inspect(shown) + "\n";
			break;
		default:
			string problem = Click(words[0], arg);
			if (problem != null)
				return problem;
			Host.Step();
			break;
		}
		return said + ScreenLine();
	}

	// A button: SetActive on a named object, or a public method of the active component of a type.
	static string Click(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		if (dot < 0)
			return "unknown action " + target;
		string name = target.Substring(0, dot), method = target.Substring(dot + 1);
		var named = Find(name);
		if (method == "SetActive" && named != null) {
			named.SetActive(bool.Parse(arg));
			return null;
		}
		var component = Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == name);
		if (component == null)
			return "no active " + name;
		var m = component.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
		if (m == null)
			return name + " has no " + method;
		object[] args = null;
		if (arg != null) {
			Type type = m.GetParameters()[0].ParameterType;
			args = new[] { type == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
		}
		try {
			m.Invoke(component, args);
		} catch (TargetInvocationException e) {
			// As the engine does, a script's exception is logged and the game goes on.
			Debug.Log(e.InnerException);
		}
		return null;
	}

	static bool Shown(GameObject o)
	{
		return o.activeInHierarchy && o.transform is RectTransform && o.GetComponents<Behaviour>().All(b => b.enabled || !(b is Image || b is Text));
	}

	public static string ScreenLine()
	{
		var ui = Host.Objects.Where(Shown).ToList();
		string texts = string.Join(" ", ui.Select(o => o.GetComponent<Text>()).Where(t => !string.IsNullOrEmpty(t?.text))
			.Select(t => t.name + " \"" + t.text.Replace("\n", " ").Trim() + "\""));
		var meter = GameObject.FindGameObjectWithTag("HUD")?.GetComponent<HUD>()?.parkingSprite;
		return "[" + Host.sceneName + "] " + string.Join(", ", ui.Select(o => o.name)) + " | " + texts
			+ (meter != null && meter.gameObject.activeInHierarchy ? " | meter " + meter.fillAmount.ToString("0.00") : "")
			+ " | level " + GameContants.currentLevel + " unlocked " + GameContants.UnlockedLevel + " vehicle " + GameContants.currentVehicle
			+ " coins " + GameContants.coinsInHand + " state " + GameContants.currentGameState + " timeScale " + Time.timeScale;
	}

	// As the editor's inspector: state, place, and each component's simple public values.
	static string Inspect(GameObject o)
	{
		string text = o.name + " active " + o.activeSelf + " position " + o.transform.localPosition + " rotation " + o.transform.localEulerAngles;
		foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform))) {
			var values = c.GetType().GetFields().Select(f => (f.Name, f.GetValue(c)))
				.Concat(c.GetType().GetProperties().Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
				.Select(p => (p.Name, p.GetValue(c))))
				.Where(v => !(v.Item2 is IEnumerable) || v.Item2 is string)
				.Select(v => v.Item1 + "=" + (v.Item2 is UnityEngine.Object u ? (u ? u.name : "none") : v.Item2 ?? "none"));
			text += " | " + c.GetType().Name + " " + string.Join(" ", values);
		}
		return text;
	}
}
