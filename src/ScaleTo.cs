/*
 * Pulses the object's scale between ScaleDown and ScaleUp by Speed per frame, not per second, so
 * the rate follows frame rate; the drag scripts disable it while the object is held.
 */
using UnityEngine;


public class ScaleTo : MonoBehaviour {

    bool isScaleOut = false;
    bool isScalein = true;
    public float ScaleUp;
    public float ScaleDown;
    public float Speed;
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
        if (isScalein)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - Speed, gameObject.transform.localScale.y - Speed, 0.0f);
            if (gameObject.transform.localScale.y <= ScaleDown)
            {
                isScalein = false;
                isScaleOut = true;
            }
        }
        // Runs in the same frame that shrinking ends: from 1.0 with Speed 0.1 and ScaleDown 0.75,
        // y goes 0.9, 0.8, 0.7, and that third frame also starts growing.
        if (isScaleOut)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + Speed, gameObject.transform.localScale.y + Speed, 0.0f);
            if (gameObject.transform.localScale.x >= ScaleUp)
            {
                isScalein = true;
                isScaleOut = false;
            }
        }
    }
}
