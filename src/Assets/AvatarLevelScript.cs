/*
 * Keeps the player's name and avatar picture in PlayerPrefs and restores them into both the
 * preview and in-game displays on Start. While the on-screen keyboard is open, OnGUI copies its
 * text into the preview name, and ChangeDP swaps the preview sprite. HidePopUp closes the popup,
 * copies both preview values to the in-game display and saves them.
 */
using UnityEngine;

public class AvatarLevelScript : MonoBehaviour {

	public GameObject DP_inGame,Dp_Preview, Avatars,PopUp,PopUp_Wall,RewardPopUp,LevelUpPopUp;
	public tk2dTextMesh Name_Preview,Name_InGame;

	private TouchScreenKeyboard keyboard;

	private int Avatar_Number;


	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetString("Saved_Name") != string.Empty)
		{
			Name_InGame.text = PlayerPrefs.GetString("Saved_Name");
			Name_Preview.text = Name_InGame.text;
		}
		// GetInt yields 0 for a missing key, so 0 is treated as no saved avatar.
		if(PlayerPrefs.GetInt("Saved_Avatar") != 0)
		{
			Avatar_Number = PlayerPrefs.GetInt("Saved_Avatar");
			Dp_Preview.GetComponent<tk2dSprite>().SetSprite( "" +Avatar_Number);
			DP_inGame.GetComponent<tk2dSprite>().SetSprite("" +Avatar_Number);
		}

	}

	void OnGUI () {
		if (keyboard != null)
		{
			Name_Preview.text = keyboard.text;
		}
	}
	private void OpeninputKeyboard()
	{
		Debug.Log ("OPEN KEYBOARD");
		keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
	}
	public void EditName()
	{
		OpeninputKeyboard();
	}
	public void ChangeDP(tk2dUIItem Obj)
	{
		// The clicked item's name must be an integer string. For example, an item named "2"
		// activates child 2 and shows sprite "3", so stored avatar numbers are one above the child
		// index.
		Avatar_Number =  int.Parse (Obj.name);
		Debug.Log ("AVATAR NUMBER IS = " +Avatar_Number);
		Avatars.transform.GetChild (Avatar_Number).gameObject.SetActive (true);
		Avatar_Number = Avatar_Number + 1;
		Dp_Preview.GetComponent<tk2dSprite> ().SetSprite ("" +Avatar_Number);
	}

	public void ShowPopUp()
	{
		Debug.Log ("coming in show pop uppppppppp");
		Debug.Log ("ShowPopUp");
		PopUp.transform.GetChild (0).GetComponent<Animator> ().enabled = true;
		PopUp.SetActive (true);
		PopUp_Wall.SetActive (true);
	}
	public void HidePopUp()
	{
		Debug.Log ("HidePopUp");
		PopUp_Wall.SetActive (false);
		PopUp.transform.GetChild (0).GetComponent<Animator> ().enabled = false;
		PopUp.transform.GetChild (0).transform.localScale = new Vector3 (1.0f, 1.0f , 1.0f); 
		PopUp.SetActive (false);

		DP_inGame.GetComponent<tk2dSprite>().SetSprite(""+Avatar_Number);
		Name_InGame.text = Name_Preview.text;

		PlayerPrefs.SetInt ("Saved_Avatar",Avatar_Number);
		PlayerPrefs.SetString("Saved_Name", "" +Name_InGame.text);

		Debug.Log("" +Name_InGame.text);


	}


}
