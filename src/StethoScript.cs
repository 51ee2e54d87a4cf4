/*
 * Lets the player drag the stethoscope onto StethoPoint to start a heartbeat display. On press the
 * object jumps to the mouse, rotates to 75 degrees, tweens to scale 1, and shows its first child
 * and StethoPoint. On release all of this is reset and it tweens to (0, -3.96). When its first
 * child overlaps StethoPoint during a drag, it snaps into place, StethoMachine slides in, and
 * after 0.8 s ScaleHeart starts a pulsing loop. Five seconds later OnComplete swaps StethoMachine
 * for BPMachine, and onDone parks and deactivates this object.
 */
using UnityEngine;

public class StethoScript : MonoBehaviour {

   

    public GameObject BPMachine;
    public GameObject StethoMachine;
    public GameObject StethoPoint;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    private Vector3 mypos;
    public GameObject StarParticle;
    /// <summary>
    /// Set on a successful placement; press and release check it, so once the stethoscope is placed
    /// they leave it where it is.
    /// </summary>
    private bool IsDone;
    void Start () {
		
	}

	void Update () {
		
	}

   
    /// <summary>
    /// Also set only on a successful placement; it is what stops OnMouseDrag from moving or
    /// re-checking the object afterwards.
    /// </summary>
    bool isDragging = false;

    void OnMouseDown()
    {
        if (!IsDone)
        {
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            mypos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is forced to 0, so the object stays on the z = 0 plane whatever depth the
            // conversion returns.
            gameObject.transform.position = new Vector3(mypos.x,mypos.y,0);
            gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            StethoPoint.SetActive(true);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
           
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 75);
        } 
    }


    void OnMouseUp()
    {
        if (!IsDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            StethoPoint.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            iTween.MoveTo(gameObject, new Vector3(0,-3.96f, 0), 0.2f);
        }
    }
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        // Unlike the other drag handlers, this one puts the object directly at the mouse point;
        // the stored Offset is not applied.
        mypos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gameObject.transform.position = new Vector3(mypos.x, mypos.y,0);
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            isDragging = true;
            iTween.MoveTo(StethoMachine, iTween.Hash("x", 2.26f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.position = new Vector3(0.36f, -0.64f, 0);
            StethoPoint.SetActive(false);
            Invoke("ScaleHeart",0.8f);
        }

    }

    public void ScaleHeart()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = true;
        // The pingPong loop type keeps the heart scaling between its current size and 0.8, half a
        // second each way, with no set number of cycles.
        iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong)); 
        Invoke("OnComplete",5f);
    }
    
    public void OnComplete()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(StethoMachine, iTween.Hash("x", 5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
        // onDone runs one second later, after the 0.8 s tween to x -5 has had time to finish.
        Invoke("onDone",1f);
        iTween.MoveTo(BPMachine, iTween.Hash("x", 0f, "time", 0.8f, "easetype", iTween.EaseType.linear));
    }
    public void onDone()
    {
        // The object is moved to (-8, -2.6) before it is deactivated.
        gameObject.transform.position = new Vector3(-8f, -2.6f, 0);
        gameObject.SetActive(false);
    }
}
