/*
 * Drives the main menu: on start it shrinks the arrow mask away, applies the saved mute state and
 * schedules MoveTattooMachine, then its public handlers switch sound, toggle the exit panel, open
 * external pages and load the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{

    public GameObject loadingImage;
    public GameObject MusicButton;
    public GameObject BgSound;
    public GameObject SoundOffButton;
    public GameObject ExitMenu;
    public GameObject Character;
    public GameObject ArrowMask;
    bool isFading = true;
    void Start()
    {
        // With its collider removed before the 2 s shrink, the mask can no longer catch clicks.
        Destroy(ArrowMask.GetComponent<BoxCollider>());
        iTween.ScaleTo(ArrowMask, iTween.Hash("y", 0.0f, "time", 2.0f, "easetype", iTween.EaseType.linear));
        if (GameManager.Instance.isMute)
        {
            Soundoff();
        }
        else
        {
            SoundOn();
        }
        Invoke("MoveTattooMachine", 1.2f);
    }
    public void MoveTattooMachine()
    {
    }
    public void LevelSelection()
    {
        // Relies on level selection sitting right after the menu in build order.
        SceneManager.LoadScene(Application.loadedLevel + 1);
    }
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitMenu.activeSelf)
            {
                ExitMenu.SetActive(false);
            }
            else
            {
                ExitMenu.SetActive(true);
            }
        }
    }
    public void Soundoff()
    {
        SoundOffButton.SetActive(true);
        GameManager.Instance.isMute = true;
        BgSound.GetComponent<AudioSource>().mute = true;
        MusicButton.SetActive(false);
        // AudioListener.pause halts every audio source, not only the background track; SoundOn
        // clears it and stores isMute as false so later scenes read the same state.
        AudioListener.pause = true;
    }
    public void SoundOn()
    {
        GameManager.Instance.isMute = false;
        SoundOffButton.SetActive(false);
        MusicButton.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = false;
        AudioListener.pause = false;
    }
    public void ExitPanel()
    {
        ExitMenu.SetActive(false);
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void RateUs()
    {
        Debug.Log("RateUs");
        // The address comes from DMAD.Instance.
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }
    public void MoreFun()
    {
        Debug.Log("More Fun");
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }
    public void OpenFB()
    {
        Application.OpenURL("https://www.facebook.com/sampledeveloper");
    }
}
