/*
 * Slides the object in from local x -10 to its placed x over two seconds, then shows Pointer; the
 * wait matches the tween time, so the pointer appears as the slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjMove : MonoBehaviour {
    Vector3 StartPosition;
    public GameObject Pointer;
	// Use this for initialization
	void Start () {
        StartPosition = this.gameObject.transform.localPosition;
        this.gameObject.transform.localPosition = new Vector3(-10.0f, StartPosition.y, StartPosition.z);
        StartCoroutine(moveObject());
    }

    IEnumerator moveObject()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", StartPosition.x, "time", 2.0f, "easetype", iTween.EaseType.linear, "islocal",true));
        yield return new WaitForSeconds(2.0f);
        Pointer.SetActive(true);
    }
}
