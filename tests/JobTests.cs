/*
 * Builds the example's scene through Program.Build, plays frames with Engine.Play and fires
 * triggers with Program.Trigger, then checks the shared statics: driven player, tasks done, fade
 * alpha, places and shown objects. Each test begins with its own Build, which empties the scene
 * and resets the clock. Frames last 0.02 s, so a timed step is checked just before and just after
 * its moment.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A test a job of ../shared/JOBS.md, on the example's scene, then the rules the jobs rest on.
/// The stand-in keeps one scene, so they stay in this one class, which runs them one by one.
/// </summary>
public class JobTests {
	static int Player => Program.SPM.current;
	static int Tasks => GameManager.Instance.tasksDone;
	static float Fade => Fader.Instance.group.alpha;

	/// <summary>
	/// Playing one second after the build lets every Start run; nine tasks keep the level-complete
	/// screen out of reach in the tests that take the default.
	/// </summary>
	static void Start (int level, int buses = 2, int tasks = 9) {
		Program.Build (level, buses, tasks);
		Engine.Play (1);
	}

	static GameObject Get (string name) {
		return Program.Get (name);
	}

	static Vector3 At (string name) {
		return Get (name).transform.position;
	}

	[Fact]
	public void LevelStartPlacesPlayersInCallOrderAndDrivesTheLast () {
		Start (5, 3);
		// With three to board, the buses go to the three positions in order, and bus3, index 3 and
		// the last placed, is driven.
		Assert.Equal (At ("position0"), At ("bus1"));
		Assert.Equal (At ("position1"), At ("bus2"));
		Assert.Equal (At ("position2"), At ("bus3"));
		Assert.Equal (3, Player);
		Assert.Equal (250, Program.LBH.Cam.farClipPlane);
		Assert.True (Get ("truck").activeSelf);
	}

	[Fact]
	public void LevelSixDrivesThePlaneWithTheFarViewAndLeavesTheTruck () {
		Start (6);
		Assert.Equal (At ("position0"), At ("plane"));
		Assert.Equal (5, Player);
		Assert.Equal (1500, Program.LBH.Cam.farClipPlane);
		Assert.False (Get ("truck").activeSelf);
	}

	[Fact]
	public void LevelThreeIsCoveredAtOnceAndLevelOneSwitchesNoOne () {
		Program.Build (3, 2, 9);
		// One frame only: a fade-in at one second's speed would reach just 0.02 here, so alpha 1
		// means the cover comes at once.
		Engine.Play (0.02f);
		Assert.Equal (1, Fade);
		Start (1);
		Assert.Equal (0, Player);
		Assert.Equal (1000, Program.LBH.Cam.farClipPlane);
	}

	[Fact]
	public void BoardingParksTheBusOnTheTrailerOnceAndHandsControlOn () {
		Start (2);
		Get ("bus2").GetComponent<Rigidbody> ().velocity = new Vector3 (1, 2, 3);
		Program.Trigger ("bus2", "InTruck");
		Assert.Same (Get ("trailer").transform, Get ("bus2").transform.parent);
		Assert.Equal (Vector3.zero, Get ("bus2").GetComponent<Rigidbody> ().velocity);
		Assert.Equal (1, Tasks);
		Assert.True (Get ("dummy2").activeSelf);
		Assert.Equal (1, Player);
		Assert.False (Get ("bus2").activeSelf);
		// Boarding the same bus twice adds no task and takes only one off the board count, 2 to 1.
		Program.Trigger ("bus2", "InTruck");
		Assert.Equal (1, Tasks);
		Assert.Equal (1, Program.LBH.boardCount);
	}

	[Fact]
	public void OnLevelThreeTheBoardingSwitchComesOneSecondLate () {
		Start (3);
		Program.Trigger ("bus2", "InTruck");
		// 0.9 s leaves bus2 still driven under full cover; the next 0.2 s passes the one-second
		// mark.
		Engine.Play (0.9f);
		Assert.Equal (2, Player);
		Assert.Equal (1, Fade);
		Engine.Play (0.2f);
		Assert.Equal (1, Player);
		Engine.Play (0.5f);
		Assert.InRange (Fade, 0.3f, 0.7f);
	}

	[Fact]
	public void UnloadingReleasesTheBussesOneByOne () {
		Start (2);
		Program.Trigger ("bus2", "InTruck");
		Program.Trigger ("bus1", "InTruck");
		Vector3 truck = At ("truck");
		Program.Trigger ("truck", "TrailerParking");
		Assert.Equal (new Vector3 (At ("TrailerParking zone").x, truck.y, truck.z), At ("truck"));
		Assert.True (Get ("truck").GetComponent<Rigidbody> ().isKinematic);
		Assert.Null (Get ("bus1").transform.parent);
		Assert.Equal (3, Tasks);
		Engine.Play (0.9f);
		Assert.Equal (0, Player);
		Engine.Play (0.2f);
		Assert.Equal (1, Player);
		Assert.False (Get ("dummy1").activeSelf);
		Program.Trigger ("bus1", "BussParking1");
		Assert.True (Get ("bus1").GetComponent<Rigidbody> ().isKinematic);
		Assert.Null (Get ("bus2").transform.parent);
		Assert.Equal (2, Player);
		Assert.False (Get ("dummy2").activeSelf);
		Assert.False (Get ("bus1").activeSelf);
		// bus3 never boarded; its two parkings together raise the count by one only.
		Program.Trigger ("bus3", "BussParking");
		Program.Trigger ("bus3", "BussParking1");
		Assert.Equal (4, Tasks);
		Program.Trigger ("bus2", "BussParking");
		Assert.Equal (5, Tasks);
		Assert.Equal (0, Player);
		Assert.False (Get ("bus2").activeSelf);
	}

	[Fact]
	public void ATrailerAtTheParkingOnlyFadesIn () {
		Start (1);
		Vector3 trailer = At ("trailer");
		Program.Trigger ("trailer", "TrailerParking");
		Engine.Play (2);
		Assert.Equal (1, Fade);
		Assert.Equal (trailer, At ("trailer"));
		Assert.Equal (0, Tasks);
	}

	[Fact]
	public void DropsPastTheStartingBoardCountGoBackToTheTruck () {
		// One bus to board, so after unloading bus1 is driven, and its drop in the plane hands
		// control back to the truck.
		Start (11, 1);
		Program.Trigger ("bus1", "InTruck");
		Program.Trigger ("truck", "TrailerParking");
		Engine.Play (1.1f);
		Assert.Equal (1, Player);
		Program.Trigger ("bus1", "InPlane");
		Assert.Equal (0, Player);
		Assert.False (Get ("bus1").activeSelf);
	}

	[Fact]
	public void ThePlaneLandsAtItsLevelsPlaceKeepingItsHeight () {
		Start (12);
		float height = At ("plane").y;
		Program.Trigger ("plane", "PlanLanding");
		// On level 12 the plane lands over PlanPlace2 with its own height kept.
		Assert.Equal (new Vector3 (At ("PlanPlace2").x, height, At ("PlanPlace2").z), At ("plane"));
		Assert.True (Get ("plane").GetComponent<Rigidbody> ().isKinematic);
		// The cover is full by 0.9 s and clear again by 1.9 s, and the task is counted only
		// between 1.9 s and 2.1 s.
		Engine.Play (0.9f);
		Assert.Equal (1, Fade);
		Engine.Play (1);
		Assert.Equal (0, Fade);
		Assert.Equal (0, Tasks);
		Engine.Play (0.2f);
		Assert.Equal (1, Tasks);
	}

	[Fact]
	public void ABusInTheWaterLosesTheLevel () {
		Start (2);
		Program.Trigger ("bus1", "Water");
		Assert.True (Get ("failed").activeSelf);
	}

	[Theory]
	[InlineData ("Wall", false)]
	[InlineData ("Water", true)]
	public void ThePlaneBurnsAtOnceAndLosesTheLevelLater (string tag, bool collision) {
		Start (6);
		if (collision) {
			Get ("plane").SendMessage ("OnCollisionEnter", new Collision { gameObject = Program.Make ("hit", tag) });
		} else {
			Program.Trigger ("plane", tag);
		}
		Assert.True (Get ("fire").activeSelf);
		Engine.Play (0.5f);
		// A second hit at 0.5 s: the loss still comes between 1.2 s and 1.4 s after the first, and
		// no second loss shows afterwards.
		Program.Trigger ("plane", "Wall");
		Engine.Play (0.7f);
		Assert.False (Get ("failed").activeSelf);
		Engine.Play (0.2f);
		Assert.True (Get ("failed").activeSelf);
		Get ("failed").SetActive (false);
		Engine.Play (0.6f);
		Assert.False (Get ("failed").activeSelf);
	}

	[Fact]
	public void TheLastTaskWinsTheLevel () {
		// Two tasks in all with no buses to board; the first counts without winning, the second
		// shows the complete screen.
		Start (7, 0, 2);
		Program.Trigger ("bus1", "TaskComplete");
		Assert.True (Get ("bus1").GetComponent<Rigidbody> ().isKinematic);
		Assert.False (Get ("complete").activeSelf);
		Program.Trigger ("bus2", "TaskComplete");
		Assert.True (Get ("complete").activeSelf);
	}
}
