using UnityEngine;

/// <summary>
/// The level's players (0 the truck, 1-3 the buses, 5 the plane) and the one driven.
/// </summary>
public class SwitchPLayerManager : MonoBehaviour {
	public GameObject[] players;
	public int current;

	/// <summary>
	/// Drives players[index]; with leave true the player left leaves the scene.
	/// </summary>
	public void SwitchPlayer (int index, bool leave) {
		if (leave) {
			players [current].SetActive (false);
		}
		players [index].SetActive (true);
		current = index;
	}

	public void SetPlayerPosition (int index, GameObject spot) {
		players [index].transform.position = spot.transform.position;
	}
}
