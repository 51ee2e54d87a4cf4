/*
 * Lets the player drag the thermometer onto the Pointer marker. While held, child 2 replaces the
 * mesh. On overlap, it snaps to (-1.02, 1.44) and ShowAnim counts child 0's text from 0 to 100,
 * one step every 0.05 s, with child 1 shown and sound on. Half a second after 100 is shown,
 * onComplete stops the sound, hides child 1, shows the stars, slides the thermometer off, brings
 * StethoScop in and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragThermometer : MonoBehaviour
{
    public GameObject Pointer, StethoScop, StarParticle, SadFace, HappyFace;

    private Vector3 screenPoint;
    private Vector3 offset;
    private bool isDrag, iscollide;
    /// <summary>
    /// count is both the number displayed and the step counter for the reading animation.
    /// </summary>
    private int count;

    void OnMouseDown()
    {
        if (iscollide)
        {

        }
        else
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            // The scale is reset to 1 because ScaleTo may have left it mid-pulse.
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            Pointer.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }

    void OnMouseUp()
    {
        if (iscollide)
        {

        }
        else
        {
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            iTween.MoveTo(gameObject, new Vector3(0f, -3.83f, 0f), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isDrag == true)
        {
            return;
        }
        else
        {
            var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
            var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;
            // The overlap test uses the thermometer's own collider against the marker's.
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
            {
                isDrag = true;
                iscollide = true;
                Pointer.SetActive(false);
                // Fixed position where the thermometer is shown during the reading.
                gameObject.transform.position = new Vector3(-1.02f, 1.44f, 0f);
                ShowAnim();
            }
        }
    }

    public void ShowAnim()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = count.ToString();
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        count++;
        // count reaches 101 right after 100 is shown, so the display stops at 100 after 101 steps,
        // about five seconds.
        if (count == 101)
        {
            Invoke("onComplete", 0.5f);
			
        }
        else
        {
            Invoke("ShowAnim", 0.05f);
        }
    }

    void onComplete(){
       gameObject.GetComponent<AudioSource>().enabled = false;
       gameObject.transform.GetChild(1).gameObject.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(StethoScop, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        // Removing the component ends all input handling for the thermometer.
        Destroy(gameObject.GetComponent<DragThermometer>());
    }
}
