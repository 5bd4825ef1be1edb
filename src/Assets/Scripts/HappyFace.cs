/*
 * Shows the closing scene for the current character. Character 1 gets the NextPatient button,
 * while any other character gets Home, Rate and MoreFun instead. Next opens a popup whose Yes
 * loads LevelSelection, and Escape closes that popup.
 */
using UnityEngine;

public class HappyFace : MonoBehaviour {

    public GameObject NextSurgeryPopup;
    public GameObject Chracter1;
    public GameObject Chracter2;
    public GameObject NextPatient;
    public GameObject HomeButton;
    public GameObject Rate;
    public GameObject MoreFun;

	// Use this for initialization
	void Start () {
        DMAD.Instance.LogEvent("HappyFaceScene");
        AdsCalling.Instance.ShowCrossPromotion();
        // SceneBox is looked up by name. Its banner animation restarts from time 0 and its first
        // child's text is replaced.
        GameObject.Find("SceneBox").GetComponent<Animator>().Play("BannerAnim", -1, 0f);
        GameObject.Find("SceneBox").transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "HappyFace";
        if (Tk2dGameManager.Instance.Chracter == 1)
        {
            Chracter1.SetActive(true);
            Chracter2.SetActive(false);
            NextPatient.SetActive(true);
            HomeButton.SetActive(false);
            Rate.SetActive(false);
            MoreFun.SetActive(false);
        }
        else
        {
            Chracter2.SetActive(true);
            Chracter1.SetActive(false);
            NextPatient.SetActive(false);
            HomeButton.SetActive(true);
            Rate.SetActive(true);
            MoreFun.SetActive(true);
        }
	}
    public void onNextClick()
    {
        NextSurgeryPopup.SetActive(true);
    }

    public void Yes()
    {
        Application.LoadLevel("LevelSelection");
    }

    public void onHomeClick()
    {
        Application.LoadLevel("MainMenu");
    }

    public void onRateUsClick()
    {
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }

    public void onMoreFunClick()
    {
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {            
            // Escape only hides the popup and never leaves the scene.
            NextSurgeryPopup.SetActive(false);
        }
    }
}
