/*
 * Cycles the attached tk2dSprite through sprites named "1" to "4". It picks a random different one
 * every two or three seconds, and stops once isStop is set.
 */
using UnityEngine;
using System.Collections;

public class CharacterAnim : MonoBehaviour {
	int PrevNum;
	public bool isStop;
	// Use this for initialization
	void Start () {
		StartAnim ();
	}

	public void StartAnim(){
		int num = Random.Range (1, 5);
		StartCoroutine (ChangeCharacter (num));
	}
	IEnumerator ChangeCharacter(int num){
		if (!isStop) {
			this.gameObject.GetComponent<tk2dSprite> ().SetSprite (num.ToString ());
			float wait = Random.Range (2, 4);
			yield return new WaitForSeconds (wait);
			// Re-rolls until the next sprite differs from the current one.
			int number = Random.Range (1, 5);
			while (number == num) {
				number = Random.Range (1, 5);
			}
			StartCoroutine (ChangeCharacter (number));
		}
	}
}
