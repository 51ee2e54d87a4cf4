/*
 * Lets the player drag this machine over the chosen tattoo to fade it in, filling Pbar as it goes.
 * Pressing tilts and shrinks it, starts its sound and shows the bar; releasing while IsDone is
 * false undoes that and snaps it back. When the bar is about full, it hides itself and the bar,
 * shows EffectParticles and slides Spray in to x 0, handing the step over to the spray.
 */
using UnityEngine;

public class TattooMachineScript : MonoBehaviour {
    public GameObject Pbar;
    public GameObject Spray;
    public GameObject EffectParticles;
    public GameObject Tattoos;
    Vector3 ScreenPoint;
    Vector3 Offset;
    public bool IsDone;
    private bool isDragging;
    // Use this for initialization
    void Start () {
        // The bar starts empty at y 0; the drag code adds 0.005 per overlapping frame.
        Pbar.transform.GetChild(0).transform.localScale = new Vector3(1.0f,0.0f, 1.0f);
    }

    // Update is called once per frame
    void Update ()
    {
		
    }
    void OnMouseDown()
    {
        gameObject.GetComponent<ScaleTo>().enabled = false;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.58f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -30.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        gameObject.GetComponent<AudioSource>().enabled = true;
        EffectParticles.SetActive(false);
        Pbar.SetActive(true);
        ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // Offset keeps the grab point under the cursor for the drag.
        Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
    }

    void OnMouseUp()
    {
        if (!IsDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            gameObject.GetComponent<AudioSource>().enabled = false;
            gameObject.transform.position = new Vector3(0.0f, -3.9024f, 0.0f);
        }
    }

    void OnMouseDrag()
    {
        if (isDragging) return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
       
        

        transform.position = curPosition;
        // Compares the machine's first child collider with the chosen tattoo's first child
        // collider; on overlap the tattoo's first child alpha rises by 0.003 per frame.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Tattoos.transform.GetChild(GameManager.Instance.tatooId).gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds))
        {
            Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).GetComponent<tk2dSprite>().color.a + 0.003f);
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1.0f,Pbar.transform.GetChild(0).transform.localScale.y+0.005f, 1.0f);
            // Checks one step ahead: from y 0 the bar reaches 0.995 after about 199 frames, when y
            // + 0.005 floors to 1; by then the alpha has risen by about 0.6.
            if(Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
            {
                EffectParticles.SetActive(true);
                Pbar.SetActive(false);
                gameObject.SetActive(false);
                Spray.SetActive(true);
                iTween.MoveTo(Spray, iTween.Hash("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }
}
