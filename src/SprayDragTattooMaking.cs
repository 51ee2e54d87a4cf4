/*
 * Lets the player drag this object over the tattoo picked by GameManager.Instance.tatooId, fading
 * that tattoo in and its outline out while SprayBar fills. Pressing hides its own renderer and
 * shows SprayAfterPick, bar and pointer; releasing restores them and tweens it back to its rest
 * point. Once the tattoo reaches full alpha, onComplete hides the outline, plays the star effect,
 * slides this object off and Injection in, and removes this script.
 */
using UnityEngine;

public class SprayDragTattooMaking : MonoBehaviour
{
    public GameObject TattooOutlines;
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Tattoos;
    public GameObject SprayAfterPick;
    public GameObject Injection;
    public GameObject Pointer;
    public GameObject StarParticle;
    public GameObject SprayBar;
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // Offset is the gap between object and cursor at press time, added back on each drag frame
        // so the object keeps its grab point.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        // ScaleTo is paused while held and resumed on release, so the pulse does not fight the
        // drag.
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        SprayAfterPick.SetActive(true);
        SprayBar.SetActive(true);
        // The pointer marks the target tattoo; Tattoos and TattooOutlines both need a child at
        // index tatooId.
        Pointer.transform.position = Tattoos.transform.GetChild(GameManager.Instance.tatooId).gameObject.transform.position;
        Pointer.SetActive(true);
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(0.0f, -3.94f, 0.0f), 0.2f);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        SprayAfterPick.SetActive(false);
        Pointer.SetActive(false);
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        // The overlap uses SprayAfterPick's collider against the chosen tattoo's; outside it the
        // pointer comes back.
        if (SprayAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Tattoos.transform.GetChild(GameManager.Instance.tatooId).gameObject.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            if (Tattoos.transform.GetChild(GameManager.Instance.tatooId).GetComponent<tk2dSprite>().color.a < 1.0f)
            {
                // The alpha and the bar rise by 0.003 per drag frame, so a tattoo starting fully
                // clear needs about 334 frames, while the outline falls by 0.01 per frame and is gone
                // after about 100.
                Tattoos.transform.GetChild(GameManager.Instance.tatooId).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, Tattoos.transform.GetChild(GameManager.Instance.tatooId).GetComponent<tk2dSprite>().color.a + 0.003f);
                
                // Only the outline's first child fades; onComplete later deactivates it.
                TattooOutlines.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, (TattooOutlines.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).GetComponent<tk2dSprite>().color.a - 0.01f));
                SprayBar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1.0f, SprayBar.transform.GetChild(0).gameObject.transform.localScale.y + 0.003f, 1.0f);
            }
            else
            {
                SprayBar.SetActive(false);
                onComplete();

            }
        }
        else
        {
            Pointer.SetActive(true);
        }
    }
    void onComplete()
    {
        TattooOutlines.transform.GetChild(GameManager.Instance.tatooId).transform.GetChild(0).gameObject.SetActive(false);
        Pointer.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        SprayAfterPick.SetActive(false);
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // Only SprayAfterPick's sound is switched off here, and this object's renderer comes back
        // before the slide.
        SprayAfterPick.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("x",-8.0f ,"time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Injection, iTween.Hash("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Destroying only this script lets the slide to x -8 play and ends the drag.
        Destroy(gameObject.GetComponent<SprayDragTattooMaking>());
    }
}
