/*
 * Drags an object onto a pointer target; when their boxes overlap, the object hides itself,
 * BpMachine is shown, the pointer moves to a second spot, and further input is ignored. ShowBpAnim
 * is public and is not called here. It starts the pump sound and the pump and needle animators,
 * then schedules RemoveMachine three seconds later. RemoveMachine silences the pump, hides
 * BpMachine, shows this object again and tweens it to its rest spot. When that tween completes,
 * onComplete plays the star effect, sends this object off and dripPin in, and removes the
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBpMachine : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject BpMachine;
	public GameObject Pointer;
	public GameObject Needle;
	public GameObject dripPin;
	public GameObject Pump;
	public GameObject StarParticle;
	private bool isDrag;
	private bool iscollide;
	void OnMouseDown()
	{
		if (!iscollide) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position=new Vector3(1.92f,-1.38f,0);
			Pointer.SetActive(true);
			gameObject.GetComponent<Animator> ().enabled = false;
				}
	}
	void OnMouseUp() {
		if (!iscollide) {
			iTween.MoveTo (gameObject, new Vector3 (-0.1751425f, -3.81f, 0), 0.2f);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive(false);
				}
	}
	
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			isDrag = true;
			iscollide=true;
			Pointer.transform.position=new Vector3(2.79f,.85f,0);
			Debug.Log ("collide");
			BpMachine.SetActive (true);
			gameObject.GetComponent<MeshRenderer> ().enabled = false;

				}
	}
	public void ShowBpAnim()
	{
		Pointer.SetActive (false);
		Pump.GetComponent<AudioSource> ().enabled = true;
		Pump.GetComponent<Animator> ().enabled = true;
		Needle.GetComponent<Animator> ().enabled = true;
		// Invoke finds the method by name, so any rename of RemoveMachine must update this string
		// too.
		Invoke ("RemoveMachine", 3.0f);

	}
	public void RemoveMachine()
	{
		Pump.GetComponent<AudioSource> ().enabled = false;
		iTween.MoveTo (gameObject, iTween.Hash ("x", -0.1751425f, "y", -3.81f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		Pointer.SetActive(false);
		gameObject.GetComponent<MeshRenderer>().enabled=true;
		BpMachine.SetActive (false);

	}
	void onComplete()
	{
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (dripPin, iTween.Hash ("x", 0, "time", 1.0f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBpMachine> ());
	}
}
