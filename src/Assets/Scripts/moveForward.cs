/*
 * Moves the object linearly to y 6.25 over time seconds with iTween, then destroys it when the
 * move completes.
 */
using UnityEngine;

public class moveForward : MonoBehaviour {

	public float time;
	void Start () {
		iTween.MoveTo(gameObject,iTween.Hash("y",6.25f,"time",time,"easeType",iTween.EaseType.linear,"oncomplete","destoryFire","oncompletetarget",gameObject));
	
	}
	public void destoryFire()
	{
		Destroy (gameObject);
	}

}
