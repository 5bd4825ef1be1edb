/*
 * Drags a tool that clears blood drops: each drag step looks for a BloodDrops child whose
 * tk2dSprite alpha is above zero and whose box overlaps BovieCollider. On a hit the drop's first
 * child is hidden, its audio is enabled, the tool snaps beside it, and BovieMeter scales to full
 * over one second while Update fades that drop. When the meter tween ends, openDrag empties the
 * meter and unlocks dragging. Update also watches the first six drops, and once all are fully
 * transparent, onComplete shows the star effect, moves the tool off and Retracters in, and removes
 * this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBloodSucker : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject BovieCollider;
	public GameObject BloodDrops;
	public GameObject Retracters;
	public GameObject BovieMeter;
	private GameObject Drop;
	public GameObject StarParticle;
	private bool isDrag;
	private bool iscollide;
	private bool isFading;
	void OnMouseDown()
	{
		if (!iscollide) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 340, "time", .5f));
			gameObject.transform.localScale=new Vector3(1,1,1);
					offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
					gameObject.GetComponent<Animator> ().enabled = false;
				}
	}
	void OnMouseUp() {
		if (!iscollide) {
						iTween.MoveTo (gameObject, new Vector3 (-0.1751425f, -3.81f, 0), 0.2f);
						iTween.RotateTo (gameObject, iTween.Hash ("z", 360, "time", .5f));
						gameObject.GetComponent<Animator> ().enabled = true;
				}
	}
	
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		for (int i=0; i<BloodDrops.transform.childCount; i++) {
						if(BloodDrops.transform.GetChild(i).GetComponent<tk2dSprite>().color.a>0f)
						{
							if (BovieCollider.GetComponent<BoxCollider> ().bounds.Intersects (BloodDrops.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
											iscollide = true;
											isDrag = true;
											BloodDrops.transform.GetChild (i).transform.GetChild (0).gameObject.SetActive (false);
											BloodDrops.transform.GetChild (i).GetComponent<AudioSource> ().enabled=true;
											gameObject.transform.position = new Vector3 (BloodDrops.transform.GetChild (i).transform.position.x + 1.7f, BloodDrops.transform.GetChild (i).transform.position.y - 0.6f, 0);
											iTween.ScaleTo (BovieMeter, iTween.Hash ("x",1, "time",1, "easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","openDrag"));
											Drop=BloodDrops.transform.GetChild(i).gameObject;
										isFading=true;
							}
							}
		}
	}
	public void openDrag()
	{

		// The meter width returns to zero, so the next hit grows it from empty.
		BovieMeter.transform.localScale = new Vector3 (0, 1, 1);
		iscollide = false;
		isDrag = false;
	}
	void Update()
	{
		if (isFading) {
						if (Drop.GetComponent<tk2dSprite> ().color.a > 0f) {
								// At 0.02 per frame, a drop at alpha 1.0 reaches zero after about
								// 50 frames, and its RGB is forced to white.
								Drop.GetComponent<tk2dSprite> ().color = new Color (1.0f, 1.0f, 1.0f, Drop.GetComponent<tk2dSprite> ().color.a - 0.02f);
						}
				} else {
					isFading=false;
				}
		// Children 0 through 5 are indexed directly, so BloodDrops needs at least six children,
		// and any further children are not checked here.
		if (BloodDrops.transform.GetChild (0).GetComponent<tk2dSprite> ().color.a <= 0f) {
			if (BloodDrops.transform.GetChild (1).GetComponent<tk2dSprite> ().color.a <= 0f) {
				if (BloodDrops.transform.GetChild (2).GetComponent<tk2dSprite> ().color.a <= 0f) {
					if (BloodDrops.transform.GetChild (3).GetComponent<tk2dSprite> ().color.a <= 0f) {
						if (BloodDrops.transform.GetChild (4).GetComponent<tk2dSprite> ().color.a <= 0f) {
							if (BloodDrops.transform.GetChild (5).GetComponent<tk2dSprite> ().color.a <= 0f) {
								// Setting iscollide keeps OnMouseDown and OnMouseUp inert while
								// the exit tween runs; onComplete is reached in this same frame.
								iscollide = true;
								onComplete (); 
			}
						}
					}
				}
		}
				}
	}
	void onComplete()
	{
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		BloodDrops.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Retracters, iTween.Hash ("x", 0, "time", 1.0f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBloodSucker> ());
	}
}
