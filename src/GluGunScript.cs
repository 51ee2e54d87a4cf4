/*
 * Runs a glue step in which pressing tilts the object, shows Wounds and Pointer and stops ScaleTo,
 * and dragging moves it with the press offset. When WoundCollider overlaps Pointer's collider, the
 * object snaps beside GluEffect and GluEffect scales up over 1.5 seconds. The onComplete coroutine
 * then starts. After 1.5 seconds more it enables GluEffect's tk2dButton, shows StarPart and slides
 * the object off. From contact onward, isDrag blocks drags and iscollide blocks press and release
 * handling.
 */
using UnityEngine;
using System.Collections;

public class GluGunScript : MonoBehaviour {
	public GameObject Pointer;
	public GameObject GluEffect;
	public GameObject BonePlacer;
	public GameObject StarPart;
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Wounds;
	public GameObject WoundCollider;
	int count = 0;
	/// <summary>
	/// When true, OnMouseDrag returns at once.
	/// </summary>
	bool isDrag;
	/// <summary>
	/// When true, OnMouseDown and OnMouseUp do nothing.
	/// </summary>
	bool iscollide;
	

	void OnMouseDown()
	{
		if (!iscollide) {
			Wounds.SetActive(true);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 28.26f, "time", 0.2f));
			isDrag = false;
			gameObject.transform.localScale = new Vector3 (1, 1, 1);
			
			Pointer.SetActive (true);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<ScaleTo> ().enabled = false;
		}
	}
	
	void OnMouseUp()
	{
		if (!iscollide) {
			Wounds.SetActive(false);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.2f));
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			
			// Releasing before contact puts the object at a fixed world position, and the rotation
			// tween above brings its tilt back to 0.
			gameObject.transform.position = new Vector3 (0, -4.16f, 0);
		}
	}
	
	void OnMouseDrag()
	{
		if (isDrag) {
			return;
		}

		Vector3 screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 position = Camera.main.ScreenToWorldPoint(screenPoint) + offset;
		transform.position = position;

		if (WoundCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
			isDrag = true;
			iscollide = true;
			// The (0.6, 0.2) offset from GluEffect replaces the drag position set above.
			gameObject.transform.position = GluEffect.transform.position + new Vector3(0.6f, 0.2f, 0);
			iTween.ScaleTo(GluEffect, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			Pointer.SetActive(false);
			// This runs as a coroutine, so the 1.5 second wait happens across frames rather than
			// blocking this one.
			StartCoroutine(onComplete());
		}

	}

	IEnumerator OpenDrag(GameObject Pimple) {
		yield return new WaitForSeconds(1.5f);
		this.gameObject.GetComponent<AudioSource> ().enabled = false;
		Pimple.SetActive (false);
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", -90.0f, "time", 0.2f));
		this.gameObject.transform.position = new Vector3 (-0.2f, -4.01f, 0);
		iscollide = false;
		if (count == 0) {
			onComplete ();
		}

	}
	
	IEnumerator onComplete()
	{
		yield return new WaitForSeconds(1.5f);
		Pointer.SetActive (true);
		GluEffect.GetComponent<tk2dButton> ().enabled = true;
		// Both locks are set again here, keeping mouse handling off during the slide-out.
		isDrag = true;
		iscollide = true;
		StarPart.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}


}
