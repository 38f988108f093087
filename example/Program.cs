// Does the engine's part, and no more: builds one level's scene from the game's classes, wired as
// the inspector would, plays its frames and hands objects their triggers.
// Usage: dotnet run --project example -- LEVEL BUSES TASKS [OBJECT:TAG]...
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
	public static SwitchPLayerManager SPM;
	public static LevelBasedHandling LBH;
	/// <summary>
	/// Maps each name to the object last made under it; its Count also sets where the next object
	/// stands, and Trigger looks zones up here as the tag plus " zone".
	/// </summary>
	static Dictionary<string, GameObject> named = new Dictionary<string, GameObject> ();

	static void Main (string[] args) {
		// The first three arguments are level, board count and total tasks; int.Parse throws on a
		// missing or non-numeric one before anything is built.
		Build (int.Parse (args [0]), int.Parse (args [1]), int.Parse (args [2]));
		// One second is 50 frames of 0.02 s, so every active behaviour's Start has run before the
		// first line prints.
		Engine.Play (1);
		Console.WriteLine (Line ("start", SPM.players [SPM.current]));
		foreach (string evt in args.Skip (3)) {
			string[] pair = evt.Split (':');
			Trigger (pair [0], pair [1]);
			Engine.Play (2.5f);
			Console.WriteLine (Line (evt, Get (pair [0])));
		}
	}

	/// <summary>
	/// Builds the level's scene; every object stands at a place of its own.
	/// </summary>
	public static void Build (int level, int buses, int tasks) {
		// Clearing both the scene and the name map restarts positions at index 0 and drops every
		// object of an earlier build.
		Engine.Clear ();
		named.Clear ();
		GameManager game = Make ("game").AddComponent<GameManager> ();
		game.CurrentLevel = level;
		game.totalTasks = tasks;
		game.levelComplete = Make ("complete", active: false);
		game.levelFailed = new[] { Make ("failed", active: false) };
		Fader fader = Make ("fader").AddComponent<Fader> ();
		fader.group = fader.gameObject.AddComponent<CanvasGroup> ();
		SPM = Make ("players").AddComponent<SwitchPLayerManager> ();
		// The array order fixes the indices the game uses: 0 truck, 1 to 3 buses, 4 player4, 5
		// plane.
		SPM.players = new[] { "truck", "bus1", "bus2", "bus3", "player4", "plane" }.Select (n => Make (n)).ToArray ();
		GameObject trailer = Make ("trailer", "Trailer");
		Transform[] places = { Make ("PlanPlace").transform, Make ("PlanPlace2").transform, Make ("PlanPlace3").transform };
		// Every player but player4, and the trailer too, gets a Rigidbody before its
		// BussController, so the body already exists when the controller's Awake runs.
		foreach (GameObject player in SPM.players.Where (p => p.name != "player4").Append (trailer)) {
			player.AddComponent<Rigidbody> ();
			BussController bus = player.AddComponent<BussController> ();
			bus.busses = SPM.players [1..4];
			bus.trailor = trailer.transform;
			bus.PlanPlace = places [0];
			bus.PlanPlace2 = places [1];
			bus.PlanPlace3 = places [2];
		}
		named ["plane"].AddComponent<AeroplanDestroyer> ().fire = Make ("fire", active: false);
		LBH = Make ("level", "ActiveLevelIs").AddComponent<LevelBasedHandling> ();
		LBH.SPM = SPM;
		LBH.boardCount = buses;
		LBH.playersPosition = new[] { Make ("position0"), Make ("position1"), Make ("position2") };
		LBH.dummyBusses = new[] { Make ("dummy1", active: false), Make ("dummy2", active: false), Make ("dummy3", active: false) };
		LBH.Cam = Make ("camera").AddComponent<Camera> ();
	}

	public static GameObject Make (string name, string tag = "Untagged", bool active = true) {
		int n = named.Count;
		GameObject made = new GameObject (name) { tag = tag, activeSelf = active };
		// n is the count before this object is added, so the fifth object made lands at (40, 4,
		// -4).
		made.transform.position = new Vector3 (n * 10, n, -n);
		return named [name] = made;
	}

	/// <summary>
	/// Hands the object an OnTriggerEnter with the collider of the zone tagged so.
	/// </summary>
	public static void Trigger (string name, string tag) {
		// Each tag's zone is made once, on first use, so its place depends on how many objects
		// exist when that tag first fires.
		if (!named.ContainsKey (tag + " zone")) {
			Make (tag + " zone", tag).AddComponent<Collider> ();
		}
		// Reaches OnTriggerEnter on every component of the object that declares it; an object name
		// never made throws.
		named [name].SendMessage ("OnTriggerEnter", named [tag + " zone"].GetComponent<Collider> ());
	}

	public static GameObject Get (string name) {
		return named [name];
	}

	public static string Line (string evt, GameObject obj) {
		GameManager game = GameManager.Instance;
		string state = game.levelComplete.activeSelf ? "complete" : game.levelFailed [0].activeSelf ? "failed" : "playing";
		Vector3 p = obj.transform.position;
		string dummies = string.Concat (LBH.dummyBusses.Select (d => d.activeSelf ? 1 : 0));
		// Invariant formatting keeps '.' as the decimal sign whatever the machine's culture.
		return FormattableString.Invariant ($"{evt}: player {SPM.current} | fade {Fader.Instance.group.alpha:0.00} | tasks {game.tasksDone} | {state} | {obj.name} at ({p.x}, {p.y}, {p.z}) | far {LBH.Cam.farClipPlane} | dummies {dummies}");
	}
}
