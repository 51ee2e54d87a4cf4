/*
 * Sets up the check-up screen. It strips the box colliders from the first two mask children and
 * shows the child of Chracters whose index is the chosen character id. Next maps character 0,
 * character 1 and any other id to levels 1, 5 and 7. It raises the saved Level to at least that
 * level, clears isFirst and opens LevelSelection.
 */
using UnityEngine;

public class CheckUpScript : MonoBehaviour
{
    public GameObject Chracters;
    public GameObject HappyFace;
    public GameObject Loading;
    public GameObject Masks;

    void Start()
    {
        Destroy(Masks.transform.GetChild(0).GetComponent<BoxCollider>());
        Destroy(Masks.transform.GetChild(1).GetComponent<BoxCollider>());
        // CharacterId must be a valid child index of Chracters.
        Chracters.transform.GetChild(GameManager.Instance.CharacterId).gameObject.SetActive(true);
    }

    public void onNextClick()
    {
        if (GameManager.Instance.CharacterId == 0)
        {
            // PlayerPrefs.GetInt returns 0 when the key is missing, so the first visit always
            // stores a level. The stored value only grows: a saved 6 with character 1 stays 6,
            // while LevelId still becomes 5.
            if (PlayerPrefs.GetInt("Level") < 1)
            {
                PlayerPrefs.SetInt("Level", 1);
            }
            GameManager.Instance.LevelId = 1;
        }
        else if (GameManager.Instance.CharacterId == 1)
        {
            if (PlayerPrefs.GetInt("Level") < 5)
            {
                PlayerPrefs.SetInt("Level", 5);
            }
            GameManager.Instance.LevelId = 5;
        }
        else
        {
            if (PlayerPrefs.GetInt("Level") < 7)
            {
                PlayerPrefs.SetInt("Level", 7);
            }
            GameManager.Instance.LevelId = 7;
        }
        GameManager.Instance.isFirst = false;
        Application.LoadLevel("LevelSelection");
    }

    public void onBackClick()
    {
        Application.LoadLevel("LevelSelection");
    }

    void Update()
    {

    }
}
