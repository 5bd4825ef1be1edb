/*
 * Builds the stage menu from saved progress. The first GameLevel buttons are enabled with their
 * locks hidden, and a Shadow marker is placed on one button. Each stage handler logs a Firebase
 * event, sets Chracter to 1 for stages 1 to 4 or to 2 for stages 5 to 8, and loads that stage's
 * scene. GameManager.Instance.isFromMain skips the interstitial once; Yes sets it before going to
 * MainMenu.
 */
using UnityEngine;
using Firebase.Analytics;
public class LevelSelection : MonoBehaviour {

    public GameObject BackPopup;
    public GameObject Buttons;
    public GameObject Locks;
    public GameObject Shadow;
    private int GameLevel;
	// Use this for initialization
	void Start () {
        DMAD.Instance.LogEvent("LevelSelection");
        // The flag is cleared right after this check, so only one visit skips the ad.
        if(!GameManager.Instance.isFromMain)
        AdsCalling.Instance.ShowInterstitial();
        GameManager.Instance.isFromMain = false;
        GameLevel = PlayerPrefs.GetInt("GameLevel");
        // Buttons and Locks children are matched by index, so GameLevel 3 unlocks children 0 to 2.
        // GameLevel must not exceed either parent's child count.
        for (int i = 0; i < GameLevel; i++)
        {
            Buttons.transform.GetChild(i).GetComponent<tk2dButton>().enabled = true;
            Locks.transform.GetChild(i).gameObject.SetActive(false);
        }
        if(GameLevel > 0)
        {
            // The marker goes on the highest unlocked button, for example child 2 when GameLevel
            // is 3.
            Shadow.transform.position = Buttons.transform.GetChild(GameLevel - 1).transform.position;
        }
        if (Tk2dGameManager.Instance.LevelId != 0)
        {
            // A nonzero LevelId overrides that and points the marker at child LevelId.
            // DressUpScene sets it to 1 or 5.
            Shadow.transform.position = Buttons.transform.GetChild(Tk2dGameManager.Instance.LevelId).transform.position;
        }
        GameObject.Find("SceneBox").GetComponent<Animator>().Play("BannerAnim", -1, 0f);
        GameObject.Find("SceneBox").transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "Select Stage";
	}

    public void onLevel1Click()
    {
        FirebaseAnalytics.LogEvent("Dressupcharacetr1");
        Tk2dGameManager.Instance.Chracter = 1;        
        Application.LoadLevel("DressUp");        
    }
    public void onLevel2Click()
    {
        FirebaseAnalytics.LogEvent("ChackUpPatient1");
        Tk2dGameManager.Instance.Chracter = 1;
        Application.LoadLevel("WristCheckUp");
    }
    public void onLevel3Click()
    {
        FirebaseAnalytics.LogEvent("SurgeryScenePatient1");
        Tk2dGameManager.Instance.Chracter = 1;
        Application.LoadLevel("SurgeryScene");
    }
    public void onLevel4Click()
    {
        FirebaseAnalytics.LogEvent("MiniGame");
        Tk2dGameManager.Instance.Chracter = 1;
        Application.LoadLevel("MiniGame");
    }
    public void onLevel5Click()
    {
        FirebaseAnalytics.LogEvent("Dressupcharacetr2");
        Tk2dGameManager.Instance.Chracter = 2;
       Application.LoadLevel("DressUp");
    }
    public void onLevel6Click()
    {
        FirebaseAnalytics.LogEvent("ChackUpPatient2");
        Tk2dGameManager.Instance.Chracter = 2;
        Application.LoadLevel("WristCheckUp");
    }
    public void onLevel7Click()
    {
        FirebaseAnalytics.LogEvent("SurgeryScenePatient2");
        Tk2dGameManager.Instance.Chracter = 2;
        Application.LoadLevel("SurgeryScene");
    }
    public void onLevel8Click()
    {
        FirebaseAnalytics.LogEvent("MiniGame");
        Tk2dGameManager.Instance.Chracter = 2;
        Application.LoadLevel("MiniGame");
    }
    public void onHomeClick()
    {
        BackPopup.SetActive(true);
    }

    public void Yes()
    {
        FirebaseAnalytics.LogEvent("HOmeClicked");
        // Setting this makes the next LevelSelection Start skip the interstitial.
        GameManager.Instance.isFromMain = true;
        Application.LoadLevel("MainMenu");
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {           
            // Escape only hides BackPopup.
            BackPopup.SetActive(false);
        }
    }
}
