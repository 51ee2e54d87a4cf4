/*
 * Uses the same press, drag and release handling as DragTissue, fading Blood children and growing
 * the progress bar's first child by 0.01 per overlapping drag frame. When a cleared child takes
 * the completion branch, DustPointers is destroyed rather than hidden. onComplete only hides the
 * bar before sliding TissueBox off over 0.5 seconds. On arrival iTween calls DestroyTissue, which
 * loads the scene after the current one in build order.
 */
using UnityEngine;

public class DragTissue2 : MonoBehaviour 
{
	public GameObject Baloon;
	public GameObject Next;
	public GameObject StarPart;
	public GameObject Pbar;
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject TissueBox;
	public GameObject Blood;
	public GameObject DustPointers;
	int count = 0;
	
	/// <summary>
	/// Once set, press, release and drag all return without acting.
	/// </summary>
	bool isDone;
	
	void OnMouseDown()
	{
		if (!isDone) {
			Pbar.SetActive(true);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DustPointers.SetActive(true);
			// TissueBox's ScaleTo tween stays paused until release.
			iTween.Pause (TissueBox, "ScaleTo");
		}
	}
	
	void OnMouseUp()
	{
		if (!isDone) {
			Pbar.SetActive(false);
			gameObject.transform.localPosition = new Vector3 (-0.09f, 0.74f, 0);
			
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.GetComponent<AudioSource> ().enabled = false;
			DustPointers.SetActive(false);
			iTween.Resume (TissueBox, "ScaleTo");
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
		
		
		// Every Blood child needs a BoxCollider and a tk2dSprite, and DustPointers needs a child
		// at each index reached in the else branch.
		for (int i =  0; i < Blood.transform.childCount; i++) {
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Blood.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
				if (Blood.transform.GetChild (i).GetComponent<BoxCollider> ().enabled) {
					gameObject.GetComponent<AudioSource> ().enabled = true;
					
					if (Blood.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a > 0) {
						Blood.transform.GetChild (i).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Blood.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a - 0.01f);
						Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.01f, 1);
					} else {
						Debug.Log (count);
						Blood.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
						Blood.transform.GetChild (i).gameObject.SetActive (false);
						if (count == 0) {
							
							// DustPointers is destroyed here, and isDone set next keeps later drag
							// frames from using it.
							Destroy(DustPointers);
							isDone = true;
							gameObject.GetComponent<AudioSource> ().enabled = false;
							gameObject.GetComponent<MeshRenderer> ().enabled = false;
							
							
							onComplete ();
							
							
						} else {
							// The pointer at the same index as the cleared Blood child is hidden.
							DustPointers.transform.GetChild (i).GetComponent<MeshRenderer> ().enabled = false;
							count++;
						}
						
					}
				}
			}
		}
		
	}
	
	
	public void DestroyTissue()
	{
		// Application.loadedLevel is the current scene's build index, so this loads the next scene
		// in build settings, and TissueBox is destroyed in the same call.
		Application.LoadLevel (Application.loadedLevel+1);
		Destroy (TissueBox);
	}
	
	void onComplete()
	{
		Pbar.SetActive (false);
		
		iTween.MoveTo (TissueBox, iTween.Hash ("x", -8.0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyTissue"));
	}
	
	
	
	
}
