/*
 * Drives the surgery scene. Start logs a scene event, clears the checkup flag and replays the
 * scene banner with its caption, and removing the bottle cap turns on the picker's collider and
 * animation. onNextClick advances the stored level and returns to level selection, and
 * GoToNextLevel is the delayed form of that return.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurgeryScript : MonoBehaviour {
	public GameObject Picker,BottleCap;

	void Start () {
		DMAD.Instance.LogEvent("SurgeryScene");
		Tk2dGameManager.Instance.isCheckup = false;
		GameObject.Find("SceneBox").GetComponent<Animator>().Play("BannerAnim",-1,0);
		GameObject.Find("SceneBox").transform.GetChild(0).GetComponent<tk2dTextMesh>().text = "Do Operation";
	}
	public void onBottleCapClick()
	{
		BottleCap.SetActive (false);
		Picker.GetComponent<BoxCollider> ().enabled = true;
		Picker.GetComponent<Animator> ().enabled = true;
	}
	public void onBackClick()
	{
		Application.LoadLevel ("LevelSelection");
	}
	void Update () {
	
	}

	public void onNextClick(GameObject MyButton)
	{
		// Disabling the button keeps a second tap from counting the level twice.
		MyButton.GetComponent<tk2dButton>().enabled = false;

		// LevelAchieved is capped at 32.
		if (PlayerPrefs.GetInt ("LevelAchieved") < 32 ) {
			PlayerPrefs.SetInt ("LevelAchieved", PlayerPrefs.GetInt ("LevelAchieved") + 1);
		} 

		// On reaching the target the return is delayed by 3.1 s. The LevelFunction call below runs
		// first and shows the level-up panel, which it hides after 3 s. Example: 3 becomes 4 with
		// target 4, so the panel shows and TargetLevel moves to 6.
		if (PlayerPrefs.GetInt ("LevelAchieved") == PlayerPrefs.GetInt ("TargetLevel") && PlayerPrefs.GetInt ("GameComplete") != 1) {
			Invoke ("GoToNextLevel", 3.1f);
		}
		else {
			int lvl = PlayerPrefs.GetInt ("GameLevel");

			if (Tk2dGameManager.Instance.Chracter == 1) {
				Tk2dGameManager.Instance.LevelId = 3;
				if (lvl < 4) {
					PlayerPrefs.SetInt ("GameLevel", 4);
				}
			}
			else {
				Tk2dGameManager.Instance.LevelId = 7;
				if (lvl < 8) {
					PlayerPrefs.SetInt ("GameLevel", 8);
				}
			}
			Application.LoadLevel ("LevelSelection");
		}

		// Needs an object named "Tk2dMenuFinal" carrying AvatarandLevelScript to exist when this
		// runs.
		GameObject.Find ("Tk2dMenuFinal").GetComponent<AvatarandLevelScript> ().LevelFunction ();
	}

	public void GoToNextLevel(){
		int lvl = PlayerPrefs.GetInt ("GameLevel");
		if (Tk2dGameManager.Instance.Chracter == 1) {
			Tk2dGameManager.Instance.LevelId = 3;
			if (lvl < 4) 
			{
				PlayerPrefs.SetInt ("GameLevel", 4);

			}
		} 
		else 
		{
			Tk2dGameManager.Instance.LevelId = 7;
			if (lvl < 8) 
			{
				PlayerPrefs.SetInt ("GameLevel", 8);
				
			}
		}

		Application.LoadLevel ("LevelSelection");
	}

}
