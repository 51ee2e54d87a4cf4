/*
 * Runs a treatment scene for the character picked by tatooId; Start activates it and moves
 * ToolEffects for ids 1, 2, 4 and 5. ShowEffect swaps the tube effect for steam drops, and 0.5 s
 * later AnimateClock starts the clock and sets isFading. Update then fades the drops, stops the
 * clock sound and invokes onComplete, which brings in SkinPolish and slides the clock away.
 * onNextClick saves progress and loads level selection.
 */
using UnityEngine;

public class TreatMentScript : MonoBehaviour {
	public GameObject StarParticle,SkinPolish,pointer,SteamDrops,TubeEffect,Clock,ToolEffects,Chracters,Loading;
	bool isFading;
	// Use this for initialization
	void Start () {
		Chracters.transform.GetChild (GameManager.Instance.tatooId).gameObject.SetActive (true);
		if (GameManager.Instance.tatooId == 1) {
			ToolEffects.transform.position = new Vector3(-0.28f,-2.61f,0f);
		} else if (GameManager.Instance.tatooId == 2 || GameManager.Instance.tatooId == 5) {
			ToolEffects.transform.position = new Vector3(-0.35f,-2.69f,0f);
		}
		// Ids 0 and 3 keep the scene position of ToolEffects.
		if (GameManager.Instance.tatooId == 4) {
			ToolEffects.transform.position = new Vector3(-0.03f,-3.12f,0f);
		}
	}

	public void onNextClick(){
		// Same mapping as the tattoo scene: ids 0 to 2 unlock tatooId+2, id 3 unlocks 6 and id 4
		// unlocks 8. The saved level only rises, and other ids leave LevelId unchanged.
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
		}
		GameManager.Instance.isFirst = false;
		Application.LoadLevel ("LevelSelection");
	}

	public void onBackClick(){
		Application.LoadLevel ("LevelSelection");
	}

	public void ShowEffect(){
		TubeEffect.SetActive (false);
		pointer.SetActive (false);
		SteamDrops.SetActive (true);
		Invoke ("AnimateClock",0.5f);
	}

	public void AnimateClock(){
		Clock.SetActive (true);
		Clock.GetComponent<AudioSource> ().enabled = true;
		// This enables the Animator on the clock's first child; the one on Clock itself is enabled
		// only after the drops fade.
		Clock.transform.GetChild (0).GetComponent<Animator> ().enabled = true;
		isFading = true;
	}
	// Update is called once per frame
	void Update () {
		if (isFading) {
			if (SteamDrops.GetComponent<tk2dSprite> ().color.a > 0f) {
				// With a step of 0.0055 per frame, a fade from alpha 1 takes about 182 frames.
				SteamDrops.GetComponent<tk2dSprite> ().color = new Color(1f,1f,1f,SteamDrops.GetComponent<tk2dSprite> ().color.a-0.0055f);
			} else {
				isFading = false;
				Clock.GetComponent<AudioSource> ().enabled = false;
				Clock.GetComponent<Animator> ().enabled = true;
				// onComplete is invoked by name, so renaming it breaks this delayed call.
				Invoke("onComplete",0.5f);
			}
		}
	}

	void onComplete(){
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		SkinPolish.SetActive (true);
		iTween.MoveTo(SkinPolish, iTween.Hash ("x", -0.09f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(Clock, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
}
