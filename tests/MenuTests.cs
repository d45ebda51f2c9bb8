/*
 * Covers the main menu scene: which panels show at start, how each MainMenu_GameController button
 * switches panels or loads scenes, how a reset clears progress, and how stored best scores unlock
 * level buttons. PlayerPrefs are set before Start when a test needs saved progress, because the
 * menu reads them on loading.
 */
using UnityEngine;
using Xunit;

// The main menu and its level buttons.
public class MenuTests : Play
{
    [Fact]
    public void MenuOpensWithOnlyTheMainPanel()
    {
        Start("MainMenu");
        Assert.True(On("MainMenu"));
        Assert.False(On("LevelSelect") || On("CreateModel") || On("BlackBackground") || On("ResetChoice"));
        // Level00 reads 999 even in a fresh prefs file, so the first level's button can open from
        // it.
        Assert.Equal(999, PlayerPrefs.GetInt("Level00"));
    }

    [Fact]
    public void NavigationSwitchesPanelsWithTheButtonSound()
    {
        Start("MainMenu");
        Run("click MainMenu_GameController PlayGame");
        Assert.True(On("LevelSelect") && !On("MainMenu"));
        Run("click MainMenu_GameController ToCreateMenu");
        Assert.True(On("CreateModel") && !On("LevelSelect"));
        Run("click MainMenu_GameController ToMainMenu");
        Assert.True(On("MainMenu") && !On("CreateModel"));
        // Each of the three navigation clicks plays the Button clip once.
        Assert.Equal("Button Button Button", Sounds());
    }

    [Fact]
    public void ResetWipesProgressAndWritesTheDefaultLayouts()
    {
        PlayerPrefs.SetInt("Level01", 700);
        PlayerPrefs.SetString("CreateScence02", "<Banger=1,Fireworks=0,C4=0>");
        Start("MainMenu");
        Run("click MainMenu_GameController ResetStateChoice");
        Assert.True(On("ResetChoice") && On("BlackBackground") && On("MainMenu"));
        Run("click MainMenu_GameController ResetReturn");
        Assert.False(On("ResetChoice") || On("BlackBackground"));
        int loads = EngineHost.Loads;
        Run("click MainMenu_GameController DataReset");
        // DataReset reloads the scene exactly once.
        Assert.Equal(loads + 1, EngineHost.Loads);
        // Rereads the prefs file so the checks see what the reset wrote.
        PlayerPrefs.Reload();
        Assert.Equal(0, PlayerPrefs.GetInt("Level01"));
        Assert.Equal(999, PlayerPrefs.GetInt("Level00"));
        for (int i = 1; i <= 3; i++)
            Assert.StartsWith("<Banger=3,Fireworks=3,C4=2>name=Nian,", PlayerPrefs.GetString("CreateScence0" + i));
    }

    [Fact]
    public void SceneDoorsLoadTheirScenesAndExitQuits()
    {
        Start("MainMenu");
        Assert.Equal("scene CreateModel", Run("click MainMenu_GameController Enter_CreateMode"));
        Start("MainMenu");
        Assert.Equal("scene CreateScence02", Run("click MainMenu_GameController Enter_CreateScence02"));
        Start("MainMenu");
        Assert.Equal("quit", Run("click MainMenu_GameController Exit"));
    }

    [Fact]
    public void LevelButtonOpensOnlyAfterThePreviousLevelHasAScore()
    {
        PlayerPrefs.SetInt("Level01", 1200);
        Start("MainMenu");
        Run("click MainMenu_GameController PlayGame");
        Assert.Equal("分数：1200", Text("Score01"));
        // A stored Level01 score unlocks Level02, while Level03 stays locked because Level02 has
        // no score.
        Assert.True(On("Button_Level02") && !On("Button_Lock02"));
        Assert.True(On("Button_Lock03") && !On("Button_Level03"));
        Assert.Equal("scene Level02", Run("click LevelButton02 LoadLevel"));
    }
}
