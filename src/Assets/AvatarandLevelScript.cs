/*
 * Tracks the player's rank progress stored in PlayerPrefs and updates the rank screen to match.
 * Start makes sure "LevelAchieved" is at least 1 and then runs LevelFunction, which other scenes
 * also call after raising "LevelAchieved". LevelFunction first checks whether the stored target
 * was just reached; if so it shows the rank title, its badge and a timed level-up panel. It then
 * moves "TargetLevel" to the next threshold (2, 4, 6, 8, 10, 12, 18, 24, 32) and greys out the
 * badges not yet earned. The ranking popup opens only when neither the level-up panel nor the
 * profile is showing.
 */
using UnityEngine;

public class AvatarandLevelScript : MonoBehaviour {

	public GameObject Badges,PopUp,LevelUp,LevelBadges;
	/// <summary>
	/// One entry per child of Badges; each band in LevelFunction indexes this array up to
	/// Badges.transform.childCount - 1, so it needs at least that many elements.
	/// </summary>
	public GameObject[] GreyBackGrounds;
	public GameObject Profile,Contents;
	public tk2dTextMesh TargetLevel,LevelAchieved,Rank;

	// Use this for initialization
	void Start () {
	// An unset key reads as 0, so a first run starts at level 1.
	if(PlayerPrefs.GetInt("LevelAchieved") == 0)
			PlayerPrefs.SetInt("LevelAchieved",1);

		LevelFunction ();

	}

	public void LevelFunction()
	{
		// Below level 2 the first target is forced to 2, so a fresh save has a target in place
		// before the comparison that follows.
		if (PlayerPrefs.GetInt ("LevelAchieved") < 2)
			PlayerPrefs.SetInt ("TargetLevel", 2);

		// This check runs before the bands below move TargetLevel on, so it fires once per
		// threshold. Example: LevelAchieved 4 with TargetLevel 4 shows "Beginner" and badge child
		// 1, then the 4-to-6 band sets TargetLevel to 6, and the next call no longer matches.
		if(PlayerPrefs.GetInt("LevelAchieved") == PlayerPrefs.GetInt("TargetLevel"))
		{

			Debug.Log("LevelUp");
			for(int i =0; i<LevelBadges.transform.childCount; i++)
			{
				LevelBadges.transform.GetChild(i).gameObject.SetActive(false);
			}
			// GameComplete is read here before the 32 branch sets it, so the panel still shows on
			// first reaching 32; the Invoke hides it again after 3 seconds.
			if(PlayerPrefs.GetInt ("GameComplete") != 1)
			{
				LevelUp.SetActive(true);
				Invoke ("onNextClick", 3);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 2)
			{
				Rank.text = "Student";
				LevelBadges.transform.GetChild(0).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 4)
			{
				Rank.text = "Beginner";
				LevelBadges.transform.GetChild(1).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 6)
			{
				Rank.text = "Intern";
				LevelBadges.transform.GetChild(2).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 8)
			{
				Rank.text = "Junior Doctor";
				LevelBadges.transform.GetChild(3).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 10)
			{
				Rank.text = "Doctor";
				LevelBadges.transform.GetChild(4).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 12)
			{
				Rank.text = "Surgeon";
				LevelBadges.transform.GetChild(5).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 18)
			{
				Rank.text = "Sr.Surgeon";
				LevelBadges.transform.GetChild(6).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 24)
			{
				Rank.text = "Specialist";
				LevelBadges.transform.GetChild(7).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("TargetLevel") == 32)
			{
				// At 32 no band raises TargetLevel any further, so later calls come back into this
				// block each time but skip the panel.
				PlayerPrefs.SetInt("GameComplete",1);
				Rank.text = "Master";
				LevelBadges.transform.GetChild(8).gameObject.SetActive(true);
			}

		}

		// For band k (0 to 8), each band sets the next target, hides every Badges child except
		// child k, and hides the grey covers of children 0 to k. Example: LevelAchieved 5 gives
		// TargetLevel 6, hides covers 0 and 1, shows the rest, and leaves only badge child 1
		// active. LevelAchieved 1 matches no band and leaves the badges as they are.
		if(PlayerPrefs.GetInt("LevelAchieved") >= 2 && PlayerPrefs.GetInt("LevelAchieved") < 4)
		{

			PlayerPrefs.SetInt("TargetLevel",4);
			for(int i=0; i<Badges.transform.childCount;i++)
			{
				if(i == 0)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(0).gameObject.SetActive(true);


		}

		else if (PlayerPrefs.GetInt("LevelAchieved") >= 4 && PlayerPrefs.GetInt("LevelAchieved") < 6)
		{
			PlayerPrefs.SetInt("TargetLevel",6);

			for(int i = 0; i<Badges.transform.childCount; i++)
			{
				if(i < 2)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);

				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(1).gameObject.SetActive(true);

			
		}

		else if(PlayerPrefs.GetInt("LevelAchieved") >= 6 && PlayerPrefs.GetInt("LevelAchieved") < 8)
		{
			PlayerPrefs.SetInt("TargetLevel",8);
			for(int i = 0 ; i < Badges.transform.childCount; i++)
			{
				if(i < 3)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);

				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(2).gameObject.SetActive(true);
			
		}

		else if (PlayerPrefs.GetInt("LevelAchieved") >= 8 && PlayerPrefs.GetInt("LevelAchieved") < 10)
		{
			PlayerPrefs.SetInt("TargetLevel",10);
			for(int i=0; i<Badges.transform.childCount;i++)
			{
				if(i < 4)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(3).gameObject.SetActive(true);
			
		}
		else if(PlayerPrefs.GetInt("LevelAchieved") >= 10 && PlayerPrefs.GetInt("LevelAchieved") < 12)
		{
			PlayerPrefs.SetInt("TargetLevel",12);

			for(int i = 0; i<Badges.transform.childCount; i++)
			{
				if(i < 5)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(4).gameObject.SetActive(true);

			
		}
		else if(PlayerPrefs.GetInt("LevelAchieved") >= 12 && PlayerPrefs.GetInt("LevelAchieved") < 18)
		{

			PlayerPrefs.SetInt("TargetLevel",18);

			for(int i = 0; i<Badges.transform.childCount; i++)
			{
				if(i < 6)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(5).gameObject.SetActive(true);

		}
		else if(PlayerPrefs.GetInt("LevelAchieved") >= 18 && PlayerPrefs.GetInt("LevelAchieved") < 24)
		{

			PlayerPrefs.SetInt("TargetLevel",24);

			for(int i = 0; i<Badges.transform.childCount; i++)
			{
				if(i < 7)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(6).gameObject.SetActive(true);

			
		}
		else if(PlayerPrefs.GetInt("LevelAchieved") >= 24 && PlayerPrefs.GetInt("LevelAchieved") < 32)
		{

			PlayerPrefs.SetInt("TargetLevel",32);

			for(int i = 0; i<Badges.transform.childCount; i++)
			{
				if(i < 8)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(7).gameObject.SetActive(true);
		}

		else if(PlayerPrefs.GetInt("LevelAchieved") >= 32)
		{
			for(int i = 0; i<Badges.transform.childCount; i++)
			{
				if(i < 9)
				{
					GreyBackGrounds[i].SetActive(false);
				}
				else
					GreyBackGrounds[i].SetActive(true);
				Badges.transform.GetChild(i).gameObject.SetActive(false);
			}
			Badges.transform.GetChild(8).gameObject.SetActive(true);

		}

		// The shown target is always the final threshold, not the stored TargetLevel.
		TargetLevel.text = "32";
		LevelAchieved.text = PlayerPrefs.GetInt("LevelAchieved").ToString();
	}

	public void ShowRankingPopup()
	{
		// Opening is blocked while either panel is on screen; Contents is moved back to its local
		// origin each time the popup opens.
		if(!LevelUp.activeSelf && !Profile.activeSelf)
		{
			PopUp.SetActive(true);
			Contents.transform.localPosition = new Vector3(0 , 0 ,0);
		}
	}
	public void onCrossClick()
	{
		PopUp.SetActive(false);
	}
	public void onNextClick()
	{
		LevelUp.SetActive(false);
	}
	// Update is called once per frame
	void Update () {

	}
}
