/*
 * Runs a steam step in which the player drags this object until its SteamCollider overlaps
 * SteamDrops, and each drag frame of overlap raises the drops' alpha until it reaches 1. At that
 * point this object and Clock slide left, and iTween calls AnimateClock by name when Clock
 * arrives, which starts the clock and turns on fading. Update then lowers the drops' alpha and the
 * chosen tattoo sprite's alpha each frame. Once the drops are invisible it destroys them and
 * schedules onComplete, which shows the reward objects, slides everything off and removes this
 * component.
 */
using UnityEngine;

public class DragSteamGun : MonoBehaviour
{
	private Vector3 screenPoint;
	/// <summary>
	/// Gap between the object and the mouse's world point at press time, added back during drags so
	/// the object keeps its grip point instead of snapping its centre to the cursor.
	/// </summary>
	private Vector3 offset;
	public GameObject SteamDrops;
	public GameObject SteamCollider;
	public GameObject Clock;
	public GameObject Pointer;
	public GameObject StarParticle;
	public GameObject Tatoo;
	public GameObject Baloons;
	public GameObject NextButton;
	/// <summary>
	/// Set once the steam is full, after which all three mouse handlers do nothing.
	/// </summary>
	bool isDone;
	/// <summary>
	/// Set by AnimateClock and cleared by Update once the drops reach zero alpha; it gates the
	/// fade-out loop.
	/// </summary>
	bool isFading;

	void OnMouseDown()
	{
		if (!isDone) {
		
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			
			// The ScaleTo component is stopped and scale forced to 1 while held, so the object is
			// dragged at normal size; OnMouseUp turns ScaleTo back on.
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			
			gameObject.transform.GetChild (0).gameObject.SetActive (true);
			gameObject.transform.localScale = new Vector3 (1, 1, 1);

			Pointer.SetActive (true);
			gameObject.GetComponent<AudioSource> ().enabled = true;
		}
	}
	
	void OnMouseUp()
	{
		if (!isDone) {
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			// Releasing before the steam is full sends the object back to its rest point over 0.2
			// seconds.
			iTween.MoveTo (gameObject, new Vector3 (0, -3.17f, 0), 0.2f);
			gameObject.GetComponent<AudioSource> ().enabled = false;
			Pointer.SetActive (false);
		}
	}
	
	void OnMouseDrag()
	{
		if (isDone) {
			return;
		}

		Vector3 screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 position = Camera.main.ScreenToWorldPoint(screenPoint) + offset;
		transform.position = position;

		if (SteamCollider.GetComponent<BoxCollider> ().bounds.Intersects (SteamDrops.GetComponent<BoxCollider> ().bounds)) {

			Pointer.SetActive (false);

			// Alpha rises by 0.005 per drag frame of overlap, so from 0 it takes 200 such frames
			// to reach 1; frames dragged elsewhere add nothing, and RGB is always forced to white.
			if (SteamDrops.GetComponent<tk2dSprite> ().color.a < 1) {
				SteamDrops.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, SteamDrops.GetComponent<tk2dSprite> ().color.a + 0.005f);
			} else {
				gameObject.GetComponent<AudioSource> ().enabled = false;
				// Only x is animated, so both objects keep their y and z; Clock's arrival calls
				// AnimateClock by its string name, so renaming that method breaks the chain.
				iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (Clock, iTween.Hash ("x", -2.04f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "AnimateClock"));

				isDone = true;
			}


		}
	}

	public void AnimateClock()
	{
		Clock.GetComponent<AudioSource> ().enabled = true;
		Clock.transform.GetChild (0).GetComponent<Animator> ().enabled = true;
		isFading = true;
	}

	void Update()
	{
		if (isFading) {
			// Drops lose 0.0055 alpha per frame, so from 1 this takes about 182 frames; the tattoo
			// loses 0.002 per frame over that span, so from 1 it ends near 0.64.
			if (SteamDrops.GetComponent<tk2dSprite> ().color.a > 0) {

				SteamDrops.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, SteamDrops.GetComponent<tk2dSprite> ().color.a - 0.0055f);
				// The tattoo sprite is the first child of the Tatoo child picked by tatooId, so
				// Tatoo needs more than tatooId children.
				Tatoo.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (0).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Tatoo.transform.GetChild (GameManager.Instance.tatooId).transform.GetChild (0).GetComponent<tk2dSprite> ().color.a - 0.002f);

			} else {


				isFading = false;

				Clock.GetComponent<AudioSource> ().enabled = false;
				Clock.GetComponent<Animator> ().enabled = true;
				Destroy (SteamDrops);

				// The reward runs 0.5 seconds later, called through Invoke by name.
				Invoke ("onComplete", 0.5f);

			}
		}

	}

	void onComplete()
	{
		StarParticle.SetActive (false);
		// Turning the star object off and on again sends it through a fresh disable and enable
		// even if it was already active.
		StarParticle.SetActive (true);
		Baloons.SetActive (true);
		NextButton.SetActive (true);

		iTween.MoveTo (Clock, iTween.Hash ("x", -8.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Only this component is removed, which stops further mouse and Update handling while the
		// object stays in place for its slide-out tween.
		Destroy (gameObject.GetComponent<DragSteamGun> ());
	}


}
