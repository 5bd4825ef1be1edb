/*
 * Lets the player drag a bandage with the mouse: while it is held its animator stops and a pointer
 * hint shows, and a release before contact tweens it back to a rest spot. Once its box overlaps
 * BandageCollider during a drag, isDrag latches true and all further mouse input is ignored. The
 * object then snaps to a fixed start and slides down while Bandage scales up over three seconds.
 * iTween next calls onComplete, which shows the star and balloon effects, slides this object off
 * and NextButton in, and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBandage : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Bandage;
	public GameObject BandageCollider;
	public GameObject NextButton;
	public GameObject Baloons;
	public GameObject StarParticle;
	private bool isDrag;
	void OnMouseDown()
	{
		if(!isDrag)
		{
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// offset keeps the grab point under the cursor, since each drag step adds it back to
			// the cursor's world position.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<Animator>().enabled= false;
			iTween.RotateTo(gameObject,iTween.Hash("z",0,"time",.2f));
			iTween.ScaleTo(gameObject,iTween.Hash("x",1,"y",1,"time",0.2f));
			Pointer.SetActive(true);
		}
	}
	void OnMouseUp() {
		if(!isDrag)
		{
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-3.8f,"time",.2f));
		iTween.RotateTo(gameObject,iTween.Hash("z",270,"time",.2f));
		gameObject.GetComponent<Animator>().enabled= true;
		Pointer.SetActive(false);
		}
	}

	void OnMouseDrag()
	{
		if (!isDrag) {
						Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
						Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
						transform.position = curPosition;
				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (BandageCollider.GetComponent<BoxCollider> ().bounds)) {
					Pointer.SetActive(false);
						isDrag = true;
						gameObject.transform.position = new Vector3 (-0.41f, 3.98f, 0);
						iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y - 5.0f, "time", 3.0f,"easetype",iTween.EaseType.linear));
						iTween.ScaleTo (Bandage, iTween.Hash ("y", 1, "time", 3, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
	
				}
						}
		}

	void onComplete()
	{
		StarParticle.SetActive (true);
		Baloons.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", .5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (NextButton, iTween.Hash ("x", 2.33f, "time", .5f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBandage> ());
	}
}
