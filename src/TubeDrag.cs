/*
 * Lets the player drag a tube onto pimples one at a time. During a drag, pimpleCollider is tested
 * against each active child of pimples; on overlap the tube snaps onto that pimple and isDrag and
 * iscollide lock input. Over 2 s the pimple shrinks while the tube's second child grows, then
 * OpenDrag hides the pimple, returns the tube and unlocks it. Once count equals the pimple count,
 * onComplete slides the tube away and shows the next button, whose handler brings in Patchremover.
 */
using UnityEngine;
using System.Collections;

public class TubeDrag : MonoBehaviour {
	public GameObject StarPart;
	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject pimples,pimpleCollider,Patchremover,nextbutton;
	private int count;
	/// <summary>
	/// isDrag blocks OnMouseDrag; iscollide blocks press and release while a pimple is being
	/// treated or after completion.
	/// </summary>
	private bool isDrag,iscollide;
	void OnMouseDown(){
		if (!iscollide) {
			// Cleared on each press because OpenDrag resets only iscollide.
			isDrag = false;
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			gameObject.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			iTween.RotateTo (gameObject, new Vector3 (0f, 0f, -20f), 0.2f);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		}
	}

	void OnMouseUp(){
		if (!iscollide) {
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			iTween.RotateTo (gameObject, new Vector3 (0f, 0f, 0f), 0.2f);
			// Release snaps the tube back to the same rest position OpenDrag uses.
			gameObject.transform.position = new Vector3 (-1.65f, -4.33f, 0);
		}
	}

	void OnMouseDrag(){
		if (isDrag) {
			return;
		}
		var curScreenPoint = new Vector3 (Input.mousePosition.x , Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		for (int i= 0; i < pimples.transform.childCount; i++) {
			if (pimples.transform.GetChild (i).gameObject.activeSelf) {
				if (pimpleCollider.GetComponent<BoxCollider> ().bounds.Intersects (pimples.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
					gameObject.GetComponent<AudioSource> ().enabled = true;
					isDrag = true;
					iscollide = true;
					pimples.transform.GetChild (i).transform.GetChild (0).gameObject.SetActive (false);
					transform.gameObject.transform.position = pimples.transform.GetChild (i).transform.position;
					iTween.ScaleTo (pimples.transform.GetChild (i).gameObject, iTween.Hash ("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (gameObject.transform.GetChild (1).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
					// Completion needs count to reach the child count of pimples.
					count = count+1;
					// The string form of StartCoroutine passes the pimple as the single argument.
					StartCoroutine("OpenDrag",pimples.transform.GetChild (i).gameObject);
				}
			}
		}
	}

	IEnumerator OpenDrag(GameObject Pimple){
		yield return new WaitForSeconds (2f);
		gameObject.GetComponent<ScaleTo> ().enabled = true;
		// Collapses the second child's x scale to 0 so it can grow again on the next pimple.
		gameObject.transform.GetChild (1).gameObject.transform.localScale = new Vector3 (0f, 1f, 1f);
		gameObject.GetComponent<AudioSource> ().enabled = false;
		Pimple.SetActive (false);
		gameObject.transform.position = new Vector3 (-1.65f, -4.33f, 0);
		iTween.RotateTo (gameObject, new Vector3 (0f, 0f, 0f), 0.2f);
		iscollide = false;
		// For example, with three pimples onComplete runs at the end of the third OpenDrag.
		if (count == pimples.transform.childCount) {
			onComplete ();
		}
	}

	void onComplete(){
		// Both flags stay set, so the tube stops responding to input.
		isDrag = true;
		iscollide = true;
		gameObject.GetComponent<ScaleTo> ().enabled = false;
		StarPart.SetActive (true);
		nextbutton.SetActive (true);
		iTween.MoveTo(gameObject, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	public void NextButton(){
		nextbutton.SetActive (false);
		iTween.MoveTo(Patchremover, iTween.Hash ("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
}
