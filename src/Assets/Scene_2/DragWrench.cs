/*
 * Runs the wrench step. Dragging the wrench onto Pointer snaps it to the first screw and starts
 * the sound and a rocking rotation. An Invoke chain then moves the wrench to three more screw
 * positions, 3 s apart. onComplete finally stops the rotation, sends the wrench and Retracter off
 * to x -8, and brings Pin to x 0. iscollide and isDrag stop the mouse callbacks once the hit
 * happens, and the rest of the step runs from the timers.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragWrench : MonoBehaviour {

	private UnityEngine.Vector3 screenPoint;
	private UnityEngine.Vector3 offset;
    
    public GameObject Pointer;
    public GameObject Pin;
    public GameObject Retracter;
	public GameObject StarParticle;



    private bool iscollide;
    private bool isDrag;       
    
    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            // Pointer is placed at the first screw position, the same point the wrench snaps to on
            // a hit.
            Pointer.transform.position = new Vector3(-0.15f, 2.07f, 0);
            Pointer.SetActive(true);
            // The wrench is enlarged to 1.2 while held. Both release and a hit restore scale 1.
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .2f));
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }
    
	void OnMouseUp()
    {
        if (!iscollide)
        {
            // A release before the hit tweens the wrench back to its rest spot in 0.2 s and
            // restarts its idle Animator.
            iTween.MoveTo(gameObject, new Vector3(-0.1751425f, -3.81f, 0), 0.2f);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .2f));
            gameObject.GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    void OnMouseDrag()
    {

        if(isDrag == true)
        {
            return;
        }
    
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // This hit test uses the wrench's own collider against Pointer.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            GetComponent<AudioSource>().enabled = true;
            isDrag = true;
            iscollide = true;

            Pointer.SetActive(false);
            Debug.Log("collide");
            gameObject.transform.position = new Vector3(-0.15f, 2.07f, 0);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .2f));
                // StartRotation begins the chain MoveToSecondScrew, MoveToThirdScrew,
                // MoveToFourthScrew, onComplete, with 3 s between steps, about 12 s in all.
                StartRotation();            
        }
    }

    public void MoveToSecondScrew()
    {
        gameObject.transform.position = new Vector3(-0.15f, 1.61f, 0);
         Invoke("MoveToThirdScrew", 3);
    }
    public void MoveToThirdScrew()
    {
        gameObject.transform.position = new Vector3(-0.66f, 2.07f, 0);
         Invoke("MoveToFourthScrew", 3);
    }
    public void MoveToFourthScrew()
    {
        gameObject.transform.position = new Vector3(-0.66f, 1.61f, 0);
        Invoke("onComplete", 3);
    }
    public void StartRotation()
    {
        // The pingPong loop rocks the wrench to z 20 and back in 0.5 s halves and keeps going
        // through the position jumps until onComplete stops it.
        iTween.RotateTo(gameObject, iTween.Hash("z", 20f, "time", .5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));  
        Invoke("MoveToSecondScrew", 3);            
    }
    void onComplete()
    {
        GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // Only RotateTo tweens are stopped, so the MoveTo calls that follow still run.
        iTween.Stop(gameObject, "RotateTo");
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));       
        iTween.MoveTo(Retracter, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));      
        iTween.MoveTo(Pin, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));                
        Destroy(gameObject.GetComponent<DragThermometer>());
    }
}
