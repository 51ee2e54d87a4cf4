/*
 * Lets the player drag the ice bag onto the Drops object, so that the Drops sprite fades in and a
 * progress bar fills. OnMouseDown swaps the bag's mesh for its first child, shows the bar and
 * pointer, and stores the grab offset. OnMouseDrag moves the bag each frame and advances progress
 * while its collider overlaps Drops. At full alpha, onComplete hands over to Tissue. OnMouseUp
 * restores the resting look and tweens the bag back to (0, -4.2).
 */
using UnityEngine;

public class DragIceBag : MonoBehaviour {

    public GameObject Pbar;
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Drops;
    public GameObject Tissue;
    public GameObject Pointer;
    public GameObject StarParticle;
    void OnMouseDown()
    {
        Pbar.SetActive(true);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset between the object and the converted mouse point is added back in
        // OnMouseDrag, so the spot that was grabbed stays under the cursor instead of the pivot
        // snapping to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        // ScaleTo stays off for the whole drag and is turned back on in OnMouseUp, together with
        // the 0.7 resting scale.
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.transform.localScale = new Vector3(1,1,1);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
        Pointer.SetActive(true);

    }
    void OnMouseUp()
    {
        Pbar.SetActive(false);
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<ScaleTo>().enabled = true;
         gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        iTween.MoveTo(gameObject, new Vector3(0,-4.2f, 0), 0.2f);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 90), 0.2f);

        gameObject.GetComponent<AudioSource>().enabled = false;
        Pointer.SetActive(false);

    }
    void OnMouseDrag()
    {

        Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y,0);
        Vector3 CurrentScreenPoint = Camera.main.ScreenToWorldPoint(point)+ offset;
        transform.position = CurrentScreenPoint;
        // OnMouseDrag runs every frame the button is held, so progress also builds while the
        // cursor rests over Drops. Starting from alpha 0, about 200 overlapping frames at 0.005
        // each reach 1. The bar's first child grows in Y by the same step.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Drops.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Pointer.SetActive(false);
            if (Drops.GetComponent<tk2dSprite>().color.a < 1)
            {
                // The color is rebuilt with RGB 1, so any tint on the Drops sprite becomes white.
                Drops.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Drops.GetComponent<tk2dSprite>().color.a + 0.005f);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);

            }
            else
            {
                onComplete();
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }
    private void onComplete()
    {
        Pbar.SetActive(false);
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Tissue, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Only this component is removed: the bag still tweens to x -8, but later mouse events no
        // longer reach this script.
        Destroy(gameObject.GetComponent<DragIceBag>());

    }
}
