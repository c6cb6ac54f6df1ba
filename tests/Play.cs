using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test opens the game afresh from scene 0, as the start does, and plays as the player.</summary>
public abstract class Play
{
	protected StringWriter log = new StringWriter();
	// GameContants as the game first holds it.
	static readonly Dictionary<FieldInfo, object> start = typeof(GameContants).GetFields().Where(f => !f.IsLiteral)
		.ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Console.SetError(log);
		Relaunch();
	}

	// The game starts again as a new process would; only what it saved is kept.
	protected static void Relaunch()
	{
		foreach (var f in start)
			f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value);
		Game.Boot();
	}

	protected static string Do(params string[] actions)
	{
		string screen = null;
		foreach (var action in actions)
			screen = Game.Do(action);
		return screen;
	}

	protected static GameObject Find(string name) { return Game.Find(name); }
	protected static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static bool Shown(string name) { return Find(name).activeInHierarchy; }
	protected static string Sprite(GameObject button) { return button.GetComponent<Image>().sprite.name; }
	protected int Count(string line) { return log.ToString().Split('\n').Count(l => l.Contains(line)); }

	// The animator controller on each of the vehicle's doors.
	protected static string[] Doors(GameObject car)
	{
		return car.GetComponent<VehicleController>().doors.Select(d => d.GetComponent<Animator>().runtimeAnimatorController.name).ToArray();
	}

	protected static void InGame()
	{
		Do("MainMenus.PlayGame", "MainMenus.SelectVehicle");
		while (Host.sceneName != "GamePlay")
			Host.Step();
	}

	// The engine started and the opening job's pop-up closed.
	protected static void Opening()
	{
		InGame();
		Do("HUD.StartVehicleEngine", "wait 10", "MyCoroutine.PopUpHide");
	}

	// Both of the vehicle's colliders stay in the spot until it is done.
	protected static void Park(string spot)
	{
		Do("enter " + spot + " Car0Front", "enter " + spot + " Car0Rear", "wait 5.1");
	}
}
