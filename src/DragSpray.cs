/*
 * Lets the player drag the spray so that SprayAfterPick overlaps SprayEffect. Each drag frame
 * spent overlapping raises SprayEffect's alpha and the first SprayBar child's y scale by 0.01.
 * Once alpha reaches 1, onComplete restarts the stars, slides the spray off, brings Injection in
 * and removes this component. Pressing swaps the mesh for SprayAfterPick and shows the bar, and
 * releasing restores the mesh.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragSpray : MonoBehaviour
{
    public GameObject SprayEffect, SprayAfterPick, Injection, Pointer, StarParticle, SprayBar;

    private Vector3 screenPoint;
    private Vector3 offset;

    void OnMouseDown()
    {
        // SprayEffect is shown on every press, even before any overlap, so its alpha at that
        // moment is the starting fill.
        SprayEffect.SetActive(true);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        SprayAfterPick.SetActive(true);
        SprayBar.SetActive(true);
        Pointer.SetActive(true);
    }

    void OnMouseUp()
    {
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(0f, -3.94f, 0f), 0.2f);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        SprayAfterPick.SetActive(false);
        Pointer.SetActive(false);
    }

    /// <summary>
    /// There is no docking flag here, so the spray can be dragged and released any number of times
    /// until the fill completes.
    /// </summary>
    void OnMouseDrag()
    {
        var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (SprayAfterPick.GetComponent<BoxCollider>().bounds.Intersects(SprayEffect.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            if (SprayEffect.GetComponent<tk2dSprite>().color.a < 1f)
            {
                // The step is per frame, not per second: from alpha 0 it takes 100 overlapping
                // drag frames to fill, and the bar grows by the same amount.
                SprayEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, SprayEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
                SprayBar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f, SprayBar.transform.GetChild(0).gameObject.transform.localScale.y + 0.01f, 1f);
            }
            else
            {
                SprayBar.SetActive(false);
                // onComplete is reached on the first frame alpha is at least 1, and it removes
                // this component, so it runs once.
                onComplete();
            }
        }
        else
        {
            // Leaving the overlap shows the guide marker again.
            Pointer.SetActive(true);
        }
    }

    void onComplete()
    {
        Pointer.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        SprayAfterPick.SetActive(false);
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // The sound component on SprayAfterPick is switched off when spraying ends.
        SprayAfterPick.GetComponent<AudioSource>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Injection, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragSpray>());
    }
}
