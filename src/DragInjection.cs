/*
 * Lets the player drag the injection until the Pointer marker, placed at DetEffect, overlaps
 * InjectionCollider. On overlap, iTween tilts and moves the injection beside the marker, then
 * calls injectPatient. That method starts the sound, moves the plunger, empties Filler and sets
 * isFill, so Update fades DetEffect. After 1.1 s, MoveOut slides the injection off to x -8. Its
 * iTween callback onComplete then hides DetEffect, slides Mask in, restarts the stars and removes
 * this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour
{
    public GameObject InjectionCollider, Pullar, Filler, Pointer, DetEffect, Mask, HappyFace, SadFace, StarParticle;

    private Vector3 screenPoint;
    private Vector3 offset;
    /// <summary>
    /// isFill is true only while DetEffect is being faded in Update.
    /// </summary>
    private bool isDrag, isFill, iscollide;
    public bool isSkincutting;

    void OnMouseDown()
    {
        if (iscollide)
        {

        }
        else
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            // Tilts the injection to 43.63 degrees while held, and OnMouseUp puts it back to 90.
            iTween.RotateTo(gameObject, new Vector3(0f, 0f, 43.63f), 0.2f);
            // The marker is moved onto DetEffect each press, so the target always follows that
            // effect.
            Pointer.transform.position = DetEffect.transform.position;
            Pointer.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        if (iscollide)
        {

        }
        else
        {
            Pointer.SetActive(false);
            iTween.RotateTo(gameObject, new Vector3(0f, 0f, 90f), 0.2f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.14f, "time", 0.3f));
        }
    }

    public void injectPatient()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        isFill = true;
        // The plunger moves 0.73 left and 0.48 down over one second, while Filler's y scale
        // shrinks to 0 over the same time.
        iTween.MoveTo(Pullar, iTween.Hash("x", Pullar.transform.position.x - 0.73f, "y", Pullar.transform.position.y - 0.48, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(Filler, iTween.Hash("y", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        // 1.1 s lets the one-second plunger and filler tweens finish before the injection leaves.
        Invoke("MoveOut", 1.1f);
    }

    public void MoveOut()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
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
            // The overlap test uses InjectionCollider, not this object's collider, against the
            // marker.
            if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
            {
                iscollide = true;
                isDrag = true;
                Pointer.SetActive(false);
                iTween.RotateTo(gameObject, iTween.Hash("z", 124f, "time", 1f, "easetype", iTween.EaseType.linear));
                // injectPatient runs only through this iTween oncomplete callback, after the
                // one-second approach finishes.
                iTween.MoveTo(gameObject, iTween.Hash("x", Pointer.transform.position.x + 1.21f, "y", Pointer.transform.position.y + 0.8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "injectPatient"));
            }
        }
    }

    void Update()
    {
        if (isFill)
        {
            if (DetEffect.GetComponent<tk2dSprite>().color.a > 0f)
            {
                // Alpha drops 0.02 per frame, so from 1 the fade takes about 50 frames and ends
                // when alpha is no longer above 0.
                DetEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, DetEffect.GetComponent<tk2dSprite>().color.a - .02f);
            }
            else
            {
                isFill = false;
            }
        }
    }

    void onComplete()
    {
        // DetEffect is hidden outright here, in case the per-frame fade has not finished.
        DetEffect.SetActive(false);
        Mask.SetActive(true);
        iTween.MoveTo(Mask, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        Destroy(gameObject.GetComponent<DragInjection>());
    }
}
