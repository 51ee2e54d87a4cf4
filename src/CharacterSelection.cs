/*
 * Slides the character scroller to x 0 and, one second later, the Next button to x 2.55. A
 * character click or Next loads the scene after the current build index, and Back loads the one
 * before it.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour
{
    public GameObject MY_Scroller;   //character selection
    public GameObject loading;
    public GameObject Next;

    void Start()
    {
    }

    public void ShowCharacters()
    {
        iTween.MoveTo(MY_Scroller, iTween.Hash("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
        // The one-second delay matches the scroller tween, so Next moves in only after the
        // scroller arrives.
        Invoke("ShowNext", 1f);
    }

    public void ShowNext()
    {
        iTween.MoveTo(Next, iTween.Hash("x", 2.55f, "time", 1f, "easetype", iTween.EaseType.linear));
    }

    public void onCharacterClick(tk2dUIItem Charac)
    {
        Application.LoadLevel(Application.loadedLevel+1);
    }

    public void onNextClick()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void onBackClick()
    {
        Application.LoadLevel(Application.loadedLevel-1);
    }

    void Update()
    {

    }
}
