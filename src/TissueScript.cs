/*
 * Lets the player drag a tissue over Drops to wipe it off. Pressing hides the tissue mesh and
 * shows TissueAfterPick, and dragging moves it with the pointer. While TissueAfterPick's box
 * overlaps Drops, alpha moves from Drops to ColorOnTissue and the progress bar grows. Once Drops
 * is fully transparent, onComplete slides the tissue out, brings Lazer in and removes this script.
 */
using UnityEngine;

public class TissueScript : MonoBehaviour {
	public GameObject Pbar;
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Drops,Lazer,Pointer,ColorOnTissue,TissueAfterPick,StarParticle;

	void OnMouseDown(){
		Pbar.SetActive (true);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The offset keeps the grabbed point under the pointer instead of snapping the object's
		// centre to it.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		gameObject.GetComponent<ScaleTo> ().enabled = false;
		gameObject.GetComponent<MeshRenderer> ().enabled = false;
		TissueAfterPick.SetActive (true);
		gameObject.transform.localScale = new Vector3 (1, 1, 1);
		Pointer.SetActive(true);
	}

	void OnMouseUp(){
		Pbar.SetActive (false);
		gameObject.GetComponent<ScaleTo> ().enabled = true;
		gameObject.GetComponent<MeshRenderer> ().enabled = true;
		gameObject.GetComponent<AudioSource> ().enabled = false;
		TissueAfterPick.SetActive (false);
		// On release the tissue returns to its rest position.
		iTween.MoveTo (gameObject, new Vector3 (0f, -4.2f, 0f), 0.2f);
		Pointer.SetActive(false);
	}

	void OnMouseDrag(){
		var curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if (TissueAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Drops.GetComponent<BoxCollider>().bounds)) {
			gameObject.GetComponent<AudioSource> ().enabled = true;
			Pointer.SetActive(false);
			if (Drops.GetComponent<tk2dSprite> ().color.a > 0f) {
				// From alpha 1 this takes about 200 overlapping drag frames; the bar's first child
				// grows in y by the same step.
				Drops.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, Drops.GetComponent<tk2dSprite> ().color.a - 0.005f);
				ColorOnTissue.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, ColorOnTissue.GetComponent<tk2dSprite> ().color.a + 0.005f);
				Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f,Pbar.transform.GetChild(0).transform.localScale.y + 0.005f,1f);
			} else {
				onComplete();
			}
		} else {
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
	}

	void onComplete(){
		Pbar.SetActive (false);
		gameObject.GetComponent<AudioSource> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		iTween.MoveTo(gameObject, iTween.Hash ("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(Lazer, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Removing the component stops any further mouse handling on the tissue.
		Destroy (gameObject.GetComponent<TissueScript> ());
	}
}
