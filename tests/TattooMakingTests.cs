/*
 * Exercises the tattoo-making stage for patient 3 (tatooId is set in the constructor). Maker
 * builds a TattoomakerScript scene and runs the sticker, tattoo machine, camera and save flow. The
 * other tests drive TattooMachine, TattooMachineScript and SprayDragTattooMaking on their own. The
 * stars, pointer and spray objects are shared, and spray waits off-screen at x = 8 until a machine
 * hands over to it.
 */
using UnityEngine;
using Xunit;
using static Host;

public class TattooMakingTests : EngineTest
{
    readonly GameObject stars, pointer, spray;

    public TattooMakingTests()
    {
        GameManager.Instance.tatooId = 3;
        (stars, pointer, spray) = (Make("Stars", active: false), Box("Pointer", null, 0f, 0f, false), Make("Spray", null, 8f, -4f, false));
    }

    static TattoomakerScript Maker()
    {
        var maker = Make("Maker").AddComponent<TattoomakerScript>();
        // The patients are built with alpha 0 tattoo sprites at child 0.
        maker.Characters = Patients("Patients", 0f);
        // Shirt and Bandage go under the patient chosen by tatooId, so they become children 1 and
        // 2 after the tattoo sprite.
        Make("Shirt", Child(maker.Characters, GameManager.Instance.tatooId));
        Make("Bandage", Child(maker.Characters, GameManager.Instance.tatooId));
        maker.StickerAnim = Make("Sticker", null, 1f, -1f);
        maker.StickerAnim.AddComponent<ObjMove>().enabled = false;
        maker.StickerAnim.AddComponent<Animator>().enabled = false;
        // The same StickerPointer object is both ObjMove's Pointer and the maker's own.
        maker.StickerAnim.GetComponent<ObjMove>().Pointer = maker.StickerPointer = Make("StickerPointer", active: false);
        maker.DepthMask = Make("DepthMask");
        maker.Tattoomachine = Make("TattooMachine", null, 8f, -4f, false);
        maker.FrameButtons = Make("FrameButtons", active: false);
        for (int i = 0; i < 3; i++) Make("Frame" + i, maker.FrameButtons);
        maker.StarPart = Make("Stars");
        maker.Loading = Make("Loading", active: false);
        maker.CameraButton = Make("Camera");
        maker.BackButton = Make("Back");
        maker.tray = Make("Tray");
        maker.Frame = Make("Frame", active: false);
        maker.popup = Make("Popup", active: false);
        Engine.Frame();
        return maker;
    }

    [Fact]
    public void TattooMakerPlaysTheStickerThenPhotographsAndSaves()
    {
        var maker = Maker();
        var patient = Child(maker.Characters, 3);
        // Patient 3 and its tattoo sprite are shown, and the sticker is set to y = -1.28.
        Assert.True(patient.activeSelf && Child(patient, 0).activeSelf);
        Assert.Equal(-1.28f, maker.StickerAnim.transform.position.y);
        Engine.Run(1f);
        // The sticker is near x = -5 at 1 s with its pointer off. At 2.1 s it rests at 0.03 with
        // the pointer on.
        Assert.InRange(X(maker.StickerAnim.transform), -5.5f, -4.5f);
        Assert.False(maker.StickerPointer.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(0.03f, X(maker.StickerAnim.transform));
        Assert.True(maker.StickerPointer.activeSelf);
        // Playing the sticker enables its animator and hides the pointer. 2.2 s later the machine
        // is at x = 0 and the sticker is hidden.
        maker.PlayStickerAnim();
        Assert.True(maker.StickerAnim.GetComponent<Animator>().enabled && !maker.StickerPointer.activeSelf);
        Engine.Run(2.2f);
        Assert.True(maker.Tattoomachine.activeSelf && !maker.StickerAnim.activeSelf);
        Assert.Equal(0f, X(maker.Tattoomachine.transform));
        Engine.Run(1.2f);
        Assert.True(Alpha(Child(patient, 0)) >= 1f);
        // The camera shows the loading screen and only frame button 0 for patient 3. It hides the
        // shirt (child 1), the camera, back and tray.
        maker.CameraFunc();
        Assert.True(maker.Loading.activeSelf && maker.FrameButtons.activeSelf && Child(maker.FrameButtons, 0).activeSelf);
        Assert.False(Child(patient, 1).activeSelf || maker.CameraButton.activeSelf || maker.BackButton.activeSelf || maker.tray.activeSelf);
        Assert.False(Child(maker.FrameButtons, 1).activeSelf || Child(maker.FrameButtons, 2).activeSelf);
        // The frame appears between 4.9 s and 5.1 s.
        Engine.Run(4.9f);
        Assert.False(maker.Frame.activeSelf);
        Engine.Run(0.2f);
        Assert.True(maker.Frame.activeSelf);
        maker.onNextClick(null);
        Assert.True(maker.popup.activeSelf && !maker.FrameButtons.activeSelf);
        // After Home, Yes saves 6 for patient 3 and loads MainMenu. The next Yes loads
        // LevelSelection.
        maker.Home();
        maker.onYesClick();
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        Assert.Equal("MainMenu", Engine.loadedLevel);
        maker.onYesClick();
        Assert.Equal("LevelSelection", Engine.loadedLevel);
        maker.MoreFun();
        Assert.Equal(DMAD.Instance.ShowMoreFun(), Engine.openedUrl);
        maker.RateUs();
        Assert.Equal(DMAD.Instance.ShowRateUs(), Engine.openedUrl);
        Engine.loadedLevel = null;
        maker.onBackClick();
        Assert.Equal("LevelSelection", Engine.loadedLevel);
    }

    [Fact]
    public void PatientFiveKeepsAllFrameButtons()
    {
        GameManager.Instance.tatooId = 5;
        var maker = Maker();
        maker.CameraFunc();
        // For patient 5, buttons 1 and 2 stay on as well.
        Assert.True(Child(maker.FrameButtons, 1).activeSelf && Child(maker.FrameButtons, 2).activeSelf);
    }

    [Fact]
    public void TattooMachineUncoversMasksAndCountsEachSpotOnce()
    {
        var machine = Box("Machine", null, 0f, -3.85f).AddComponent<TattooMachine>();
        machine.gameObject.AddComponent<AudioSource>();
        Box("Needle", machine.gameObject, 0f, -2.85f);
        machine.Tattoos = Make("Tattoos");
        GameObject tattoo = null;
        // Only the last of the four tattoos, index 3 to match tatooId, gets the two spots at
        // (-1.5, 1) and (1.5, 1).
        for (int i = 0; i < 4; i++) tattoo = Make("Tattoo", machine.Tattoos, active: false);
        for (int i = 0; i < 2; i++) Box("Spot", tattoo, 3f * i - 1.5f, 1f);
        // The needle sits one unit above the body. Dragging the body to (0, 1) puts the needle on
        // the mask at (0, 2), and (-1.5, 0) puts it on the first spot.
        Box("Mask", null, 0f, 2f).tag = "Mask";
        machine.PBar = Bar("Bar");
        machine.MachinePointer = pointer;
        machine.DepthMask = Make("DepthMask", active: false);
        machine.StarParticles = stars;
        machine.Spray = spray;
        Engine.Frame();
        // Start-up shows tattoo 3 and the depth mask.
        Assert.True(tattoo.activeSelf && machine.DepthMask.activeSelf);
        Drag(machine.gameObject, 0f, 1f);
        // Clearing the mask removes every Mask-tagged object but adds nothing to the bar.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Mask"));
        Assert.Equal(0f, Fill(machine.PBar));
        Drag(machine.gameObject, -1.5f, 0f);
        Drag(machine.gameObject, -1.5f, 0f);
        // Two visits to the same spot still give 0.2, so each spot counts once.
        Near(0.2f, Fill(machine.PBar));
        Assert.False(stars.activeSelf);
        // The second spot brings the bar to 0.4, turns on the stars and hides the bar. 0.8 s later
        // the spray is at x = 0, the depth mask is off and the machine is at -7.
        Drag(machine.gameObject, 1.5f, 0f);
        Near(0.4f, Fill(machine.PBar));
        Assert.True(stars.activeSelf && !machine.PBar.activeSelf);
        Engine.Run(0.8f);
        Assert.True(spray.activeSelf && !machine.DepthMask.activeSelf);
        Assert.Equal(0f, X(spray.transform));
        Assert.Equal(-7f, X(machine));
    }

    [Fact]
    public void MachineScriptInksTheTattooThenHandsOnToTheSpray()
    {
        var machine = Tool<TattooMachineScript>("Machine", 0f, -3.9f);
        Box("Needle", machine.gameObject, 0f, -2.9f);
        machine.Tattoos = Patients("Tattoos", 0f);
        machine.Pbar = Bar("Bar");
        machine.EffectParticles = stars;
        machine.Spray = spray;
        // After 190 frames patient 3's tattoo alpha is between 0.55 and 0.6, and the machine and
        // bar are still up. Ten more frames finish the stage.
        Drag(machine.gameObject, 0f, -1f, 190, false);
        Assert.InRange(Alpha(Child(Child(machine.Tattoos, 3), 0)), 0.55f, 0.6f);
        Assert.True(machine.gameObject.activeSelf && machine.Pbar.activeSelf);
        Drag(machine.gameObject, 0f, -1f, 10);
        Assert.False(machine.gameObject.activeSelf || machine.Pbar.activeSelf);
        Assert.True(spray.activeSelf && stars.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(0f, X(spray.transform));
    }

    [Fact]
    public void SprayFadesTheTattooInAndItsOutlineOut()
    {
        var sprayer = Tool<SprayDragTattooMaking>("Sprayer", 0f, -3.94f);
        sprayer.SprayAfterPick = Box("Nozzle", sprayer.gameObject, 0f, -3.94f, false);
        sprayer.SprayAfterPick.AddComponent<AudioSource>();
        sprayer.Tattoos = Make("Tattoos");
        // The four tattoos start at alpha 0. The outlines come from Patients at full alpha.
        for (int i = 0; i < 4; i++) Sprite("Tattoo", sprayer.Tattoos, 0f, 1f, 0f);
        sprayer.TattooOutlines = Patients("Outlines");
        sprayer.SprayBar = Bar("Bar");
        sprayer.Injection = Make("Injection", null, 8f, -4f);
        sprayer.Pointer = pointer;
        sprayer.StarParticle = stars;
        var outline = Child(Child(sprayer.TattooOutlines, 3), 0);
        // After 50 frames the tattoo has risen to 0.15–0.2 while its outline has dropped to
        // 0.4–0.5. After 340 frames the tattoo is full, the outline is hidden, the bar is about 1
        // and the sprayer is destroyed.
        Drag(sprayer.gameObject, 0f, 1f, 50, false);
        Assert.InRange(Alpha(Child(sprayer.Tattoos, 3)), 0.15f, 0.2f);
        Assert.InRange(Alpha(outline), 0.4f, 0.5f);
        Drag(sprayer.gameObject, 0f, 1f, 290);
        Assert.True(Alpha(Child(sprayer.Tattoos, 3)) >= 1f && !outline.activeSelf);
        Assert.InRange(Fill(sprayer.SprayBar), 0.99f, 1.01f);
        Assert.False(sprayer);
        Engine.Run(0.6f);
        Assert.Equal(0f, X(sprayer.Injection.transform));
    }
}
