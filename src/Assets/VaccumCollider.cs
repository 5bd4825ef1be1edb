/*
 * Sits on each dirty food item. When the object named "Vaccum" enters its trigger, it plays the
 * suck animation and sound, turns off its own collider and increments
 * GameManager.Instance.foodCount. When the count reaches 7, a one-second coroutine hides the
 * vacuum, stops dragging, shows the next button and plays the end particles and background audio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VaccumCollider : MonoBehaviour {

	public CleaningGame surgerySceneObjects;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.transform.name=="Vaccum"){
			Debug.Log ("Vaccum colliding");
			this.gameObject.GetComponent<Animator>().SetBool ("isSucking",true);
			// Turning off the collider makes each item count only once.
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			GameManager.Instance.foodCount = GameManager.Instance.foodCount + 1;
			this.gameObject.GetComponent<AudioSource> ().Play ();


		}

		if(GameManager.Instance.foodCount == 7){
			Debug.Log ("working fine");
			StartCoroutine (showNextButton ());
		}

	}

	public void destroyObject(){
		
		this.gameObject.GetComponent<Animator> ().enabled = false;
	}

	IEnumerator showNextButton(){


		yield return new WaitForSeconds (1);
		surgerySceneObjects.Vaccum.SetActive (false);
		surgerySceneObjects.VaccumDrag = false;
		surgerySceneObjects.NextButton.SetActive (true);
		surgerySceneObjects.sceneEndParticles.Play ();
		surgerySceneObjects.bg.GetComponent<AudioSource> ().Play ();

	}
}
