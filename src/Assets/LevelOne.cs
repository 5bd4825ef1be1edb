/*
 * Runs the cleaning mini-game. Clicking the spray or the vacuum turns on its drag flag and
 * collider, and also the particles for the spray. While the left mouse button is held, Update
 * moves the active tool to the pointer. Start zeroes the shared dirt and food counters that the
 * tool colliders count against, and changeScene records the selected stage and loads the
 * "HappyFace" scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CleaningGame : MonoBehaviour {

	public Canvas myCanvas;
	private Vector2 pos;

	public ParticleSystem sceneEndParticles;
	public GameObject bg;

	/// <summary>
	/// these variables for the cleaning scene
	/// </summary>
	public GameObject Spray,Vaccum,NextButton;
	public ParticleSystem SprayParticle;
	public bool SprayDrag;
	public bool VaccumDrag;

	public GameObject DirtyFood1;
	public GameObject DirtyFood2;
	public GameObject DirtyFood3;
	public GameObject DirtyFood4;
	public GameObject DirtyFood5;
	public GameObject DirtyFood6;
	public GameObject DirtyFood7;


	public Vector2 aPosition1 = new Vector2(3, 3);	// Create Vector2.
	// Use this for initialization
	void Start () {
		GameManager.Instance.dirtCount = 0;
		GameManager.Instance.foodCount = 0;
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButton(0))
		{
			// The spray takes precedence when both flags are set.
			if(SprayDrag){
				// Converts the screen mouse position to a point local to the canvas rect, using
				// the canvas camera, and then back to world space for the tool's position.
				RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
				Spray.transform.position = myCanvas.transform.TransformPoint(pos);
			}
			else if(VaccumDrag){
				RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
				Vaccum.transform.position = myCanvas.transform.TransformPoint(pos);
			}
		}
	}

	public void EnableDirtyFoodAnimator(){
			DirtyFood1.GetComponent<Animator> ().enabled = true;
			DirtyFood2.GetComponent<Animator> ().enabled = true;
			DirtyFood3.GetComponent<Animator> ().enabled = true;
			DirtyFood4.GetComponent<Animator> ().enabled = true;
			DirtyFood5.GetComponent<Animator> ().enabled = true;
			DirtyFood6.GetComponent<Animator> ().enabled = true;
			DirtyFood7.GetComponent<Animator> ().enabled = true;
	}

	public void SprayClicked(){
		// The guard makes repeated clicks do nothing, so the particles are not restarted.
		if ( !SprayDrag ) {
			SprayDrag = true;
			Spray.GetComponent<Animator> ().enabled = false;
			SprayParticle.Play ();
			Spray.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	public void VaccumClicked(){
		if ( !VaccumDrag ) {
			VaccumDrag = true;
			Vaccum.GetComponent<Animator> ().enabled = false;
			Vaccum.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	

	public void changeScene(){
		// Copies SaveplayerPrefs into StageSelected and saves it as "stagesUnlocked"; for
		// character 1, GameLevel is only raised to 5, never lowered.
		GameManager.Instance.StageSelected = GameManager.Instance.SaveplayerPrefs;

		PlayerPrefs.SetInt ("stagesUnlocked" , GameManager.Instance.StageSelected);
		if (Tk2dGameManager.Instance.Chracter == 1) {
			Tk2dGameManager.Instance.LevelId = 4;
			if (PlayerPrefs.GetInt ("GameLevel") < 5) {
				PlayerPrefs.SetInt ("GameLevel", 5);
			}
		}
		Application.LoadLevel ("HappyFace");
	}

	public void PreviousScene(){
		Application.LoadLevel ("LevelSelection");
	}
}
