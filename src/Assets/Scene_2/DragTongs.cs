/*
 * Runs a multi-stage cotton task. Dragging the tongs over Cotton picks it up, which shows CCotton.
 * Holding CCotton inside Bowl fades MCotton in. Once MCotton is opaque, holding CCotton over
 * CottonEffect fades that in until the task ends and Scalpel slides in. Progress is kept in
 * renderer state and sprite alpha, not in fields, so each drag frame re-checks every stage in
 * order. Bowl's y position selects the tilt used on pickup and the rest pose used on release,
 * because Bowl tweens down to y -8 when MCotton becomes opaque.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTongs : MonoBehaviour {

	private UnityEngine.Vector3 screenPoint;
	private UnityEngine.Vector3 offset;

    public GameObject CCotton;
    public GameObject MCotton;
    public GameObject Pointer;
    public GameObject Cotton;
    public GameObject Bowl;
    public GameObject Scalpel;
    public GameObject CottonEffect;
	public GameObject StarParticle;

    private bool isDrag;
    private bool iscollide;
    
        
    
    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

            Pointer.transform.position = new Vector3(-0.06f, 1.61f, 0);
            // While Bowl is still at y -3.8 or above, the pickup tilt is 100°. After Bowl has
            // tweened down toward y -8, the tilt is 70°.
            if(Bowl.transform.position.y >= -3.8)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 100f, "time", .5f));  
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 70f, "time", .5f));  
            }
            // The tongs grow to full size while held, and release shrinks them back to 0.7.
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .5f));  
           
            gameObject.GetComponent<Animator>().enabled = false;
            Cotton.GetComponent<Animator>().enabled = false;
        }
    }
    
	void OnMouseUp()
    {
        if (!iscollide)
        {
            // The rest pose also depends on Bowl. While Bowl is up, the tongs rest upright at (2,
            // -3.21). Once Bowl has dropped, they rest at (0, -3.8) rotated 90°.
            if (Bowl.transform.position.y >= -3.8)
            {                
                iTween.MoveTo(gameObject, new Vector3(2, -3.21f, 0), 0.2f);
                iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", .5f));
            }
            else
            {
                iTween.MoveTo(gameObject, new Vector3(0, -3.8f, 0), 0.2f);
                iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", .5f));  
            }
            gameObject.GetComponent<Animator>().enabled = true;
            iTween.ScaleTo(gameObject, iTween.Hash("x", .7f, "y", .7f, "time", .5f)); 
            Cotton.GetComponent<Animator>().enabled = false;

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

        // Touching Cotton transfers it: the loose Cotton is deactivated and the held CCotton is
        // shown.
        if (CCotton.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds))
        {            
            CCotton.GetComponent<MeshRenderer>().enabled = true;
            Cotton.SetActive(false);
        }
        // CCotton's enabled renderer is the signal that cotton is being held.
        if (CCotton.GetComponent<MeshRenderer>().enabled == true)
        {
            if (CCotton.GetComponent<BoxCollider>().bounds.Intersects(Bowl.GetComponent<BoxCollider>().bounds))
            {
                MCotton.SetActive(true);
                if (MCotton.GetComponent<tk2dSprite>().color.a < 1)
                {
                    GetComponent<AudioSource>().enabled = true;
                    // Each drag frame inside Bowl adds 0.02 alpha, so going from 0 to 1 takes
                    // about 50 frames of contact. The audio is enabled only while this fade runs.
                    MCotton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, MCotton.GetComponent<tk2dSprite>().color.a + 0.02f);
                    
                }
                else
                {      
                    GetComponent<AudioSource>().enabled = false;                      
                    // Moving Bowl down to y -8 also flips the Bowl-height branches in OnMouseDown
                    // and OnMouseUp.
                    iTween.MoveTo(Bowl, iTween.Hash("y", -8f, "time", 1f, "easetype", iTween.EaseType.linear));                    
                }
            }
        }
        // Only an opaque MCotton unlocks the CottonEffect stage.
        if (MCotton.GetComponent<tk2dSprite>().color.a >= 1)
        {
            if (CCotton.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
            {
                CottonEffect.GetComponent<AudioSource>().enabled = true;
                if (CottonEffect.GetComponent<tk2dSprite>().color.a < 1)
                {
                   // At 0.005 per frame, CottonEffect needs about 200 drag frames of contact to
                   // reach full alpha.
                   CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.005f);
                }
                else
                {
                    CottonEffect.GetComponent<AudioSource>().enabled = false; 
                    // Setting both flags blocks further drag, press and release before onComplete
                    // runs.
                    isDrag = true;
                    iscollide = true;
                    onComplete();
                }
            }
        }
    }

    void onComplete()
    {
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        CottonEffect.SetActive(false);
        
        // The tongs slide out to x -8 while Scalpel slides in to x 0, both over 1 s.
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));  
        iTween.MoveTo(Scalpel, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));         
        Destroy(gameObject.GetComponent<DragThermometer>());
    }
}
