/*
 * Runs a drag-and-drop step. The player drags this object until StethoAfterPick's collider meets
 * Pointer's collider. The ECG machine then slides in, Current is shown for five seconds, and the
 * ECG machine slides away while BpMachine slides in. The three mouse callbacks share isDrag and
 * iscollide. Once the hit sets them, press and release do nothing and dragging stops moving the
 * object. ShowCurrent then runs from the iTween completion callback, and onComplete runs from
 * Invoke.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragStetho : MonoBehaviour {

	private UnityEngine.Vector3 screenPoint;
	private UnityEngine.Vector3 offset;
    public GameObject StethoAfterPick;
    public GameObject EcgMachine;
    public GameObject BpMachine;
    public GameObject Current;
    public GameObject Pointer;
	public GameObject StarParticle;

    private bool isDrag;
    private bool iscollide;
    
        
    
    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            // offset is the gap between the object and the cursor's world point. OnMouseDrag adds
            // it back so the object keeps its grab point instead of jumping its centre to the
            // cursor.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            Pointer.transform.position = new Vector3(0.33f, -0.59f, 0);
            Pointer.SetActive(true);

            // While the object is held, its own mesh is hidden and StethoAfterPick is shown in its
            // place. OnMouseUp reverses both.
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            StethoAfterPick.SetActive(true);

            gameObject.GetComponent<Animator>().enabled = false;
        }
    }
    
	void OnMouseUp()
    {
        if (!iscollide)
        {
            // A release before the hit tweens the object back to its rest position in 0.2 s and
            // restarts its idle Animator.
            iTween.MoveTo(gameObject, new Vector3(-0.1751425f, -3.81f, 0), 0.2f);
            gameObject.GetComponent<Animator>().enabled = true;            
            
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            StethoAfterPick.SetActive(false);


            Pointer.SetActive(false);
        }
        
    }
    void OnMouseDrag()
    {
        // isDrag is only set on the hit, so every drag frame after that leaves the position alone.
        if(isDrag == true)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // The hit test uses the bounds of the held StethoAfterPick, not this object's own
        // collider.
        if (StethoAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;

            
            Pointer.SetActive(false);
            Debug.Log("collide");
            // The object snaps to a fixed spot. When the 1 s ECG tween finishes, iTween calls
            // ShowCurrent on this object.
            gameObject.transform.position = new Vector3(0.41f, -1.13f, 0);
            
            iTween.MoveTo(EcgMachine, iTween.Hash("x", -2f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowCurrent"));  
                     
        }
    }
    public void ShowCurrent()
    {        
        Current.SetActive(true);
        // After 5 s, onComplete ends the step.
        Invoke("onComplete", 5);        
    }
    void onComplete()
    {
        Current.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        // Turning StarParticle off and then on activates it freshly even if it was already active.
        StarParticle.SetActive(true);
        Current.GetComponent<Animator>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));  
        iTween.MoveTo(EcgMachine, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear)); 
        iTween.MoveTo(BpMachine, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));       
        // Removing this component stops all further mouse handling on the object.
        Destroy(gameObject.GetComponent<DragStetho>());
    }
}
