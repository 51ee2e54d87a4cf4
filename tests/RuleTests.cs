/*
 * Checks the save rules of CheckUpScript, TreatMentScript and TattoomakerScript against
 * PlayerPrefs "Level" and GameManager.LevelId. It also checks that check-up tools released away
 * from their target go back to the rack without finishing their stage.
 */
using UnityEngine;
using Xunit;
using static Host;

public class RuleTests : EngineTest
{
    /// <summary>
    /// Character 0 saves 1 and character 2 saves 7. With 9 already saved, character 0 keeps 9 but
    /// LevelId is still set to 1, so the stored level is never lowered. isFirst is cleared in every
    /// row.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1, 1)]
    [InlineData(2, 0, 7, 7)]
    [InlineData(0, 9, 9, 1)]
    public void CheckUpSavesTheFloorOfItsCharacterAndNeverLowersIt(int character, int saved, int level, int levelId)
    {
        GameManager.Instance.CharacterId = character;
        PlayerPrefs.SetInt("Level", saved);
        Make("CheckUp").AddComponent<CheckUpScript>().onNextClick();
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(levelId, GameManager.Instance.LevelId);
        Assert.False(GameManager.Instance.isFirst);
    }

    /// <summary>
    /// Patients 0, 2 and 3 save 2, 4 and 6. Patient 4 keeps the saved 9 with LevelId 8. For patient
    /// 5 the saved 3 stays, the treatment leaves LevelId at its preset 7 and the maker sets it to
    /// 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 2, 2, 2)]
    [InlineData(2, 0, 4, 4, 4)]
    [InlineData(3, 0, 6, 6, 6)]
    [InlineData(4, 9, 9, 8, 8)]
    [InlineData(5, 3, 3, 7, 0)]
    public void TreatmentAndTattooMakerSaveTheLevelOfTheirPatient(int patient, int saved, int level, int treatedId, int madeId)
    {
        GameManager.Instance.tatooId = patient;
        // LevelId is preset to 7 so that a row where the script leaves it untouched shows up as 7.
        GameManager.Instance.LevelId = 7;
        PlayerPrefs.SetInt("Level", saved);
        Make("Treatment").AddComponent<TreatMentScript>().onNextClick();
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(treatedId, GameManager.Instance.LevelId);
        // The maker runs after the treatment has already saved. Both must leave the same stored
        // level, and the maker then loads LevelSelection.
        Make("Maker").AddComponent<TattoomakerScript>().onYesClick();
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(madeId, GameManager.Instance.LevelId);
        Assert.Equal("LevelSelection", Engine.loadedLevel);
    }

    [Fact]
    public void ToolsReleasedShortGoBackToTheirRackAndFinishNothing()
    {
        var level = new CheckUpLevel();
        Engine.Frame();
        // The thermometer, dropped at (-3, 0), is back at its rack (0, -3.83) within 0.3 s. The
        // mouth pointer and its child 0 stay off.
        Drag(level.Thermometer.gameObject, -3f, 0f);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(0f, -3.83f, 0f), level.Thermometer.transform.position);
        Assert.False(level.MouthPointer.activeSelf || Child(level.Thermometer.gameObject, 0).activeSelf);
        // The thermometer is parked at -8, as Place does, before the cuff is tried.
        level.Thermometer.transform.position = new Vector3(-8f, 0f, 0f);
        level.BpCuff.transform.position = new Vector3(0f, -4f, 0f);
        // The cuff returns to (0, -4) within 0.4 s, and neither the pump nor the arm pointer turns
        // on.
        Drag(level.BpCuff.gameObject, -3f, 0f);
        Engine.Run(0.4f);
        Assert.Equal(new Vector3(0f, -4f, 0f), level.BpCuff.transform.position);
        Assert.False(level.Pump.activeSelf || level.ArmPointer.activeSelf);
        level.Mask.gameObject.SetActive(true);
        level.Mask.transform.position = new Vector3(0f, -4.58f, 0f);
        // After 0.3 s the mask is expected at x = -0.1751425 on the rack line. The steam and face
        // pointer stay off, and the oxygen mask stays at -8.
        Drag(level.Mask.gameObject, 3f, 0f);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(-0.1751425f, -4.58f, 0f), level.Mask.transform.position);
        Assert.False(level.Steam.activeSelf || level.FacePointer.activeSelf);
        Assert.Equal(-8f, X(level.OxygenMask));
    }
}
