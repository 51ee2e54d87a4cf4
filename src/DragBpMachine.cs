/*
 * Lets the player drag the item onto the Pointer marker. On overlap the item hides itself, shows
 * BpMachine and raises Machine. Each call to ShowAnim then counts Machine's display up in a burst
 * of 15 numbers. After eight bursts, RemoveMachine lowers the machine and onComplete slides this
 * item away and brings Cotton in.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragBpMachine : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject BpMachine, Cotton, Injection, Pointer, PumpPoint, Machine, StarParticle;
    /// <summary>
    /// isDrag ignores further drag moves once docked, and iscollide turns later presses and
    /// releases into no-ops.
    /// </summary>
    private bool isDrag, iscollide;
    /// <summary>
    /// count is the number of finished bursts, num is the next number shown, and finalnum is where
    /// the current burst stops, advancing by 15 each burst.
    /// </summary>
    private int count, num, finalnum = 15;

    void OnMouseDown()
    {
        if (iscollide)
        {

        }
        else
        {
            gameObject.GetComponent<ScaleTo>().enabled = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the grabbed point under the cursor, so the object does not jump to
            // the pointer position.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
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
            gameObject.GetComponent<ScaleTo>().enabled = true;
            // A release that missed the target sends the item back to its rest position (0, -4,
            // 0).
            iTween.MoveTo(gameObject, new Vector3(0f, -4f, 0f), 0.3f);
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
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
            {
                isDrag = true;
                iscollide = true;
                Pointer.SetActive(false);
                PumpPoint.SetActive(true);
                iTween.MoveTo(Machine, iTween.Hash("y", -3.55f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                BpMachine.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Trace: the first call shows 0 to 14 every 0.05 s and stops with num 15, count 1 and finalnum
    /// 30. After eight calls, num is 120 and count is 8, so the ninth call shows 120 and schedules
    /// RemoveMachine.
    /// </summary>
    public void ShowAnim()
    {
        Machine.transform.GetChild(0).gameObject.SetActive(true);
        Machine.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = num.ToString();
        num++;
        // This check runs before the burst logic, so the call that finds count at 8 still shows
        // one number before the machine is removed.
        if (count == 8)
        {
            PumpPoint.SetActive(false);
            Invoke("RemoveMachine", 0.5f);
        }
        else
        {
            if (num >= finalnum)
            {
                count = count + 1;
                finalnum = finalnum + 15;
            }
            else
            {
                Invoke("ShowAnim", 0.05f);
            }
        }
    }

    public void RemoveMachine()
    {
        iTween.MoveTo(Machine, iTween.Hash("y", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Machine.GetComponent<AudioSource>().enabled = false;
        Pointer.SetActive(false);
        // The item's mesh is shown again so it is visible while onComplete slides it off to x -8.
        gameObject.GetComponent<MeshRenderer>().enabled = true;
	BpMachine.SetActive(false);
        onComplete();
    }

    void onComplete()
    {
        StarParticle.SetActive(false);
        // Turning the particle off and on restarts it, even if it was already active.
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Cotton, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Removing this component ends all drag handling for the item.
        Destroy(gameObject.GetComponent<DragBpMachine>());
    }
}
