/*
 * Builds one shared set-up for the tattoo-removal chain: ice bag, tissue, laser and steam gun,
 * wired to shared drops, progress bar, pointer and stars, with patient 1's tattoo as the target.
 * The ice bag starts at its rack at x = 0, and the later tools wait off to the right at x = 8
 * until the previous stage calls them. Each test then moves one tool over the patient and checks
 * both its effect and the hand-off to the next tool. Two tests use their own TatooFading and
 * TatooRemoving components on the same tattoos.
 */
using UnityEngine;
using Xunit;
using static Host;

public class RemovalTests : EngineTest
{
    readonly GameObject tattoos, stars, drops, bar;
    readonly DragIceBag iceBag;
    readonly TissueScript tissue;
    readonly DragLazerGun laser;
    readonly DragSteamGun steamGun;

    public RemovalTests()
    {
        (tattoos, stars, drops, bar) = (Patients("Tattoos"), Make("Stars", active: false), Sprite("Drops", null, -1f, 0f, 0f), Bar("Bar"));
        iceBag = Tool<DragIceBag>("IceBag", 0f, -4.2f);
        tissue = Tool<TissueScript>("Tissue", 8f, -4.2f);
        laser = Tool<DragLazerGun>("Laser", 8f, -3.17f);
        steamGun = Tool<DragSteamGun>("SteamGun", 8f, -3.17f);
        // tatooId 1 selects patient child 1. That patient's tattoo sprite is the one the laser and
        // steam tests fade.
        GameManager.Instance.tatooId = 1;
        Make("Held", iceBag.gameObject, 0f, -4.2f, false);
        iceBag.Drops = tissue.Drops = drops;
        iceBag.Pbar = tissue.Pbar = bar;
        iceBag.Tissue = tissue.gameObject;
        // One pointer object is shared by all four tools.
        iceBag.Pointer = tissue.Pointer = laser.Pointer = steamGun.Pointer = Box("Pointer", null, -1f, 0f, false);
        iceBag.StarParticle = tissue.StarParticle = laser.StarParticle = steamGun.StarParticle = stars;
        tissue.TissueAfterPick = Box("TissueHeld", tissue.gameObject, 8f, -4.2f, false);
        tissue.ColorOnTissue = Make("ColorOnTissue", tissue.gameObject, 8f, -4.2f);
        tissue.ColorOnTissue.AddComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        tissue.Lazer = laser.gameObject;
        Make("Beam", Box("Head", laser.gameObject, 8f, -3.17f, false), 8f, -3.17f, false);
        laser.Tatoo = steamGun.Tatoo = tattoos;
        laser.Machine = steamGun.gameObject;
        Make("Steam", steamGun.gameObject, 8f, -3.17f, false);
        steamGun.SteamCollider = Box("Nozzle", steamGun.gameObject, 8f, -2.07f);
        steamGun.SteamDrops = Sprite("SteamDrops", null, 0f, 0f, 0f);
        steamGun.Clock = Make("Clock", null, -9f, 2f);
        steamGun.Clock.AddComponent<AudioSource>();
        steamGun.Clock.AddComponent<Animator>().enabled = false;
        Make("Needle", steamGun.Clock).AddComponent<Animator>().enabled = false;
        steamGun.Baloons = Make("Balloons", active: false);
        steamGun.NextButton = Make("Next", active: false);
        // One frame lets every component run its start-up before the tests begin.
        Engine.Frame();
    }

    [Fact]
    public void TatooFadingGrowsTheCreamThenLetsItBeClicked()
    {
        var fading = Make("Fading").AddComponent<TatooFading>();
        fading.Characters = tattoos;
        fading.pointer = Make("Pointer");
        fading.Tube = Make("Tube");
        fading.Tube.AddComponent<MeshRenderer>();
        fading.Tube.AddComponent<tk2dButton>();
        var cream = Box("Cream", fading.Tube);
        cream.transform.localScale = new Vector3(0f, 0f, 1f);
        cream.GetComponent<BoxCollider>().enabled = false;
        Engine.Frame();
        Assert.True(Child(tattoos, 1).activeSelf);
        // Each tube click grows the cream by 0.2 on y, so five clicks reach 1.0. The pointer is
        // hidden by then.
        for (int i = 1; i <= 5; i++)
        {
            fading.onTubeClick();
            Near(0.2f * i, cream.transform.localScale.y);
        }
        Assert.True(fading.Tube.GetComponent<MeshRenderer>().enabled && !fading.pointer.activeSelf);
        // A sixth click hides the tube's renderer, disables its button and enables the cream's
        // collider.
        fading.onTubeClick();
        Assert.False(fading.Tube.GetComponent<MeshRenderer>().enabled || fading.Tube.GetComponent<tk2dButton>().enabled);
        Assert.True(cream.GetComponent<BoxCollider>().enabled);
        fading.onNextClick();
        Assert.Equal("TatooRemoving", Engine.loadedLevel);
        fading.onBackClick();
        Assert.Equal("CheckUp", Engine.loadedLevel);
    }

    [Fact]
    public void TatooRemovingShowsThePatientAndMovesOn()
    {
        var removing = Make("Removing").AddComponent<TatooRemoving>();
        removing.Characters = tattoos;
        Engine.Frame();
        Assert.True(Child(tattoos, 1).activeSelf);
        // With the current index at 5, Next loads 6 and Back loads 4.
        Application.loadedLevel = 5;
        removing.onNextClick();
        Assert.Equal(6, Engine.loadedLevel);
        removing.onBackClick();
        Assert.Equal(4, Engine.loadedLevel);
    }

    [Fact]
    public void IceBagFillsTheDropsThenBringsTheTissue()
    {
        // The first 100-frame drag passes false as its last argument and leaves the drops about
        // half visible, matching the bar. The next 100 frames fill them.
        Drag(iceBag.gameObject, -1f, 0f, 100, false);
        Assert.InRange(Alpha(drops), 0.4f, 0.6f);
        Assert.Equal(Alpha(drops), Fill(bar), 0.001f);
        Drag(iceBag.gameObject, -1f, 0f, 100);
        Assert.True(Alpha(drops) >= 1f);
        // 0.6 s later the tissue has reached x = 0 and the ice bag is destroyed.
        Engine.Run(0.6f);
        Assert.Equal(0f, X(tissue));
        Assert.False(iceBag);
    }

    [Fact]
    public void TissueWipesTheDropsThenBringsTheLaser()
    {
        // The stage is set as the ice bag leaves it: drops full, bag parked at -8 and tissue at
        // the rack.
        SetAlpha(drops, 1f);
        iceBag.transform.position = new Vector3(-8f, 0f, 0f);
        tissue.transform.position = new Vector3(0f, -4.2f, 0f);
        // 210 frames wipe the drops to 0 and bring the colour on the tissue up to about 1. Then
        // the laser arrives at x = 0 and the tissue is parked at -8.
        Drag(tissue.gameObject, -1f, 0f, 210);
        Assert.True(Alpha(drops) <= 0f);
        Near(1f, Alpha(tissue.ColorOnTissue));
        Engine.Run(0.6f);
        Assert.Equal(0f, X(laser));
        Assert.Equal(-8f, X(tissue));
    }

    [Fact]
    public void LaserFadesTheTattooThenBringsTheSteamGun()
    {
        var tattoo = Child(Child(tattoos, 1), 0);
        laser.transform.position = new Vector3(0f, -3.17f, 0f);
        Drag(laser.gameObject, 0f, 0f, 100, false);
        // The beam, child 0 of the laser's head, is on while the laser is held.
        Assert.True(Child(Child(laser.gameObject, 0), 0).activeSelf);
        // After 100 frames the tattoo alpha is between 0.7 and 0.85. After 410 frames it has only
        // dropped to about 0.2, and the steam gun then comes to x = 0.
        Assert.InRange(Alpha(tattoo), 0.7f, 0.85f);
        Drag(laser.gameObject, 0f, 0f, 310);
        Near(0.2f, Alpha(tattoo));
        Engine.Run(0.6f);
        Assert.Equal(0f, X(steamGun));
    }

    [Fact]
    public void SteamGunFillsTheDropsThenTheClockFadesThemAndTheTattoo()
    {
        var tattoo = Child(Child(tattoos, 1), 0);
        steamGun.transform.position = new Vector3(0f, -3.17f, 0f);
        // The drag ends with the gun at (0, -1.1), and 205 frames fill the steam drops.
        Drag(steamGun.gameObject, 0f, -1.1f, 205);
        Assert.True(Alpha(steamGun.SteamDrops) >= 1f);
        Engine.Run(0.6f);
        // After 0.6 s the clock is at -2.04 with its needle animator running.
        Assert.Equal(-2.04f, X(steamGun.Clock.transform));
        Assert.True(Child(steamGun.Clock, 0).GetComponent<Animator>().enabled);
        Engine.Run(1.5f);
        // 1.5 s later the drops and the tattoo are both partly faded. 2.2 s after that the drops
        // are destroyed and the balloons and Next are shown.
        Assert.InRange(Alpha(steamGun.SteamDrops), 0.4f, 0.6f);
        Assert.InRange(Alpha(tattoo), 0.75f, 0.85f);
        Engine.Run(2.2f);
        Assert.False(steamGun.SteamDrops);
        Assert.True(steamGun.Baloons.activeSelf && steamGun.NextButton.activeSelf);
    }
}
