/*
 * Rotates the object in an endless loop of one-second half-turns: Start turns to 180 degrees and
 * Rotation to 360, each naming the other as iTween's completion callback.
 */
using UnityEngine;

public class RotateLeft : MonoBehaviour {

    private bool isMove;
	// Use this for initialization
	void Start () {
        // False on the first Start; from the second cycle on, each loop drops the object 0.7 units
        // and sets its z to 0.
        if (isMove)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.7f, 0);
        }
        iTween.RotateTo(gameObject, iTween.Hash("z", 180, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Rotation"));
	}
    public void Rotation()
    {
        isMove = true;
        iTween.RotateTo(gameObject, iTween.Hash("z", 360, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Start"));
    }
    // Update is called once per frame
    void Update () {
	
	}
}
