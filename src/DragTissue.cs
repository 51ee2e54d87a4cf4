/*
 * Runs a wiping step in which pressing shows this object and a progress bar, and dragging moves
 * it. Each child of Blood that it overlaps fades by 0.01 alpha per drag frame, while the bar's
 * first child grows by the same step in y. A child whose alpha reaches zero is disabled, and count
 * decides whether that ends the step or hides one more pointer. Ending the step sets isDone and
 * calls onComplete, which reveals Bandage and slides TissueBox away. iTween then calls
 * DestroyTissue by name.
 */
using UnityEngine;

/// <summary>
/// OnMouseDrag reads this object's BoxCollider bounds, and Unity adds a BoxCollider when this
/// component is added.
/// </summary>
[RequireComponent(typeof(BoxCollider))]

public class DragTissue : MonoBehaviour 
{
	public GameObject StarPart;
	public GameObject Pbar;
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject TissueBox;
	public GameObject Blood;
	public GameObject Bandage;
	public GameObject DustPointers;
	/// <summary>
	/// Read when a Blood child is cleared: 0 leads to completion, while any other value hides the
	/// matching pointer and increments.
	/// </summary>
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
			// TissueBox's ScaleTo tween is paused while the object is held, and OnMouseUp resumes
			// it.
			iTween.Pause (TissueBox, "ScaleTo");
		}
	}

	void OnMouseUp()
	{
		if (!isDone) {
			Pbar.SetActive(false);
			// On release the object snaps to a fixed local spot rather than to its press position.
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


		// Each Blood child needs a BoxCollider and a tk2dSprite, and every child overlapped in the
		// same frame fades in that frame.
		for (int i =  0; i < Blood.transform.childCount; i++) {
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Blood.transform.GetChild (i).GetComponent<BoxCollider> ().bounds)) {
				// A disabled collider marks a child that has already been cleared.
				if (Blood.transform.GetChild (i).GetComponent<BoxCollider> ().enabled) {
					gameObject.GetComponent<AudioSource> ().enabled = true;

					if (Blood.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a > 0) {
						Blood.transform.GetChild (i).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Blood.transform.GetChild (i).GetComponent<tk2dSprite> ().color.a - 0.01f);
						// The bar gains 0.01 in y per fading frame, matching the alpha step, so
						// fading one child from 1 to 0 adds about 1 to the bar's y scale.
						Pbar.transform.GetChild (0).transform.localScale = new Vector3 (1, Pbar.transform.GetChild (0).transform.localScale.y + 0.01f, 1);
					} else {
						Debug.Log (count);
						Blood.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
						Blood.transform.GetChild (i).gameObject.SetActive (false);
						if (count == 0) {

							DustPointers.SetActive(false);
							isDone = true;
							gameObject.GetComponent<AudioSource> ().enabled = false;
							gameObject.GetComponent<MeshRenderer> ().enabled = false;
							
		
							onComplete ();
						
					
						} else {
							// The Blood index i also picks the pointer, so DustPointers children
							// must line up with Blood children.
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
		Destroy (TissueBox);
	}

	void onComplete()
	{
		StarPart.SetActive (false);
		StarPart.SetActive (true);
		Pbar.SetActive (false);
		Bandage.SetActive (true);

		iTween.MoveTo (Bandage, iTween.Hash ("x", 0.0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
		// Both slides take 1 second, and DestroyTissue runs by name when TissueBox arrives.
		iTween.MoveTo (TissueBox, iTween.Hash ("x", -8.0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyTissue"));
	}




}
