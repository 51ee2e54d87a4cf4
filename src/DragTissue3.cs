/*
 * Drives a tattoo-rubbing step with the same press, drag and release handling as the other tissue
 * scripts. Dragging over the Blood child picked by tatooId grows the progress bar's first child by
 * 0.005 in y per frame of overlap. Once the bar reaches 1 the step locks through isDone and calls
 * onComplete. onComplete shows the star and Next objects, hides the bar and slides TissueBox off,
 * and DestroyTissue runs by name when TissueBox arrives.
 */
using UnityEngine;

public class DragTissue3 : MonoBehaviour 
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
	
	bool isDone;
	
	void OnMouseDown()
	{
		if (!isDone) {
			Pbar.SetActive(true);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DustPointers.SetActive(true);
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
			gameObject.GetComponent<AudioSource> ().enabled = false;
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
		
		
		// Progress here depends on time spent over the tattoo, not on any sprite's alpha.
		// Only the one child chosen by tatooId is tested, so Blood must have more than tatooId
		// children.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Blood.transform.GetChild (GameManager.Instance.tatooId).gameObject.GetComponent<BoxCollider> ().bounds)) {
			if (Blood.transform.GetChild (GameManager.Instance.tatooId).gameObject.GetComponent<BoxCollider> ().enabled) {
				// The hint pointers are hidden as soon as overlap begins, and OnMouseDown turns
				// them on again at the next press.
				DustPointers.SetActive(false);
				
				gameObject.GetComponent<AudioSource> ().enabled = true;
				Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.005f, 1);
				
				// The test adds a further 0.005 to the already raised scale, so from 0 the step
				// completes once y reaches 0.995, after about 199 frames of overlap.
				if(Mathf.FloorToInt(Pbar.transform.GetChild (0).transform.localScale.y + 0.005f) == 1)
				{
					Destroy(DustPointers);
					isDone = true;
					gameObject.GetComponent<AudioSource> ().enabled = false;
					gameObject.GetComponent<MeshRenderer> ().enabled = false;
					
					
					onComplete ();
				}
			}
		}
		
	}
	
	
	public void DestroyTissue()
	{
		Destroy (TissueBox);
	}
	
	void onComplete()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;
		StarPart.SetActive (false);
		StarPart.SetActive (true);
		Pbar.SetActive (false);
		Next.SetActive (true);
		// The slide takes 1 second and ends by calling DestroyTissue by name.
		iTween.MoveTo (TissueBox, iTween.Hash ("x", -8.0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyTissue"));
	}
}
