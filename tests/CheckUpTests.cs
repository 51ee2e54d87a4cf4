/*
 * Runs the check-up level one stage at a time on a fresh CheckUpLevel built for character 1. Each
 * test moves a tool onto the patient, advances simulated time, and checks the reading, where the
 * tool ends up and which tool slides in next. Place recreates the state the earlier stages would
 * leave, so any stage can start on its own. Unity's implicit bool conversion is false for a
 * destroyed object, so Assert.False on a tool means that tool has been destroyed.
 */
using UnityEngine;
using Xunit;
using static Host;

public class CheckUpTests : EngineTest
{
    readonly CheckUpLevel level;

    public CheckUpTests()
    {
        // CharacterId is set before the level is built. The first test expects patient child 1,
        // not child 0, to be the one shown for this id.
        GameManager.Instance.CharacterId = 1;
        level = new CheckUpLevel();
        // One frame is stepped so the level's start-up code has run before any test looks at it.
        Engine.Frame();
    }

    /// <summary>Brings a tool to its rack as the one before it would, once the thermometer has left.</summary>
    void Place(Component tool, float x, float y)
    {
        // The thermometer is parked at x = -8, off to the side, the way its own stage leaves it.
        // Only then is the tool made active and put at its rack position.
        level.Thermometer.transform.position = new Vector3(-8f, 1.44f, 0f);
        tool.gameObject.SetActive(true);
        tool.transform.position = new Vector3(x, y, 0f);
    }

    [Fact]
    public void CheckUpShowsThePatientAndNextSavesTheLevel()
    {
        Assert.True(Child(level.Patients, 1).activeSelf);
        Assert.False(Child(level.Patients, 0).activeSelf);
        // For this character the mask at index 2 carries a collider and the one at index 1 does
        // not.
        Assert.Null(level.Masks.transform.GetChild(1).GetComponent<BoxCollider>());
        Assert.NotNull(level.Masks.transform.GetChild(2).GetComponent<BoxCollider>());
        // Next should store 5 as the saved level for character 1 and request the LevelSelection
        // scene.
        level.CheckUp.onNextClick();
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal("LevelSelection", Engine.loadedLevel);
        // loadedLevel is cleared so that the back button's load is checked by itself, not by the
        // value Next left behind.
        Engine.loadedLevel = null;
        level.CheckUp.onBackClick();
        Assert.Equal("LevelSelection", Engine.loadedLevel);
    }

    [Fact]
    public void ThermometerReadsToAHundredThenBringsTheStethoscope()
    {
        // Dropping the thermometer near (-1, 1.4) snaps it to (-1.02, 1.44).
        Drag(level.Thermometer.gameObject, -1f, 1.4f);
        Assert.Equal(new Vector3(-1.02f, 1.44f, 0f), level.Thermometer.transform.position);
        // The reading climbs over time. It is between 40 and 70 after 3 s and exactly 100 after 6
        // s. One more second brings the stethoscope to x = 0 and destroys the thermometer.
        Engine.Run(3f);
        Assert.InRange(int.Parse(Text(level.Thermometer.gameObject)), 40, 70);
        Engine.Run(3f);
        Assert.Equal("100", Text(level.Thermometer.gameObject));
        Engine.Run(1f);
        Assert.Equal(0f, X(level.Stethoscope));
        Assert.False(level.Thermometer);
    }

    [Fact]
    public void StethoscopeListensToTheHeartThenBringsTheBpMachine()
    {
        Place(level.Stethoscope, 0f, -3.96f);
        // The stethoscope snaps to (0.36, -0.64) rather than staying at the drop point.
        Drag(level.Stethoscope.gameObject, 0.3f, -0.6f);
        Assert.Equal(new Vector3(0.36f, -0.64f, 0f), level.Stethoscope.transform.position);
        Engine.Run(1f);
        // After 1 s the monitor sits at x = 2.26. By 1.3 s its first child has begun scaling down
        // on x.
        Assert.Equal(2.26f, X(level.Monitor.transform));
        Engine.Run(0.3f);
        Assert.True(level.Monitor.transform.GetChild(0).localScale.x < 0.95f);
        // At 5.6 s the stethoscope is still active and the cuff still waits at x = 8. By 7 s the
        // cuff is at 0 and the stethoscope is hidden.
        Engine.Run(4.3f);
        Assert.True(level.Stethoscope.gameObject.activeSelf);
        Assert.Equal(8f, X(level.BpCuff));
        Engine.Run(1.4f);
        Assert.Equal(0f, X(level.BpCuff));
        Assert.False(level.Stethoscope.gameObject.activeSelf);
    }

    void Pump(int presses)
    {
        // Each loop is one press: ShowAnim followed by a full second of frames.
        for (int i = 0; i < presses; i++)
        {
            level.BpCuff.ShowAnim();
            Engine.Run(1f);
        }
    }

    [Fact]
    public void BpMachineReadsAHundredAndTwentyAfterEightBatches()
    {
        Place(level.BpCuff, 0f, -4f);
        Drag(level.BpCuff.gameObject, 1.5f, -1f);
        // Dropping the cuff on the arm at (1.5, -1) turns on both the pump and the machine.
        Assert.True(level.Pump.activeSelf && level.BpCuff.BpMachine.activeSelf);
        // Nine presses give 120. The monitor is then moved down to y = -10, the pump is hidden,
        // the cotton arrives at x = 0 and the cuff is destroyed.
        Pump(9);
        Assert.Equal("120", Text(level.BpMonitor));
        Assert.False(level.Pump.activeSelf);
        Assert.Equal(-10f, level.BpMonitor.transform.position.y);
        Assert.Equal(0f, X(level.Cotton));
        Assert.False(level.BpCuff);
    }

    [Fact]
    public void BpMachineCountsOneBatchAPressAndWaitsForTheNinth()
    {
        Place(level.BpCuff, 0f, -4f);
        Drag(level.BpCuff.gameObject, 1.5f, -1f);
        Pump(1);
        // One press reads 14 and eight presses read 119. The cuff and pump are still present, so
        // only the ninth press finishes the stage.
        Assert.Equal("14", Text(level.BpMonitor));
        Pump(7);
        Assert.Equal("119", Text(level.BpMonitor));
        Assert.True(level.BpCuff && level.Pump.activeSelf);
    }

    [Fact]
    public void CottonSprayFillsTheEffectThenBringsTheInjection()
    {
        Place(level.Cotton, 0f, -3.94f);
        // The first drag passes false as its last argument and leaves the effect about half
        // visible. The bar's inner scale tracks that alpha to within 0.001.
        Drag(level.Cotton.gameObject, -1.5f, -1f, 50, false);
        Assert.InRange(Alpha(level.Effect), 0.4f, 0.6f);
        Assert.Equal(Alpha(level.Effect), Fill(level.CottonBar), 0.001f);
        // Fifty more frames push the alpha to 1 and hide the bar. About 0.6 s later the injection
        // has reached x = 0.
        Drag(level.Cotton.gameObject, -1.5f, -1f, 50);
        Assert.True(Alpha(level.Effect) >= 1f);
        Assert.False(level.CottonBar.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(0f, X(level.Injection));
    }

    [Fact]
    public void InjectionEmptiesIntoThePatientThenBringsTheMask()
    {
        // The effect is forced on at full alpha, as the cotton stage leaves it.
        level.Effect.SetActive(true);
        SetAlpha(level.Effect, 1f);
        Place(level.Injection, 0f, -4.14f);
        Drag(level.Injection.gameObject, -1.5f, -1f);
        // After 2 s the filler's y scale is 0, the plunger sits about 0.73 to the left of the
        // body, and the effect has faded to 0.
        Engine.Run(2f);
        Assert.Equal(0f, level.Injection.Filler.transform.localScale.y);
        Near(-0.73f, X(level.Injection.Pullar.transform) - X(level.Injection));
        Assert.True(Alpha(level.Effect) <= 0f);
        Engine.Run(1.5f);
        // At 3.5 s the injection is parked at -8, the mask is active and the effect is off. 0.6 s
        // later the mask has reached x = 0.
        Assert.Equal(-8f, X(level.Injection));
        Assert.True(level.Mask.gameObject.activeSelf && !level.Effect.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(0f, X(level.Mask));
    }

    [Fact]
    public void MaskSnapsOnTheFaceThenBringsTheOxygen()
    {
        Place(level.Mask, 0f, -4.58f);
        Drag(level.Mask.gameObject, 0f, -0.2f);
        // The mask snaps onto the face at (0.05, 0.39), is scaled to 1.2 on x and turns the steam
        // on. 1.1 s later the oxygen mask is at -1.76.
        Assert.Equal(new Vector3(0.05f, 0.39f, 0f), level.Mask.transform.position);
        Assert.Equal(1.2f, level.Mask.transform.localScale.x);
        Assert.True(level.Steam.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(-1.76f, X(level.OxygenMask));
    }

    [Fact]
    public void OxygenMaskShowsTheScreenThenTheBalloonsAndNext()
    {
        Place(level.OxygenMask, -1.76f, 1f);
        // The click lands exactly where the oxygen mask was placed. It hides the mask's renderer
        // and shows oxygen screen children 0 and 2.
        Click(-1.76f, 1f);
        Assert.False(level.OxygenMask.GetComponent<MeshRenderer>().enabled);
        Assert.True(Child(level.OxygenScreen, 0).activeSelf);
        Assert.True(Child(level.OxygenScreen, 2).activeSelf);
        // The balloons appear between 2.9 s and 3.1 s, when screen child 0 goes off. By 4.2 s Next
        // is at 2.55 and both the screen and the face mask are destroyed.
        Engine.Run(2.9f);
        Assert.False(level.Balloons.activeSelf);
        Engine.Run(0.2f);
        Assert.True(level.Balloons.activeSelf);
        Assert.False(Child(level.OxygenScreen, 0).activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(2.55f, X(level.Next.transform));
        Assert.False(level.OxygenScreen);
        Assert.False(level.Mask.gameObject);
    }
}
