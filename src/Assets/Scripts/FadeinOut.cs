/*
 * Makes a tk2dSprite's alpha pulse. While isFadein is set, alpha drops by Speed each frame until
 * it is below 0.01. isFadeOut then raises it until it is above 0.99, and the two flags keep
 * swapping.
 */
using UnityEngine;

public class FadeinOut : MonoBehaviour {
    /// <summary>
    /// The cycle starts in the lowering phase, so a sprite at full alpha first fades down.
    /// </summary>
    private bool isFadein = true;
    private bool isFadeOut;
    public float Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Speed is applied per frame, so the cycle length depends on frame rate. With Speed 0.02,
        // each half of the cycle takes about 50 frames.
        if(isFadein)
        {
            gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a - Speed);
            if (gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
            {
                isFadein = false;
                isFadeOut = true;
            }
        }
        if (isFadeOut)
        {
            gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a + Speed);
            if (gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
            {
                isFadein = true;
                isFadeOut = false;
            }
        }
	}
}
