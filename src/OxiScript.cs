/*
 * Starts a timed sequence with a single click and no dragging. OnMouseDown stores a grab offset
 * and calls OnMask, which hides this object's mesh and collider, shows OxiScreen's children at
 * indexes 2 and 0, and schedules AfterMask for 3 seconds later. AfterMask shows Baloons, hides
 * Steam, replays the star particles, slides NextButton in, and slides OxiScreen and OxiMask out.
 * DestroyObject removes those two one second later.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class OxiScript : MonoBehaviour {

    public GameObject OxiScreen;
    public GameObject OxiMask;
    public GameObject Baloons;
    public GameObject NextButton;
    public GameObject Steam;
    private Vector3 screenPoint;
    public GameObject StarParticles;
    private Vector3 offset;
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
       
    }

    void OnMouseDown()
    {

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
        OnMask();
    }
    public void OnMask()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        // With the collider off, further clicks no longer reach this object, so the sequence
        // starts only once.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        OxiScreen.transform.GetChild(2).gameObject.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(true);
        Invoke("AfterMask", 3f);
    }
    public void DestroyObject()
    {
        Destroy(OxiMask);
        Destroy(OxiScreen);
    }
    public void AfterMask()
    {
        Baloons.SetActive(true);
        Steam.SetActive(false);
        StarParticles.SetActive(false);
        // Turning the object off and then on restarts particles that were already active.
        StarParticles.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(false);
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.55f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiScreen, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiMask, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        // The one-second delay equals the tween time, so both objects are destroyed once their
        // slide has run its course.
        Invoke("DestroyObject",1f);
    }
    
}
