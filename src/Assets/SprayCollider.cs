/*
 * When this dirt piece is hit by an object named "WaterSpray", it fades out, its collider is
 * disabled so it is counted once, and the shared GameManager dirtCount is raised by one. At a
 * count of 8, a two-second delay hands the scene from the spray stage to the vacuum stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SprayCollider : MonoBehaviour {

	public CleaningGame surgerySceneObjects;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.transform.name=="WaterSpray"){
			Debug.Log ("WaterSpray colliding");
			this.gameObject.GetComponent<Animator>().SetBool ("IsFadeOut",true);
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			GameManager.Instance.dirtCount = GameManager.Instance.dirtCount + 1;
		}

		if(GameManager.Instance.dirtCount == 8){
			Debug.Log ("working fine");
			StartCoroutine (showVaccum ());
		}

	}

	public void destroyObject(){

		this.gameObject.GetComponent<Animator> ().enabled = false;
	}

	IEnumerator showVaccum(){
		yield return new WaitForSeconds (2);
		surgerySceneObjects.Spray.SetActive (false);
		surgerySceneObjects.SprayDrag = false;
		surgerySceneObjects.Vaccum.SetActive (true);
		surgerySceneObjects.EnableDirtyFoodAnimator ();
		surgerySceneObjects.sceneEndParticles.Play ();
		surgerySceneObjects.bg.GetComponent<AudioSource> ().Play ();

	}
}
