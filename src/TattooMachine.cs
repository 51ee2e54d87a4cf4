/*
 * Lets the player drag the tattoo machine over every piece of the selected tattoo to draw it.
 * Start shows Tattoos' child at GameManager.Instance.tatooId and DepthMask, empties the progress
 * bar, and fills Mask and EndCollider by tag, which replaces any values set in the inspector. Each
 * drag frame moves the machine with the grab offset and hides any tagged mask it touches. It also
 * counts each tattoo piece whose enabled collider lies under the machine's first child. When every
 * piece has been counted, OpenCamera locks input, and AllDone slides Spray in and the machine out.
 */
using UnityEngine;

public class TattooMachine : MonoBehaviour {


    public GameObject Spray;
    public GameObject Tattoos;
    public GameObject StarParticles;
    public GameObject DepthMask;
    public GameObject MachinePointer;
    public GameObject CameraButton;
    public GameObject[] Mask;
    public GameObject[] EndCollider;
    public GameObject Clone;
    public GameObject PBar;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    private bool isDone;
    /// <summary>
    /// Counts tattoo pieces touched in the current round. A piece counts once because its collider
    /// is disabled when it is counted. The count goes back to 0 when all pieces are done.
    /// </summary>
    public int count;
    void Start () {
        Tattoos.transform.GetChild(GameManager.Instance.tatooId).gameObject.SetActive(true);
        DepthMask.SetActive(true);
        // The bar starts at Y scale 0 and each counted piece adds 0.2, so with five pieces it
        // reaches 1.0 on the last one.
        PBar.transform.GetChild(0).gameObject.transform.localScale=new Vector3(1,0,1);
        // FindGameObjectsWithTag returns only objects that are active when Start runs.
        Mask = GameObject.FindGameObjectsWithTag("Mask");
        EndCollider = GameObject.FindGameObjectsWithTag("Collider");
        
    }
	

	void Update () {
		
	}

    void OnMouseDown()
    {

        if (!isDone)
        {
            MachinePointer.SetActive(true);
            PBar.SetActive(true);
            gameObject.GetComponent<AudioSource>().enabled = true;
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    void OnMouseUp()
    {
        if (!isDone)
        {
            MachinePointer.SetActive(false);
            PBar.SetActive(false);
            // Releasing snaps the machine straight back to its resting spot, including z -0.85,
            // rather than tweening it there.
            gameObject.transform.position = new Vector3(0, -3.85f, -0.85f);
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    bool isDragging = false;

    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }

        Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        var CurrentScreenPoint = Camera.main.ScreenToWorldPoint(point)+ Offset;
        transform.position = CurrentScreenPoint;
        for (var i= 0; i < Mask.Length; i++) {
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Mask[i].gameObject.GetComponent<BoxCollider>().bounds))
        {
            // A mask is hidden the first time the machine's first child touches it while the
            // mask's own BoxCollider component is enabled.
            if (Mask[i].gameObject.GetComponent<BoxCollider>().enabled)
            {
                    MachinePointer.SetActive(false);
                    Mask[i].gameObject.SetActive(false);

                }
                

        }
        }
        // Every child of the selected tattoo needs a BoxCollider, because the loop reads one from
        // each child and compares the total against childCount.
        for (var i = 0; i < Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(i).gameObject.GetComponent<BoxCollider>().bounds))
            {
                if (Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled)
                {
                    count=count +1;
                    // Disabling the collider marks the piece as counted, so staying over it on
                    // later frames adds nothing.
                    Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
                    Debug.Log(count);
                    PBar.transform.GetChild(0).transform.localScale =new Vector3(1,PBar.transform.GetChild(0).transform.localScale.y+0.2f,1);
                    if (count == Tattoos.transform.GetChild(GameManager.Instance.tatooId).transform.childCount)
                    {
                        PBar.SetActive(false);
                        OpenCamera();
                        count = 0;
                    }
                }
               

            }
        }
    }
    public void OpenCamera()
    {
        isDone = true;
        // isDone blocks press and release and isDragging blocks OnMouseDrag, so the machine stays
        // at its resting spot while AllDone runs 0.2 s later.
        isDragging = true;
        gameObject.transform.position = new Vector3(0, -3.85f, -0.85f);
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticles.SetActive(true);
        Invoke("AllDone", 0.2f);
    }
    public void AllDone()
    {
        
        Spray.SetActive(true);
        iTween.MoveTo(Spray, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        DepthMask.SetActive(false);
        // DepthMask is turned off just before the machine leaves, while Spray tweens to x 0 at the
        // same time.
        iTween.MoveTo(gameObject, iTween.Hash("x", -7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }
}
