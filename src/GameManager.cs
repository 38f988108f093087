using UnityEngine;

/// <summary>
/// Holds the level being played, counts its tasks and shows its end screens.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager Instance;
	public int CurrentLevel;
	public int totalTasks;
	public int tasksDone;
	public GameObject levelComplete;
	public GameObject[] levelFailed;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Counts one task; the level's last one shows the level-complete screen.
	/// </summary>
	public void TaskComplete () {
		tasksDone++;
		if (tasksDone == totalTasks) {
			levelComplete.SetActive (true);
		}
	}

	/// <summary>
	/// Shows the level-failed screen for this reason.
	/// </summary>
	public void GameLoose (int reason) {
		levelFailed [reason].SetActive (true);
	}
}
