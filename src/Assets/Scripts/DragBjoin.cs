/*
 * Drags a part toward two pointer targets, each marking where Bjoin1 or Bjoin2 is to appear; only
 * targets whose object is still inactive show a pointer or accept a drop. A hit activates that
 * object, hides this renderer, snaps this object below the screen and tweens it back to its rest
 * position. There SetBjoinPosition restores rotation, animator and renderer and clears iscollide,
 * so a new press is accepted. isDrag blocks further drag steps until the next OnMouseDown clears
 * it. When both objects are active, onComplete plays the star effect, sends this object off,
 * brings rench in and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBjoin : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer1;
	public GameObject Pointer2;
	public GameObject Bjoin1;
	public GameObject Bjoin2;
	public GameObject rench;
	public GameObject StarParticle;
	private bool isDrag;
	private bool iscollide;
	void OnMouseDown()
	{
		if (!iscollide) {
					screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
					isDrag = false;
					offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
					// Both pointers are moved to fixed spots on every press, so their targets do
					// not drift between attempts.
					Pointer1.transform.position = new Vector3 (-0.16f, 1.7f, 0);
					Pointer2.transform.position = new Vector3 (-0.7f, 1.7f, 0);
					iTween.RotateTo (gameObject, iTween.Hash ("z", 00, "time", .5f));
					iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.3f, "y", 1.3f, "time", 0.5f));
					if (!Bjoin1.activeSelf) {
						Pointer1.SetActive (true);
					}
					if (!Bjoin2.activeSelf) {
						Pointer2.SetActive (true);
					}

					gameObject.GetComponent<Animator> ().enabled = false;
				}
	}
	void OnMouseUp() {
		if (!iscollide) {
						iTween.MoveTo (gameObject, new Vector3 (-0.1751425f, -3.81f, 0), 0.2f);
						iTween.RotateTo (gameObject, iTween.Hash ("z", 90, "time", .5f));
						gameObject.GetComponent<Animator> ().enabled = true;
						Pointer1.SetActive (false);
						Pointer2.SetActive (false);
				}
	}
	
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (!Bjoin1.activeSelf) {
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer1.GetComponent<BoxCollider> ().bounds)) {
				isDrag = true;
				iscollide=true;
				Pointer1.SetActive (false);
				Debug.Log ("collide");
				Bjoin1.SetActive (true);
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
				gameObject.transform.position = new Vector3 (-0.11f, -5.0f, 0);	
				// SetBjoinPosition runs only when this tween completes, so iscollide stays true
				// and presses and releases are ignored until then.
				iTween.MoveTo (gameObject, iTween.Hash ("x", -0.1751425f, "y", -3.81f, "time", .5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetBjoinPosition"));
		
					}
						}
		if (!Bjoin2.activeSelf) {
						if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer2.GetComponent<BoxCollider> ().bounds)) {
								isDrag = true;
					iscollide=true;
								Pointer2.SetActive (false);
								Debug.Log ("collide");
								Bjoin2.SetActive (true); 
								gameObject.GetComponent<MeshRenderer> ().enabled = false;
								iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f));
								gameObject.transform.position = new Vector3 (-0.11f, -5.0f, 0);	
								iTween.MoveTo (gameObject, iTween.Hash ("x", -0.1751425f, "y", -3.81f, "time", .5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetBjoinPosition"));
								
						}
				}
		// This is checked right after the hit tests, so the drop that activates the second object
		// calls onComplete in that same drag step.
		if (Bjoin1.activeSelf && Bjoin2.activeSelf) {
			onComplete();
		}
		}
	public void SetBjoinPosition()
	{

		iTween.RotateTo (gameObject, iTween.Hash ("z", 90, "time", .5f));
		gameObject.GetComponent<Animator> ().enabled = true;
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		iscollide = false;

	}
	void onComplete()
	{
		// Turning the star object off and then on re-runs its activation even when it was already
		// active.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (rench, iTween.Hash ("x", 0, "time", 1.0f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBjoin> ());
		}
	
}
