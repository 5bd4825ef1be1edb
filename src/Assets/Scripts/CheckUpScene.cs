/*
 * Runs a checkup scene: on start it logs the scene, shows one of two character objects by the game
 * manager's character value, sets the checkup flag and plays a titled banner. Each cap-click
 * handler hides a cap and enables the collider and animator of the tool under it, so that tool
 * only becomes usable after its cap is removed. The next handler raises saved progress, then
 * returns to level selection, either after a 3.1 second delay or at once. Before returning it sets
 * a level id and a minimum saved game level that depend on the character.
 */
using UnityEngine;

public class CheckUpScene : MonoBehaviour {

	public GameObject Chracter1;
	public GameObject Chracter2;
	public GameObject BottleCap;
	public GameObject Injection;
	public GameObject DBcap;
	public GameObject Picker;

	void Start () {
		DMAD.Instance.LogEvent ("CheckUpScene");
		if(Tk2dGameManager.Instance.Chracter==1)
		{
			Chracter1.SetActive(true);
			Chracter2.SetActive(false);
		}
		else
		{
			Chracter2.SetActive(true);
			Chracter1.SetActive(false);
		}
		Tk2dGameManager.Instance.isCheckup = true; 
		GameObject.Find("SceneBox").GetComponent<Animator>().Play ("BannerAnim" , -1 , 0 );
		GameObject.Find("SceneBox").transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "Checkup Patient";
	
	}

	public void onBackClick()
	{
		Application.LoadLevel("LevelSelection");
	}
	
	public void onBottleCapClick()
	{
		BottleCap.SetActive(false);
		Injection.GetComponent<BoxCollider>().enabled = true;
		Injection.GetComponent<Animator>().enabled = true;
	}
	public void onDBCapClick()
	{
		DBcap.SetActive(false);
		Picker.GetComponent<BoxCollider>().enabled = true;
		Picker.GetComponent<Animator>().enabled = true;
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void onNextClick(GameObject MyButton) {
	
		MyButton.GetComponent<tk2dButton>().enabled = false;
		
		// Progress stops at 32; once there, it stays unchanged, so the target comparison below
		// sees 32.
		if(PlayerPrefs.GetInt("LevelAchieved")<32)
		{
			PlayerPrefs.SetInt("LevelAchieved",PlayerPrefs.GetInt("LevelAchieved")+1);
		}

		// Reaching the target before the game is complete delays the return by 3.1 seconds, and
		// GoToNextLevel then does the same work as the else branch.
		if(PlayerPrefs.GetInt("LevelAchieved")==PlayerPrefs.GetInt("TargetLevel")&&PlayerPrefs.GetInt("GameComplete")!=1)
		{
			Invoke("GoToNextLevel", 3.1f);
		}
		else
		{
			if (Tk2dGameManager.Instance.Chracter == 1) {
				Tk2dGameManager.Instance.LevelId = 2;
				int gamelevel = PlayerPrefs.GetInt ("GameLevel");
				if (gamelevel < 3) {
					PlayerPrefs.SetInt ("GameLevel", 3);
				}
			} else {	
				Tk2dGameManager.Instance.LevelId = 6;
				int gamelevel = PlayerPrefs.GetInt ("GameLevel");
				if (gamelevel < 7) {
					PlayerPrefs.SetInt ("GameLevel", 7);
				}
			}
			
			Application.LoadLevel ("LevelSelection");
		}
		GameObject.Find("Tk2dMenuFinal").GetComponent<AvatarandLevelScript>().LevelFunction();
	}

	public void GoToNextLevel()
	{
		
		if (Tk2dGameManager.Instance.Chracter == 1) {
			Tk2dGameManager.Instance.LevelId = 2;
			int gamelevel = PlayerPrefs.GetInt ("GameLevel");
			if (gamelevel < 3) {
				PlayerPrefs.SetInt ("GameLevel", 3);
			}
		} else {	
			Tk2dGameManager.Instance.LevelId = 6;
			int gamelevel = PlayerPrefs.GetInt ("GameLevel");
			if (gamelevel < 7) {
				PlayerPrefs.SetInt ("GameLevel", 7);
			}
		}
		
		Application.LoadLevel ("LevelSelection");
	}
	}
