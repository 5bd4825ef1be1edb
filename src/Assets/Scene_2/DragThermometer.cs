/*
 * Runs the thermometer drag step. Pressing shows the Pointer target and resets the scale, and
 * dragging makes the thermometer follow the cursor. Once ThermoCollider overlaps Pointer, the
 * thermometer snaps into place and ThermoAnim is shown. After 3 s the thermometer slides off while
 * StethoScop slides in. iscollide blocks press and release after the hit, and isDrag stops drag
 * movement.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragThermometer : MonoBehaviour {

	private UnityEngine.Vector3 screenPoint;
	private UnityEngine.Vector3 offset;

    public GameObject ThermoCollider;
    public GameObject ThermoAnim;
    public GameObject Pointer;  
    public GameObject StethoScop;
	public GameObject StarParticle;

    private bool isDrag;
    private bool iscollide;
    
        
    
    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            // offset keeps the grab point under the cursor while OnMouseDrag moves the object.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            Pointer.transform.position = new Vector3(-0.06f, 2.01f, 0);
            // The scale is forced to 1 on pickup, and nothing in this class changes it on release.
            gameObject.transform.localScale = new Vector3(1,1,1);
            Pointer.SetActive(true);

            gameObject.GetComponent<Animator>().enabled = false;
        }
    }
    
	void OnMouseUp()
    {
        if (!iscollide)
        {
            // A release before the hit tweens the object back to its rest spot in 0.2 s and
            // restarts the idle Animator.
            iTween.MoveTo(gameObject, new Vector3(-0.1751425f, -3.81f, 0), 0.2f);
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

        // The test uses ThermoCollider, a separate object, rather than this object's own collider.
        if (ThermoCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;

            
            Pointer.SetActive(false);
            Debug.Log("collide");
            ThermoAnim.SetActive(true);
            // The object snaps to a fixed position while ThermoAnim plays, and onComplete follows
            // 3 s later.
            gameObject.transform.position = new Vector3(0.6493f, 1.65f, 0);
            Invoke("onComplete", 3);            
           
        }
    }
    void onComplete()
    {
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));  
        // Both tweens run for 1 s. The thermometer leaves toward x -8 while StethoScop moves to x
        // 0.
        iTween.MoveTo(StethoScop, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));         
        Destroy(gameObject.GetComponent<DragThermometer>());
    }
}
