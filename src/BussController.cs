/*
 * Handles a vehicle's reactions to trigger zones during level tasks. Boarding a truck parents it
 * to the trailer, and parking, plane or landing zones freeze its rigidbody, detach the carried bus
 * and report task completion. LBH is set by a tag lookup 0.1 seconds after Awake, and the trigger
 * handlers call into it. Several coroutines wait a second so that fades, completion and switch
 * changes happen in sequence.
 */
using UnityEngine;
using System.Collections;

public class BussController : MonoBehaviour {
	public LevelBasedHandling LBH;
	int noOfBussesBoarded = 0;
	public GameObject[] bussPositionInTruck;
	public Transform trailor;
	public GameObject[] busses;
	public Transform PlanPlace;
	public Transform PlanPlace2;
	public Transform PlanPlace3;

	bool canBoard = true;
	// Use this for initialization


	void Awake()
	{
		// Started by name so the level-handler lookup waits until level objects exist.
		StartCoroutine ("AssignScript");
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Boarding delay used only on level 3, so the switch turns on one second after boarding.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds(1f);
		LBH.BussBoardSwitch (true);

	}

	/// <summary>
	/// Snaps x to the parking zone while keeping its own y and z, then detaches the bus indexed by
	/// LBH.count, which must be within busses.
	/// </summary>
	IEnumerator PositionReset(GameObject obj){

		gameObject.transform.position = new Vector3 (obj.transform.position.x, gameObject.transform.position.y , gameObject.transform.position.z);
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		busses [LBH.count].GetComponent<BussController> ().UnChild ();
		GameManager.Instance.TaskComplete ();
		yield return new WaitForSeconds(1f);

		// The drop switch and fade-out come one second after TaskComplete.
		LBH.BussDropSwitch (true);
		Fader.Instance.FadeOut (0.1f);
	}

	/// <summary>
	/// Level 12 lands at PlanPlace2, level 15 at PlanPlace3 and any other level at PlanPlace,
	/// keeping the object's own height.
	/// </summary>
	IEnumerator PlanLanding()
	{

		if(GameManager.Instance.CurrentLevel == 12){
			
			gameObject.transform.position = new Vector3 (PlanPlace2.transform.position.x, gameObject.transform.position.y , PlanPlace2.transform.position.z);
		
		}
		else if(GameManager.Instance.CurrentLevel == 15){
			
			gameObject.transform.position = new Vector3 (PlanPlace3.transform.position.x, gameObject.transform.position.y , PlanPlace3.transform.position.z);
		
		}
		else{
			
			gameObject.transform.position = new Vector3 (PlanPlace.transform.position.x, gameObject.transform.position.y , PlanPlace.transform.position.z);
		
		}
		
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			
		yield return new WaitForSeconds(1f);

		Fader.Instance.FadeOut (0.1f);
			
		yield return new WaitForSeconds(1f);
		
			// Completion is reported two seconds after the snap, after the fade-out has started.
			GameManager.Instance.TaskComplete ();
	}

		
	void OnTriggerEnter(Collider obj){

		// canBoard is true until the bus boards, so this fires once; the parking tags below act only
		// while canBoard is false, then set it back to true.
		if (canBoard && obj.gameObject.tag == "InTruck") {
			Fader.Instance.FadeIn (0.1f);
			canBoard = false;
			MakeChild ();
			GameManager.Instance.TaskComplete ();
			// Clears momentum so the bus stops with the trailer it was just parented to.
			gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			if (GameManager.Instance.CurrentLevel == 3) {
				StartCoroutine ("wait");
			} else {
				LBH.BussBoardSwitch (true);
			}
		}
		if (obj.gameObject.tag == "TrailerParking" ) {
			Fader.Instance.FadeIn (0.1f);
			// A Trailer-tagged object gets the fade-in but no position reset.
			if ( ! gameObject.CompareTag ("Trailer")){
				StartCoroutine (PositionReset(obj.gameObject));
			}
		}
		if (obj.gameObject.tag == "Water") {
			GameManager.Instance.GameLoose (0);
		}

		if (!canBoard && obj.gameObject.tag == "BussParking1") {
			canBoard = true;
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			busses [LBH.count].GetComponent<BussController> ().UnChild ();
			GameManager.Instance.TaskComplete ();
			LBH.BussDropSwitch (true);
			// Deactivated after hand-off, so no further triggers reach it.
			gameObject.SetActive (false);
		}

		if(!canBoard && obj.gameObject.tag == "BussParking"){
			canBoard = true;
			GameManager.Instance.TaskComplete ();
			LBH.SPM.SwitchPlayer (0, false);
			gameObject.SetActive (false);
		}

		if (obj.gameObject.tag == "InPlane") {
			print ("here in plan we are ");
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			busses [LBH.count].GetComponent<BussController> ().UnChild ();
			GameManager.Instance.TaskComplete ();
			LBH.BussDropSwitch (true);
			gameObject.SetActive (false);

		}

		if (obj.gameObject.tag == "TaskComplete") {
			GameManager.Instance.TaskComplete ();
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}

	
		if (obj.gameObject.tag == "PlanLanding") {

			Fader.Instance.FadeIn(0.1f);
			StartCoroutine("PlanLanding");
		}
	}
	/// <summary>
	/// Detaching also restores physics that the parking handlers froze.
	/// </summary>
	public void UnChild(){
		gameObject.transform.parent = null;
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
	}

	public void MakeChild(){
		gameObject.transform.SetParent (trailor);
	}

	IEnumerator AssignScript()
	{
		yield return new WaitForSeconds (0.1f);
		// Uses the first object tagged ActiveLevelIs; at least one must exist.
		GameObject[] obj = GameObject.FindGameObjectsWithTag ("ActiveLevelIs");
		LBH = obj [0].GetComponent<LevelBasedHandling> ();
	}
}
