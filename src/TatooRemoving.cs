/*
 * Shows the chosen tattoo's character on start and navigates by build index: next loads the
 * following scene and back goes two scenes back, so the build order must keep that spacing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TatooRemoving : MonoBehaviour
{
    public GameObject Characters;
    public GameObject ToolEffects;
    public GameObject Drops;
    public GameObject SteamDrops;
    public GameObject Loading;
        // Use this for initialization
        void Start ()
    {
        Characters.transform.GetChild(GameManager.Instance.tatooId).gameObject.SetActive(true);
	}
	
    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
   
    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel - 2);
    }
    // Update is called once per frame
    void Update ()
    {
		
	}
}
