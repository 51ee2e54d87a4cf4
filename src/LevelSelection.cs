/*
 * Builds the level map from saved progress and loads a level scene when its item is clicked,
 * passing that item's LevelId values on through GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

    public GameObject Levels;
    public GameObject Loading;
    public GameObject MyScroller;
    public GameObject StarParticle;
	// Use this for initialization
	void Start ()
    {
        Loading.SetActive(true);
        int id = PlayerPrefs.GetInt("Level");
        // The bound is inclusive: with Level saved as 2, children 0, 1 and 2 get their collider
        // and full white colour, and their children 1 and 2 are hidden.
        for (int i = 0; i <= id; i++)
        {
            Levels.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
            Levels.transform.GetChild(i).transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            Levels.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
            Levels.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(false);
        }
        // A first visit puts child 2 back on the furthest unlocked level, later visits put it on
        // GameManager.Instance.LevelId; an index above 5 slides the scroller to local x -2.4 in
        // one second.
        if (GameManager.Instance.isFirst)
        {
            Levels.transform.GetChild(id).transform.GetChild(2).gameObject.SetActive(true);
            if (id > 5)
            {
                iTween.MoveTo(MyScroller, iTween.Hash("x", -2.4f, "time", 1.0f, "easetype", iTween.EaseType.linear,"islocal", true));
            }
        }
        else
        {
            Levels.transform.GetChild(GameManager.Instance.LevelId).transform.GetChild(2).gameObject.SetActive(true);
            if (GameManager.Instance.LevelId > 5)
            {
                iTween.MoveTo(MyScroller, iTween.Hash("x", -2.4f, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true));
            }
        }

    }
    public void onLevelClick(tk2dUIItem name)
    {
        GameManager.Instance.tatooId = name.GetComponent<LevelId>().Id;
        GameManager.Instance.CharacterId = name.GetComponent<LevelId>().CharacterId;
        // Loads the scene named like the clicked item's GameObject, so each item must carry a
        // scene's name.
        Application.LoadLevel(name.name);
    }

    public void onHomeClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
