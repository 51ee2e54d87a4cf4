/*
 * Sets up the fading scene for the chosen tattoo and handles tube clicks and scene navigation;
 * Start shows the child of Characters at tatooId.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class TatooFading : MonoBehaviour
{
    public GameObject Tube;
    public GameObject pointer;
    public GameObject Characters;
    public GameObject SprayEffect;
    public GameObject Drops;
    public GameObject PolishEffect;
    public GameObject DetoleEffect;
    public GameObject Tape;
    public GameObject TapeApply;
    public GameObject Loading;
    // Use this for initialization
    void Start ()
    {
        Characters.transform.GetChild(GameManager.Instance.tatooId).gameObject.SetActive(true);
    }
	
    public void onTubeClick()
    {
        pointer.SetActive(false);
        // Each click grows the tube's first child by 0.2 in x and y while x is under 1; the click
        // after that hides the tube, disables its button and enables the child's collider, handing
        // interaction to it. From 0.4, for example, about three growth clicks come before the
        // switching click.
        if (Tube.transform.GetChild(0).transform.localScale.x < 1.0f)
        {
            Tube.transform.GetChild(0).transform.localScale = new Vector3(Tube.transform.GetChild(0).transform.localScale.x + 0.2f, Tube.transform.GetChild(0).transform.localScale.y + 0.2f, 1.0f);
        }
        else
        {
            Tube.GetComponent<MeshRenderer>().enabled = false;
            Tube.GetComponent<tk2dButton>().enabled = false;
            Tube.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        }
    }
    public void onNextClick()
    {
        Application.LoadLevel("TatooRemoving");
    }
    public void onBackClick()
    {
        Application.LoadLevel("CheckUp");
    }
    // Update is called once per frame
    void Update ()
    {
		
	}
}
