/*
 * Drives the menu-side components: splash, main menu, level selection, character selection,
 * loading screen and last scene. Each test builds only the objects a component reads, steps frames
 * or calls its handlers, then checks what Engine recorded (loadedLevel, openedUrl, quitAsked)
 * together with PlayerPrefs and GameManager. Scene loads appear as build indices or scene names
 * depending on how each component asks.
 */
using UnityEngine;
using Xunit;
using static Host;

public class MenuTests : EngineTest
{
    [Fact]
    public void SplashStoryMovesOnAfterSevenSecondsOrOnNext()
    {
        var splash = Make("Splash").AddComponent<SplashStory>();
        // Nothing loads at 6.9 s, and build index 1 is loaded by 7.1 s. Next loads index 2
        // straight away.
        Engine.Run(6.9f);
        Assert.Null(Engine.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(1, Engine.loadedLevel);
        splash.onNextClick();
        Assert.Equal(2, Engine.loadedLevel);
    }

    static MainMenu Menu(bool mute)
    {
        // The mute flag is set before MainMenu is added and a frame is run. Tests therefore see
        // the state the menu applies at start-up.
        GameManager.Instance.isMute = mute;
        var menu = Make("Menu").AddComponent<MainMenu>();
        menu.MusicButton = Make("Music");
        menu.SoundOffButton = Make("SoundOff");
        menu.BgSound = Make("Music");
        // The AudioSource is needed because the tests read its mute flag.
        menu.BgSound.AddComponent<AudioSource>();
        menu.ExitMenu = Make("ExitMenu", active: false);
        menu.ArrowMask = Box("ArrowMask");
        Engine.Frame();
        return menu;
    }

    [Fact]
    public void MainMenuAppliesTheSavedMuteStateAndTogglesSound()
    {
        var menu = Menu(true);
        Assert.True(menu.SoundOffButton.activeSelf && !menu.MusicButton.activeSelf && AudioListener.pause);
        Assert.True(menu.BgSound.GetComponent<AudioSource>().mute);
        menu.SoundOn();
        Assert.True(!menu.SoundOffButton.activeSelf && menu.MusicButton.activeSelf && !AudioListener.pause);
        Assert.False(menu.BgSound.GetComponent<AudioSource>().mute || GameManager.Instance.isMute);
        menu.Soundoff();
        Assert.True(GameManager.Instance.isMute && AudioListener.pause && !menu.MusicButton.activeSelf);
    }

    [Fact]
    public void EscapeTogglesTheExitMenuAndExitQuits()
    {
        var menu = Menu(false);
        // A second Frame with no new Press leaves the menu open, so each press toggles once. The
        // second Press closes it.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(menu.ExitMenu.activeSelf);
        Engine.Frame();
        Assert.True(menu.ExitMenu.activeSelf);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(menu.ExitMenu.activeSelf);
        menu.ExitMenu.SetActive(true);
        menu.ExitPanel();
        Assert.False(menu.ExitMenu.activeSelf);
        menu.Exit();
        Assert.True(Engine.quitAsked);
    }

    [Fact]
    public void ArrowMaskShrinksAndPlayLoadsTheNextLevel()
    {
        var menu = Menu(false);
        // The arrow mask has no collider. Its y scale is about 0.5 after 1 s and exactly 0 after
        // 2.1 s.
        Assert.Null(menu.ArrowMask.GetComponent<BoxCollider>());
        Engine.Run(1f);
        Near(0.5f, menu.ArrowMask.transform.localScale.y);
        Engine.Run(1.1f);
        Assert.Equal(0f, menu.ArrowMask.transform.localScale.y);
        // With the current index set to 1, Play loads index 2.
        Application.loadedLevel = 1;
        menu.LevelSelection();
        Assert.Equal(2, Engine.loadedLevel);
    }

    [Fact]
    public void MenuLinksOpenTheirPages()
    {
        var menu = Menu(false);
        menu.RateUs();
        // The opened URLs must equal the values DMAD.Instance gives for rate-us and more-fun.
        Assert.Equal(DMAD.Instance.ShowRateUs(), Engine.openedUrl);
        menu.MoreFun();
        Assert.Equal(DMAD.Instance.ShowMoreFun(), Engine.openedUrl);
        menu.OpenFB();
        Assert.Contains("facebook.com", Engine.openedUrl);
    }

    /// <summary>
    /// Builds ten locked level buttons, each with its collider off and a grey icon. Children are
    /// Icon, Lock and Marker at indices 0, 1 and 2. Index 4 is named TattooMaking. CharacterId is i
    /// / 3, so levels 0–2 get 0, 3–5 get 1, 6–8 get 2 and 9 gets 3.
    /// </summary>
    static LevelSelection Selection(int saved)
    {
        PlayerPrefs.SetInt("Level", saved);
        var selection = Make("Selection").AddComponent<LevelSelection>();
        selection.Levels = Make("Levels");
        selection.Loading = Make("Loading", active: false);
        selection.MyScroller = Make("Scroller");
        for (int i = 0; i < 10; i++)
        {
            var level = Box(i == 4 ? "TattooMaking" : "Level" + i, selection.Levels);
            level.GetComponent<BoxCollider>().enabled = false;
            level.AddComponent<tk2dUIItem>();
            var id = level.AddComponent<LevelId>();
            id.Id = i;
            id.CharacterId = i / 3;
            Make("Icon", level).AddComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            Make("Lock", level);
            Make("Marker", level);
        }
        Engine.Frame();
        return selection;
    }

    static GameObject Level(LevelSelection s, int i) => Child(s.Levels, i);
    /// <summary>
    /// A level is marked when its child 2, the Marker, is active.
    /// </summary>
    static bool Marked(LevelSelection s, int i) => Child(Level(s, i), 2).activeSelf;

    [Fact]
    public void LevelSelectionUnlocksUpToTheSavedLevel()
    {
        // With 7 saved, levels 0 to 7 get their collider back, a full-red icon and a hidden lock.
        // Only level 7 is marked and level 8 stays locked. After 1.1 s the scroller is at -2.4.
        var selection = Selection(7);
        Assert.True(selection.Loading.activeSelf);
        for (int i = 0; i <= 7; i++)
        {
            Assert.True(Level(selection, i).GetComponent<BoxCollider>().enabled);
            Assert.Equal(1f, Level(selection, i).transform.GetChild(0).GetComponent<tk2dSprite>().color.r);
            Assert.False(Child(Level(selection, i), 1).activeSelf);
            Assert.Equal(i == 7, Marked(selection, i));
        }
        Assert.False(Level(selection, 8).GetComponent<BoxCollider>().enabled);
        Assert.True(Child(Level(selection, 8), 1).activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(-2.4f, selection.MyScroller.transform.localPosition.x);
    }

    /// <summary>
    /// On the first visit the saved level is marked. Otherwise GameManager.LevelId is marked. Rows
    /// marking 5 or 3 leave the scroller at 0, while marking 6 scrolls it to -2.4.
    /// </summary>
    [Theory]
    [InlineData(true, 5, 0, 5, 0f)]
    [InlineData(false, 7, 3, 3, 0f)]
    [InlineData(false, 7, 6, 6, -2.4f)]
    public void LevelSelectionMarksAndScrollsToTheRightLevel(bool first, int saved, int levelId, int marked, float x)
    {
        GameManager.Instance.isFirst = first;
        GameManager.Instance.LevelId = levelId;
        var selection = Selection(saved);
        Engine.Run(1.1f);
        for (int i = 0; i <= saved; i++) Assert.Equal(i == marked, Marked(selection, i));
        Assert.Equal(x, selection.MyScroller.transform.localPosition.x);
    }

    [Fact]
    public void LevelButtonStoresItsIdsAndLoadsItsScene()
    {
        var selection = Selection(9);
        // Clicking level 4 stores tatooId 4 and CharacterId 1 (4 / 3) and loads the scene named
        // after the button, TattooMaking.
        selection.onLevelClick(Level(selection, 4).GetComponent<tk2dUIItem>());
        Assert.Equal(4, GameManager.Instance.tatooId);
        Assert.Equal(1, GameManager.Instance.CharacterId);
        Assert.Equal("TattooMaking", Engine.loadedLevel);
        // With the current index at 2, Home loads index 1.
        Application.loadedLevel = 2;
        selection.onHomeClick();
        Assert.Equal(1, Engine.loadedLevel);
    }

    [Fact]
    public void CharacterSelectionSlidesInAndMovesOn()
    {
        var selection = Make("Selection").AddComponent<CharacterSelection>();
        // The scroller and Next both start off to the right at x = 9.
        selection.MY_Scroller = Make("Scroller", null, 9f);
        selection.Next = Make("Next", null, 9f);
        Engine.Frame();
        selection.ShowCharacters();
        // Next is still at 9 at 0.9 s. By 2.2 s the scroller is at 0 and Next is at 2.55.
        Engine.Run(0.9f);
        Assert.Equal(9f, X(selection.Next.transform));
        Engine.Run(1.3f);
        Assert.Equal(0f, X(selection.MY_Scroller.transform));
        Assert.Equal(2.55f, X(selection.Next.transform));
        // With the current index set to 3, character click loads 4, Next loads 5 and Back loads 4.
        Application.loadedLevel = 3;
        selection.onCharacterClick(null);
        Assert.Equal(4, Engine.loadedLevel);
        selection.onNextClick();
        Assert.Equal(5, Engine.loadedLevel);
        selection.onBackClick();
        Assert.Equal(4, Engine.loadedLevel);
    }

    [Theory]
    [InlineData(true, "Interstitial")]
    [InlineData(false, "CrossPromotion")]
    public void LoadingScreenShowsItsAdAnimatesAndHides(bool inter, string ad)
    {
        // shown is cleared first so that a value left by another test cannot pass or fail the
        // checks below.
        AdsCalling.Instance.shown = null;
        var screen = Make("Loading").AddComponent<LoadingScreen>();
        screen.isInter = inter;
        Make("Text", screen.gameObject);
        var animator = Make("Needle", screen.gameObject).AddComponent<Animator>();
        animator.enabled = false;
        // The ad is requested between 0.45 s and 0.55 s. Interstitial or CrossPromotion is chosen
        // by isInter.
        Engine.Run(0.45f);
        Assert.Null(AdsCalling.Instance.shown);
        Engine.Run(0.1f);
        Assert.Equal(ad, AdsCalling.Instance.shown);
        // The needle animator is still off at 1.25 s and on by 1.35 s. The screen hides itself by
        // 5.05 s.
        Engine.Run(0.7f);
        Assert.False(animator.enabled);
        Engine.Run(0.1f);
        Assert.True(animator.enabled && screen.gameObject.activeSelf);
        Engine.Run(3.7f);
        Assert.False(screen.gameObject.activeSelf);
    }

    [Fact]
    public void LastSceneShowsThePatientAndItsPopupGoesOn()
    {
        // tatooId 2 selects patient child 2, and the balloon shows at start-up.
        GameManager.Instance.tatooId = 2;
        var last = Make("Last").AddComponent<LastScene>();
        last.baloon = Make("Balloon", active: false);
        last.characters = Make("Patients");
        for (int i = 0; i < 4; i++) Make("Patient" + i, last.characters, active: false);
        last.popup = Make("Popup", active: false);
        Engine.Frame();
        Assert.True(last.baloon.activeSelf && Child(last.characters, 2).activeSelf);
        last.NextPatient();
        Assert.True(last.popup.activeSelf);
        // Escape closes the popup that NextPatient opened.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(last.popup.activeSelf);
        last.NextPatient();
        // Yes loads LevelSelection and leaves the saved level at 0. Home loads MainMenu.
        last.onYesClick();
        Assert.Equal("LevelSelection", Engine.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        last.Home();
        Assert.Equal("MainMenu", Engine.loadedLevel);
    }
}
