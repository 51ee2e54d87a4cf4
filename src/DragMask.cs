/*
 * Lets the player drag the mask until its MaskCollider overlaps the Pointer marker. On overlap it
 * starts the sound, snaps to a fixed spot at 1.2 scale, shows Steam and, through onComplete,
 * restarts the stars and slides OxyMachine to x -1.76. A release that misses sends the mask back
 * to its rest spot.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMask : MonoBehaviour
{
    public GameObject MaskCollider, OxyMachine, StarParticle, Pointer, Steam;

    private Vector3 screenPoint;
    private Vector3 offset;
    private bool isDrag, iscollide;

    void OnMouseDown()
    {
        if (iscollide)
        {

        }
        else
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            // The scale is reset to 1 because ScaleTo may have left the mask mid-pulse when it is
            // disabled on the next line.
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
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
            // Rest position used when the drag misses the target.
            iTween.MoveTo(gameObject, new Vector3(-0.1751425f, -4.58f, 0f), 0.2f);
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
            if (MaskCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
            {
                isDrag = true;
                iscollide = true;
                Pointer.SetActive(false);
                Debug.Log("collide");
                gameObject.GetComponent<AudioSource>().enabled = true;
                // Snaps the mask to its placed position and size, replacing wherever the drag left
                // it.
                gameObject.transform.position = new Vector3(0.05f, 0.39f, 0f);
                gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                Steam.SetActive(true);
                // Unlike the other drag items, the component is not removed here; isDrag and
                // iscollide alone stop further presses and drags.
                onComplete();
            }
        }
    }

    void onComplete()
    {
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(OxyMachine, iTween.Hash("x", -1.76f, "time", 1f, "easetype", iTween.EaseType.linear));
    }
}
