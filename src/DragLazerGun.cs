/*
 * Lets the player drag the laser gun over the selected tattoo to fade it out. The target is the
 * first child of Tatoo's child at GameManager.Instance.tatooId, which must hold both a BoxCollider
 * and a tk2dSprite. While the gun's first child overlaps that box, each drag frame shows a beam
 * grandchild and lowers the sprite's alpha by 0.002. Once alpha is at or below 0.2, onComplete
 * slides the gun out and Machine in, then removes this component. OnMouseUp re-enables ScaleTo and
 * tweens the gun back to (0, -3.17).
 */
using UnityEngine;

public class DragLazerGun : MonoBehaviour {


    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Tatoo;
    public GameObject Machine;
    public GameObject Pointer;
    public GameObject StarParticle;
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Keeps the grab point under the cursor, because OnMouseDrag adds this offset back to the
        // converted mouse position.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Pointer.SetActive(true);
    }
    void OnMouseUp()
    {

        gameObject.GetComponent<ScaleTo>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.MoveTo(gameObject, new Vector3(0, -3.17f, 0), 0.2f);
        Pointer.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }
    void OnMouseDrag()
    {
        Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurrentScreenPoint = Camera.main.ScreenToWorldPoint(point)+ offset;
        transform.position = CurrentScreenPoint;
        // tatooId is read afresh every frame, so it must stay a valid child index of Tatoo for as
        // long as dragging is possible.
        if (gameObject.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tatoo.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Pointer.SetActive(false);
            // The tattoo stops at alpha 0.2 rather than 0. From alpha 1 that takes (1 - 0.2) /
            // 0.002 = 400 overlapping frames.
            if (Tatoo.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).gameObject.GetComponent<tk2dSprite>().color.a > 0.2)
            {
                Tatoo.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Tatoo.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).gameObject.GetComponent<tk2dSprite>().color.a - 0.002f);

            }
            else
            { 
            onComplete();
        }
        }
        else
        {
            // Moving off the tattoo only hides the beam; the AudioSource stays enabled until
            // OnMouseUp or onComplete turns it off.
            gameObject.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    
    private void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Machine, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // The gun keeps tweening to x -8 after this component is gone, so further drags have no
        // effect.
        Destroy(gameObject.GetComponent<DragLazerGun>());
    }
}
