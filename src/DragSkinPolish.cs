/*
 * Lets the player brush polish on by dragging: the Brush object, not this object's own collider,
 * must overlap PolishEffect, and each overlapping drag frame raises the effect's alpha by 0.005.
 * When alpha reaches 1, isDone locks the mouse handlers, the bottle slides away and Clock tweens
 * to x -2.04. The end of that tween calls AnimateClock, which starts the needle and sets isFading.
 * Update then fades the effect out at 0.0055 per frame. At zero it plays the clock animation,
 * destroys PolishEffect, and half a second later onComplete brings Detol in and removes this
 * component.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragSkinPolish : MonoBehaviour {


    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject PolishEffect;
    public GameObject Brush;
    public GameObject Detol;
    public GameObject Clock;
    public GameObject StarParticle;
    public GameObject Pointer;
    /// <summary>
    /// Set only by AnimateClock and cleared by Update once the effect's alpha reaches 0; while it
    /// is true, Update keeps fading.
    /// </summary>
    private bool isFading;
    /// <summary>
    /// Becomes true once polishing is finished. Every mouse handler checks it first, so the bottle
    /// ignores input while the clock sequence runs.
    /// </summary>
    private bool isDone;
    void OnMouseDown()
    {

        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            Brush.SetActive(true);
            Pointer.SetActive(true);
        }

    }
    void OnMouseUp()
    {
        if (!isDone)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, new Vector3(0, -4.1f, 0), 0.2f);
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            Brush.SetActive(false);
            Pointer.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }
    void OnMouseDrag()
    {
        if (isDone)
        {
            return;
        }
        Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurrentScreenPoint = Camera.main.ScreenToWorldPoint(point)+ offset;
        transform.position = CurrentScreenPoint;

        // The mouse hits this object's required BoxCollider, but painting is tested on Brush's
        // collider, so Brush must carry one as well.
        if (Brush.GetComponent<BoxCollider>().bounds.Intersects(PolishEffect.GetComponent<BoxCollider>().bounds))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            Pointer.SetActive(false);
            if (PolishEffect.GetComponent<tk2dSprite>().color.a < 1f)
            {
                PolishEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, PolishEffect.GetComponent<tk2dSprite>().color.a + 0.005f);
                
            }
            else
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
                iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                // iTween calls AnimateClock by name on this object when the tween ends, so
                // renaming that method silently stops the rest of the sequence.
                iTween.MoveTo(Clock, iTween.Hash("x", -2.04f, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","AnimateClock"));
                isDone = true;
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().enabled = false;

        }
    }
    public void AnimateClock()
    {
        Clock.GetComponent<AudioSource>().enabled = true;
        Clock.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        Clock.transform.GetChild(0).GetComponent<Animator>().Play("ClockNeedle", -1, 0);
        isFading = true;

    }
	// Update is called once per frame
	void Update () {

	    if (isFading)
        {
            // From alpha 1 the fade takes about 182 frames (1 / 0.0055). The last step can leave
            // alpha just below 0, and the next frame takes the else branch.
            if (PolishEffect.GetComponent<tk2dSprite>().color.a>0)
            {
                PolishEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, PolishEffect.GetComponent<tk2dSprite>().color.a - 0.0055f);
            }
            else
            {
                // isFading is cleared before PolishEffect is destroyed, so later Update calls
                // never read the destroyed object.
                isFading = false;
                Clock.GetComponent<Animator>().enabled = true;
                Clock.GetComponent<Animator>().Play("ClockAnim", -1, 0);
                Destroy(PolishEffect);
                Clock.GetComponent<AudioSource>().enabled = false;
                // The delayed call is looked up by name, so renaming onComplete silently cancels
                // it.
                Invoke("onComplete", 0.5f);
            }
        }
	}

    private void onComplete()
    {

        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(Clock, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Detol, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        // The bottle, Clock and Detol tweens keep running after this component is removed.
        Destroy(gameObject.GetComponent<DragSkinPolish>());
        
    }
}
