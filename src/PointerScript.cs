using UnityEngine;

public class PointerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MovePointer ();
	}

	public void MovePointer(){
		// Bounces 0.3 units right and back forever to draw attention to a target.
		iTween.MoveTo(gameObject, iTween.Hash ("x",gameObject.transform.position.x+0.3f, "time", 0.3f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
	// Update is called once per frame
	void Update () {
	
	}
}
