/*
 * Runs a timed loading overlay from Start: an ad at 0.5 s (interstitial when isInter is set, cross
 * promotion otherwise), the second child's Animator at 1.3 s, and hiding the overlay at 5 s.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

    public bool isInter = false;
	// Use this for initialization
	void Start () {
        Invoke("StartAnim", 1.3f);
        Invoke("ShowAd", 0.5f);
        Invoke("SetLoadingFalse", 5.0f);
    }

    public void StartAnim()
    {
        gameObject.transform.GetChild(1).GetComponent<Animator>().enabled = true;
    }

    public void ShowAd()
    {
        if (isInter)
        {
            AdsCalling.Instance.ShowInterstitial();
        }
        else
        {
            AdsCalling.Instance.ShowCrossPromotion();
        }
    }
    public void SetLoadingFalse()
    {
        gameObject.SetActive(false);
    }
}
