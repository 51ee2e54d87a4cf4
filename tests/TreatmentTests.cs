/*
 * Tests that treatment-scene scripts move patients, tools and effects through their stages. Each
 * test builds game objects with the shared host helpers and assigns them to a script's fields. It
 * then drags the tool or advances engine time, and asserts positions, active flags, alpha, bar
 * fill and the level that was loaded. The constructor builds the stars, pointer, clock and
 * injection fixtures that several scripts share. Tissue wires three tissue script types through
 * one reflective path.
 */
using UnityEngine;
using Xunit;
using static Host;

public class TreatmentTests : EngineTest
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test gets its own copies
    /// of these fixtures.
    /// </summary>
    readonly GameObject stars, pointer, clock, injection;

    public TreatmentTests()
    {
        (stars, pointer, clock, injection) = (Make("Stars", active: false), Box("Pointer", null, 0f, 0f, false), Make("Clock", null, -9f, 2f), Make("Injection", null, 8f, -4f));
        // The clock's sound and animators start disabled so that tests can see a script enable
        // them; the Needle child is child 0, which later asserts read.
        clock.AddComponent<AudioSource>().enabled = false;
        clock.AddComponent<Animator>().enabled = false;
        Make("Needle", clock).AddComponent<Animator>().enabled = false;
    }

    [Fact]
    public void TreatmentSteamsThePatientThenBringsTheSkinPolish()
    {
        // Patient index 4 picks which child of Patients should become active; the check after the
        // first frame relies on it.
        GameManager.Instance.tatooId = 4;
        var treatment = Make("Treatment").AddComponent<TreatMentScript>();
        treatment.Chracters = Patients("Patients");
        treatment.ToolEffects = Make("ToolEffects");
        treatment.TubeEffect = Make("TubeEffect");
        treatment.pointer = pointer;
        treatment.SteamDrops = Sprite("SteamDrops", active: false);
        treatment.Clock = clock;
        treatment.StarParticle = stars;
        treatment.SkinPolish = Make("SkinPolish", null, 8f, -4f, false);
        // A single frame runs the setup before the patient and tool-effect checks.
        Engine.Frame();
        Assert.True(Child(treatment.Chracters, 4).activeSelf);
        Assert.Equal(new Vector3(-0.03f, -3.12f, 0f), treatment.ToolEffects.transform.position);
        treatment.ShowEffect();
        Assert.True(treatment.SteamDrops.activeSelf && !treatment.TubeEffect.activeSelf);
        // The time steps follow the sequence: after 0.6 s the clock is showing and ticking, after
        // a further 3.2 s the steam has faded and the sound is off, and after 1.1 s more the
        // polish has reached x -0.09.
        Engine.Run(0.6f);
        Assert.True(clock.activeSelf && clock.GetComponent<AudioSource>().enabled && Child(clock, 0).GetComponent<Animator>().enabled);
        Engine.Run(3.2f);
        Assert.True(Alpha(treatment.SteamDrops) <= 0f && !clock.GetComponent<AudioSource>().enabled);
        Engine.Run(1.1f);
        Assert.Equal(-0.09f, X(treatment.SkinPolish.transform));
        treatment.onNextClick();
        // Next stores Level 8 and loads LevelSelection.
        Assert.Equal(8, PlayerPrefs.GetInt("Level"));
        Assert.Equal("LevelSelection", Engine.loadedLevel);
        // loadedLevel is cleared first, so the assert that follows sees only the load done by the
        // back button.
        Engine.loadedLevel = null;
        treatment.onBackClick();
        Assert.Equal("LevelSelection", Engine.loadedLevel);
    }

    [Fact]
    public void SkinPolishFillsThenTheClockFadesItAndDetolComes()
    {
        var polish = Tool<DragSkinPolish>("SkinPolish", 0f, -4.1f);
        polish.Brush = Box("Brush", polish.gameObject, 0f, -4.1f, false);
        polish.PolishEffect = Sprite("Polish", null, 1f, 0f, 0f);
        polish.Pointer = pointer;
        polish.Clock = clock;
        polish.StarParticle = stars;
        polish.Detol = Make("Detol", null, 8f, -4f);
        // After the drag the polish overlay must be fully opaque before the timed steps begin.
        Drag(polish.gameObject, 1f, 0f, 205);
        Assert.True(Alpha(polish.PolishEffect) >= 1f);
        Engine.Run(0.6f);
        // 0.6 s after the fill, the clock has moved to x -2.04 and the needle animator is in its
        // ClockNeedle state.
        Assert.Equal(-2.04f, X(clock.transform));
        Assert.Equal("ClockNeedle", Child(clock, 0).GetComponent<Animator>().state);
        Engine.Run(3.5f);
        // Unity objects test false once they are destroyed, so this confirms the overlay was
        // removed once the clock finished.
        Assert.False(polish.PolishEffect);
        Assert.Equal("ClockAnim", clock.GetComponent<Animator>().state);
        Engine.Run(0.6f);
        Assert.Equal(0f, X(polish.Detol.transform));
        Assert.False(polish);
    }

    [Fact]
    public void SprayFillsItsEffectThenBringsTheInjection()
    {
        var spray = Tool<SkinPolishScript>("Spray", 0f, -3.93f);
        Make("Idle", spray.gameObject, 0f, -3.93f);
        Make("Held", spray.gameObject, 0f, -3.93f, false);
        spray.SprayAfterPick = Box("Nozzle", spray.gameObject, 0f, -3.93f, false);
        spray.SprayAfterPick.AddComponent<AudioSource>();
        spray.SprayEffect = Sprite("Effect", null, 1f, -1f, 0f);
        spray.Tubeeffect = Make("TubeEffect");
        spray.SprayBar = Bar("Bar");
        spray.Injection = injection;
        spray.Pointer = pointer;
        spray.StarParticle = stars;
        Drag(spray.gameObject, 1f, -1f, 105);
        Assert.True(Alpha(spray.SprayEffect) >= 1f && !spray.Tubeeffect.activeSelf);
        // Once its effect is full, the spray tool has destroyed itself.
        Assert.False(spray);
        Engine.Run(0.6f);
        Assert.Equal(0f, X(injection.transform));
    }

    [Fact]
    public void TubePopsEachPimpleAndShowsNextAfterTheLast()
    {
        var tube = Tool<TubeDrag>("Tube", -1.65f, -4.33f);
        tube.pimpleCollider = Box("Tip", tube.gameObject, -1.65f, -3.33f);
        Make("Squeeze", tube.gameObject, -1.65f, -4.33f).transform.localScale = new Vector3(0f, 1f, 1f);
        tube.pimples = Make("Pimples");
        // This makes two pimples at x 1 and x -1 (1 - 2*i for i = 0 and 1), each with a Pus child.
        for (int i = 0; i < 2; i++) Make("Pus", Box("Pimple", tube.pimples, 1f - 2 * i, 0f));
        tube.Patchremover = Make("PatchRemover", null, 8f, -4f);
        tube.nextbutton = Make("Next", active: false);
        tube.StarPart = stars;
        // The tip sits one unit above the tube, so dragging to (1, -1) leaves the tube at (1, 0)
        // with its tip on the first pimple.
        Drag(tube.gameObject, 1f, -1f);
        Assert.Equal(new Vector3(1f, 0f, 0f), tube.transform.position);
        Engine.Run(2.1f);
        // After one pimple only that pimple is hidden, Next stays hidden and the tube returns to
        // its start x of -1.65.
        Assert.False(Child(tube.pimples, 0).activeSelf || tube.nextbutton.activeSelf);
        Assert.Equal(-1.65f, X(tube));
        Drag(tube.gameObject, -1f, -1f);
        Engine.Run(2.1f);
        Assert.False(Child(tube.pimples, 1).activeSelf);
        // Next and the stars appear only after the last pimple is popped.
        Assert.True(tube.nextbutton.activeSelf && stars.activeSelf);
        tube.NextButton();
        Engine.Run(0.6f);
        Assert.False(tube.nextbutton.activeSelf);
        Assert.Equal(0f, X(tube.Patchremover.transform));
    }

    [Fact]
    public void GlueGunGrowsTheGlueThenTurnsItIntoAButton()
    {
        var gun = Tool<GluGunScript>("GlueGun", 0f, -4.16f);
        gun.WoundCollider = Box("Tip", gun.gameObject, 0f, -3.16f);
        gun.Pointer = Box("Wound", null, 0f, 1f, false);
        gun.GluEffect = Make("Glue", null, 0f, 1f);
        gun.GluEffect.transform.localScale = new Vector3(0f, 0f, 1f);
        gun.GluEffect.AddComponent<tk2dButton>().enabled = false;
        gun.Wounds = Make("Wounds", active: false);
        gun.StarPart = stars;
        Drag(gun.gameObject, 0f, 0f);
        // The gun snaps to (0.6, 1.2) when its tip reaches the wound.
        Assert.Equal(new Vector3(0.6f, 1.2f, 0f), gun.transform.position);
        Engine.Run(1.6f);
        // After 1.6 s the glue has grown to x scale 0.7 and its button is enabled; 0.6 s later the
        // gun has moved off to x -8.
        Assert.Equal(0.7f, gun.GluEffect.transform.localScale.x);
        Assert.True(gun.GluEffect.GetComponent<tk2dButton>().enabled && stars.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(-8f, X(gun));
    }

    /// <summary>A tissue in its box over two blood spots (the tattoo at child 1), wired as the scene
    /// wires it, by field name.</summary>
    T Tissue<T>(GameObject box, GameObject blood) where T : MonoBehaviour, new()
    {
        // Two blood spots are made at x 1 and x 3.
        for (int i = 0; i < 2; i++) Sprite("Blood", blood, 1f + 2 * i, 0f);
        var tissue = Box("Tissue", box, -3.09f, -3.26f).AddComponent<T>();
        tissue.gameObject.AddComponent<MeshRenderer>();
        tissue.gameObject.AddComponent<AudioSource>();
        var dust = Make("DustPointers", active: false);
        for (int i = 0; i < 2; i++) Make("Dust", dust).AddComponent<MeshRenderer>();
        // Values are assigned by field name. GetField returns null for a name the type lacks, and
        // ?. skips it, so one helper can serve all three tissue types even though their fields
        // differ.
        foreach (var (name, value) in new[] { ("Blood", blood), ("Pbar", Bar("Bar")), ("TissueBox", box), ("DustPointers", dust), ("StarPart", stars), ("Next", Make("Next", active: false)) })
        {
            typeof(T).GetField(name)?.SetValue(tissue, value);
        }
        return tissue;
    }

    [Fact]
    public void FirstWipedBloodSpotBringsTheBandage()
    {
        GameObject box = Make("TissueBox", null, -3f, -4f), blood = Make("Blood");
        var tissue = Tissue<DragTissue>(box, blood);
        tissue.Bandage = Make("Bandage", null, 8f, -2f, false);
        Drag(tissue.gameObject, 1f, 0f, 105);
        // Only the first spot is wiped; the second stays, and the bandage appears and slides to x
        // 0.
        Assert.False(Child(blood, 0).activeSelf || tissue.DustPointers.activeSelf);
        Assert.True(Child(blood, 1).activeSelf && tissue.Bandage.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(0f, X(tissue.Bandage.transform));
        Assert.False(box);
    }

    [Fact]
    public void SecondTissueWipesASpotThenLoadsTheNextLevel()
    {
        // Current level 6 makes the expected next load 7, which arrives after 0.6 s rather than at
        // once.
        Application.loadedLevel = 6;
        GameObject box = Make("TissueBox", null, -3f, -4f), blood = Make("Blood");
        var tissue = Tissue<DragTissue2>(box, blood);
        Drag(tissue.gameObject, 1f, 0f, 105);
        Assert.False(Child(blood, 0).activeSelf || tissue.Pbar.activeSelf);
        Assert.Null(Engine.loadedLevel);
        Engine.Run(0.6f);
        Assert.Equal(7, Engine.loadedLevel);
    }

    [Fact]
    public void ThirdTissueFillsTheBarOverTheTattooThenShowsNext()
    {
        // Tattoo index 1 picks the tattoo at child 1, which sits over the blood spot at x 3.
        GameManager.Instance.tatooId = 1;
        GameObject box = Make("TissueBox", null, -3f, -4f), blood = Make("Blood");
        var tissue = Tissue<DragTissue3>(box, blood);
        Drag(tissue.gameObject, 3f, 0f, 180, false);
        Assert.False(tissue.Next.activeSelf);
        // A first drag leaves the bar between 0.9 and 0.99, so Next stays hidden.
        Assert.InRange(Fill(tissue.Pbar), 0.9f, 0.99f);
        Drag(tissue.gameObject, 3f, 0f, 30);
        // The second drag tops the bar up; reaching full shows Next and the stars and hides the
        // bar.
        Assert.InRange(Fill(tissue.Pbar), 0.99f, 1f);
        Assert.True(tissue.Next.activeSelf && stars.activeSelf && !tissue.Pbar.activeSelf);
        Engine.Run(1.1f);
        Assert.False(box);
    }
}
