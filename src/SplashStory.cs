using UnityEngine;

public class SplashStory : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Moves on automatically after 7 s if Next is not pressed.
        Invoke("ShowNextButton", 7.0f);
	}

    public void ShowNextButton()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    // Update is called once per frame
    void Update ()
    {
		
	}

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
