/*
 * Runs the tattoo scene for the character chosen by GameManager.Instance.tatooId. PlayStickerAnim
 * plays the sticker animation, and 1.6 s later ShowTattoo swaps it for the tattoo machine, while
 * Update fades the character's first child sprite up to full alpha. CameraFunc hides the working
 * controls, shows the frame buttons and then shows the frame 5 s later. Home and NextPatient open
 * the popup, and onYesClick records progress in the PlayerPrefs key "Level" before loading the
 * next scene.
 */
using UnityEngine;

public class TattoomakerScript : MonoBehaviour {

	public GameObject Character3,Loading2,Character4,FrameButtons,Tatoos,DepthMask,CameraButton,BackButton,Frame,tray,popup,StarPart,
	Tattoomachine,Loading,StickerAnim,StickerPointer,TatooPointer,Characters;
	bool isFade;
	// Use this for initialization
	void Start () {
		// Children of Characters are indexed by tatooId, so tatooId must be below its child count.
		Characters.transform.GetChild (GameManager.Instance.tatooId).gameObject.SetActive (true);
		Characters.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (0).gameObject.SetActive (true);
		// Character 3 needs the sticker and depth mask placed at different positions.
		if (GameManager.Instance.tatooId == 3) {
			StickerAnim.transform.position = new Vector3(0.03f,-1.28f,StickerAnim.transform.position.z);
			DepthMask.transform.position = new Vector3 (-0.35f, -0.77f, 0);
		}
		StickerAnim.GetComponent<ObjMove> ().enabled = true;
	}

	public void PlayStickerAnim(){
		// Starts the per-frame alpha fade in Update.
		isFade = true;
		StickerPointer.SetActive (false);
		StickerAnim.GetComponent<Animator> ().enabled = true;
		// ShowTattoo is invoked by name, so renaming the method silently breaks this delayed call.
		Invoke ("ShowTattoo", 1.6f);
	}

	public void ShowTattoo(){
		// Turning the particle object off and on again restarts it even if it is already active.
		StarPart.SetActive (false);
		StarPart.SetActive (true);
		StickerAnim.SetActive (false);
		Tattoomachine.SetActive (true);
		iTween.MoveTo (Tattoomachine, iTween.Hash ("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	public void onNextClick(GameObject btn){
		FrameButtons.SetActive (false);
		popup.SetActive (true);
	}

	public void onBackClick(){
		Application.LoadLevel ("LevelSelection");
	}

	public void CameraFunc(){
		Loading.SetActive (true);
		Characters.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (1).gameObject.SetActive (false);
		Characters.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (2).gameObject.SetActive (false);
		CameraButton.SetActive (false);
		BackButton.SetActive (false);
		tray.SetActive (false);
		// Both branches show FrameButtons; every id other than 5 also hides its second and third
		// children.
		if (GameManager.Instance.tatooId == 5) {
			FrameButtons.SetActive (true);
		} else {
			FrameButtons.SetActive (true);
			FrameButtons.transform.GetChild (1).gameObject.SetActive (false);
			FrameButtons.transform.GetChild (2).gameObject.SetActive (false);
		}
		Invoke ("ShowFrame",5);
	}
	public void ShowFrame(){
		Frame.SetActive (true);
	}


	public void MoreFun(){
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}

	public void RateUs(){
		Debug.Log ("RateUs");
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}

	public void onYesClick(){
		// Maps tatooId to the level it unlocks: ids 0 to 2 give tatooId+2 (id 1 gives 3), id 3
		// gives 6 and id 4 gives 8. The saved "Level" only rises. Any other id sets LevelId to 0
		// and leaves the save untouched.
		if (GameManager.Instance.tatooId >= 0 && GameManager.Instance.tatooId <= 2) {
			if(PlayerPrefs.GetInt("Level") < GameManager.Instance.tatooId+2) {
				PlayerPrefs.SetInt("Level",GameManager.Instance.tatooId+2);
			}
			GameManager.Instance.LevelId  = GameManager.Instance.tatooId+2;
		} else if (GameManager.Instance.tatooId == 3) {
			if(PlayerPrefs.GetInt("Level") < 6) {
				PlayerPrefs.SetInt("Level",6);
			}
			GameManager.Instance.LevelId  = 6;
		} else if (GameManager.Instance.tatooId == 4) {
			if(PlayerPrefs.GetInt("Level") < 8) {
				PlayerPrefs.SetInt("Level",8);
			}
			GameManager.Instance.LevelId  = 8;
		} else {
			GameManager.Instance.LevelId  = 0;
		}
		GameManager.Instance.isFirst = false;
		// isHome is set by Home, and clearing it here means a later Yes goes back to level
		// selection.
		if (GameManager.Instance.isHome) {
			GameManager.Instance.isHome = false;
			Application.LoadLevel ("MainMenu");
		} else {
			Application.LoadLevel ("LevelSelection");
		}
	}

	public void NextPatient(){
		popup.SetActive (true);
	}

	public void Home(){
		FrameButtons.SetActive (false);
		GameManager.Instance.isHome = true;
		popup.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		if (isFade) {
			// Adds 0.005 alpha per frame, so a fade from 0 reaches 1 after about 200 frames; the
			// colour is reset to white on each step.
			if (Characters.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (0).GetComponent<tk2dSprite> ().color.a < 1f) {
				Characters.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (0).GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, Characters.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (0).GetComponent<tk2dSprite> ().color.a + 0.005f);
			} else {
				isFade = false;
			}
		}
	}
}
