/*
 * Grows the first child's x scale to 1 over 3 s, then deactivates this object.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
        iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "time", 3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "SetLoadingFalse"));
	}
    public void SetLoadingFalse()
    {
        gameObject.SetActive(false);
    }
}
