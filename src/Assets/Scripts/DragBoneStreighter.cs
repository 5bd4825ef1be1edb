/*
 * Drags a tool until the BSCollider object overlaps the pointer target, then runs a chain of
 * iTween callbacks with no further input. The tool snaps to a fixed spot and tilts; SetBone1
 * straightens LeftBone over two seconds with sound; MoveToBone2 slides to x -0.55; SetBone2
 * straightens RightBone. onComplete then shows the star effect, sends the tool off and Bjoin in,
 * and removes this component. iscollide stays true from the hit onward, so presses and releases no
 * longer move the tool.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBoneStreighter : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject BSCollider;
	public GameObject Pointer;
	public GameObject Bjoin;
	public GameObject LeftBone;
	public GameObject RightBone;
	public GameObject StarParticle;
	private bool isDrag;
	private bool iscollide;
	void OnMouseDown()
	{
		if (!iscollide) {
						screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
						offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
						Pointer.transform.position = new Vector3 (-0.19f, 1.7f, 0);
						iTween.RotateTo (gameObject, iTween.Hash ("z", 360, "time", .5f));
						Pointer.SetActive (true);
						gameObject.GetComponent<Animator> ().enabled = false;
				}
	}
	void OnMouseUp() {
		if (!iscollide) {
			iTween.MoveTo (gameObject, new Vector3 (-0.1751425f, -3.81f, 0), 0.2f);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 90, "time", .5f));
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
				}
	}
	
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		// The hit is judged by BSCollider's box rather than this object's own box, so that object
		// must meet the pointer.
		if (BSCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			isDrag = true;
			iscollide=true;
			Pointer.SetActive (false);
			Debug.Log ("collide"); 
			gameObject.transform.position = new Vector3 (0.01f, 0.6f, 0);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 350, "time", .2f,"oncompletetarget",gameObject,"oncomplete","SetBone1"));
		}
	}
	public void SetBone1()
	{
		// Sound is switched through the AudioSource enabled flag: on during each two-second
		// straightening and off during the slide between bones.
		gameObject.GetComponent<AudioSource>().enabled=true;
		iTween.RotateTo (gameObject, iTween.Hash ("z", 360, "time", 2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","MoveToBone2"));
		iTween.RotateTo (LeftBone, iTween.Hash ("z",0, "time", 2f, "easetype",iTween.EaseType.linear));
	}
	public void MoveToBone2()
	{
		gameObject.GetComponent<AudioSource>().enabled=false;
		// Only x is given, so the y of 0.6 from the earlier snap is kept while the tool slides.
		iTween.MoveTo (gameObject, iTween.Hash ("x",-0.55,"time",2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetBone2"));
		// This short tilt to 350 degrees runs alongside the slide, so SetBone2 starts from the
		// same angle SetBone1 did.
		iTween.RotateTo (gameObject, iTween.Hash ("z", 350, "time", .2f));
	}
	public void SetBone2()
	{
		gameObject.GetComponent<AudioSource>().enabled=true;
		iTween.RotateTo (gameObject, iTween.Hash ("z", 360, "time", 2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		iTween.RotateTo (RightBone, iTween.Hash ("z",0, "time", 2f, "easetype",iTween.EaseType.linear));
	}
	void onComplete()
	{
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Bjoin, iTween.Hash ("x", 0, "time", 1.0f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBoneStreighter> ());
	}

}
