/*
 * Shows the closing scene for the chosen tattoo and offers a popup to pick another level or go
 * home; the character shown is the child of characters at GameManager.Instance.tatooId.
 */
using UnityEngine;

public class LastScene : MonoBehaviour
{
    public GameObject baloon;
    public GameObject characters;
    public GameObject lodingImage;
    public GameObject popup;
    public GameObject Loading;

    // Use this for initialization
    int id;
    void Start()
    {
        baloon.SetActive(true);
        // Indexes by tatooId, so characters needs at least tatooId + 1 children.
        characters.transform.GetChild(GameManager.Instance.tatooId).gameObject.SetActive(true);
    }

    public void onYesClick()
    {
        Application.LoadLevel("LevelSelection");
    }
    public void NextPatient()
    {
        popup.SetActive(true);
    }
    public void Home()
    {
        Application.LoadLevel("MainMenu");
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            popup.SetActive(false);
        }
    }
}
