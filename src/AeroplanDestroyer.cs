/*
 * Shows the fire object when the plane touches or hits anything tagged Wall or Water, then reports
 * a loss to the game manager after 1.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class AeroplanDestroyer : MonoBehaviour {
	public GameObject fire;
	bool crashed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator waste(){
		// Later hits exit here, so the loss is reported only once.
		if(crashed) yield break;
		crashed = true;
		yield return new WaitForSeconds(1.3f);
		GameManager.Instance.GameLoose(0);
	}

	void OnTriggerEnter(Collider obj){
		if(obj.gameObject.tag == "Wall"){
			fire.SetActive (true);
			StartCoroutine ("waste");
		}
		if(obj.gameObject.tag == "Water"){
			fire.SetActive (true);
			StartCoroutine ("waste");
		}
	}

	void OnCollisionEnter(Collision obj){
		if(obj.gameObject.tag == "Wall"){
			fire.SetActive (true);
			StartCoroutine ("waste");
		}
		if(obj.gameObject.tag == "Water"){
			fire.SetActive (true);
			StartCoroutine ("waste");
		}
	}
}
