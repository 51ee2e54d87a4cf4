/*
 * Lets the player drag this object onto SprayEffect: pressing swaps its sprites and shows the
 * pick-up visuals, bar and pointer, dragging while SprayAfterPick overlaps SprayEffect fills both,
 * and releasing sends it back to its rest point. When the effect reaches full alpha, onComplete
 * slides it off, brings Injection in and removes this script so no later drag acts.
 */
using UnityEngine;

public class SkinPolishScript : MonoBehaviour
{
    public GameObject Tubeeffect;
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject SprayEffect;
    public GameObject SprayAfterPick;
    public GameObject Injection;
    public GameObject Pointer;
    public GameObject StarParticle;
    public GameObject SprayBar;
    void OnMouseDown()
    {
        // Children 0 and 1 swap here and swap back on release and on completion.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        SprayEffect.SetActive(true);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // Offset keeps the grab point under the cursor, so the object does not jump to the mouse
        // position when the drag starts.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        // The ScaleTo pulse is paused while held, otherwise it would keep rescaling the object
        // under the cursor.
        gameObject.GetComponent<ScaleTo>().enabled = false;
        SprayAfterPick.SetActive(true);
        SprayBar.SetActive(true);
        Pointer.transform.position = SprayEffect.transform.position;
        Pointer.SetActive(true);
    }


    void OnMouseUp()
    {
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.GetComponent<ScaleTo>().enabled = true;
        gameObject.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(gameObject, new Vector3(0.0f, -3.93f, 0.0f), 0.2f);
        SprayAfterPick.SetActive(false);
        Pointer.SetActive(false);
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        // Each drag frame inside the overlap raises alpha and bar y by 0.01, so from alpha 0 about
        // 100 frames fill it; leaving the overlap mutes the sound and shows the pointer again.
        if (SprayAfterPick.GetComponent<BoxCollider>().bounds.Intersects(SprayEffect.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Tubeeffect.SetActive(false);
            Pointer.SetActive(false);
            if (SprayEffect.GetComponent<tk2dSprite>().color.a < 1.0f)
            {
                SprayEffect.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, SprayEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
                SprayBar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1.0f, SprayBar.transform.GetChild(0).gameObject.transform.localScale.y + 0.01f, 1.0f);
                }
            else
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
                SprayBar.SetActive(false);
                onComplete();

            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            Pointer.SetActive(true);
        }
    }
    void onComplete()
    {
        Pointer.SetActive(false);
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        SprayAfterPick.SetActive(false);
        // Turning StarParticle off and then on re-runs its activation, so the effect plays again
        // even if it was already active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Injection, iTween.Hash("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Destroying only this script lets the slide to x -8 play and ends the drag.
        Destroy(gameObject.GetComponent<SkinPolishScript>());
    }
}
