/*
 * Sets up the dress-up scene for the character chosen in Tk2dGameManager and advances saved
 * progress when Next is pressed. onNextClick increases LevelAchieved in PlayerPrefs. It then
 * either waits 3.1 s and calls GoToNextLevel, or does the same work right away: it sets LevelId to
 * 1 or 5, raises GameLevel to at least 2 or 6, and loads LevelSelection.
 */
using UnityEngine;

public class DressUpScene : MonoBehaviour {

    public GameObject Chracter1;
    public GameObject Chracter2;
	// Use this for initialization
	void Start () {
        DMAD.Instance.LogEvent("DressUpScene");
        // Character 1 shows Chracter1. Any other value shows Chracter2.
        if(Tk2dGameManager.Instance.Chracter == 1)
        {
            Chracter1.SetActive(true);
            Chracter2.SetActive(false);
        }
        else
        {
            Chracter1.SetActive(false);
            Chracter2.SetActive(true);
        }
        GameObject.Find("SceneBox").GetComponent<Animator>().Play("BannerAnim", -1, 0f);
        GameObject.Find("SceneBox").transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "DressUp The Patient";
    }

    public void onbackbuttonclick()
    {
        Application.LoadLevel("LevelSelection");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onNextClick(GameObject MyButton)
    {
        // Disabling the button stops a repeat click from counting progress twice.
        MyButton.GetComponent<tk2dButton>().enabled = false;
        
        // LevelAchieved is only increased while it is below 32, so it stops at 32.
        if(PlayerPrefs.GetInt("LevelAchieved") < 32)
        PlayerPrefs.SetInt("LevelAchieved", PlayerPrefs.GetInt("LevelAchieved") + 1);
        // The delay applies only when the new count equals TargetLevel and GameComplete is not 1.
        // For example, LevelAchieved going from 4 to 5 with TargetLevel 5 waits 3.1 s.
        if(PlayerPrefs.GetInt("LevelAchieved") == PlayerPrefs.GetInt("TargetLevel") && PlayerPrefs.GetInt("GameComplete") != 1)
        {
            Invoke("GoToNextLevel", 3.1f);
        }
        else
        {
            int gamelevel = PlayerPrefs.GetInt("GameLevel");
           if(Tk2dGameManager.Instance.Chracter == 1)
            {
                Tk2dGameManager.Instance.LevelId = 1;
                // GameLevel only ever grows here: a saved 4 stays 4, while a saved 0 becomes 2.
                if (gamelevel < 2)
                    PlayerPrefs.SetInt("GameLevel", 2);
            }
            else
            {
                Tk2dGameManager.Instance.LevelId = 5;
                if (gamelevel < 6)
                    PlayerPrefs.SetInt("GameLevel", 6);   
            }
            Application.LoadLevel("LevelSelection");
        }
        // This call runs on both branches.
        GameObject.Find("Tk2dMenuFinal").GetComponent<AvatarandLevelScript>().LevelFunction();
       
       
    }

    public void GoToNextLevel()
    {
        // This matches the immediate branch of onNextClick, reached through the 3.1 s Invoke.
        int gamelevel = PlayerPrefs.GetInt("GameLevel");
        if (Tk2dGameManager.Instance.Chracter == 1)
        {
            Tk2dGameManager.Instance.LevelId = 1;
            if (gamelevel < 2)
                PlayerPrefs.SetInt("GameLevel", 2);
        }
        else
        {
            Tk2dGameManager.Instance.LevelId = 5;
            if (gamelevel < 6)
                PlayerPrefs.SetInt("GameLevel", 6);
        }
        Application.LoadLevel("LevelSelection");
    }
}
