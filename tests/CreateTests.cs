/*
 * Drives the level editor and the custom levels: each test loads a scene with Start, passes Run a
 * script of text commands such as "click <object> <method>", "press", "drag", "type", "stick" and
 * "wait", then asserts on objects, transforms, tags, time scale, the three ammo counts and
 * PlayerPrefs. A layout is one string, a header "<Banger=n,Fireworks=n,C4=n>" followed by entries
 * "name=..,x=..,y=..,r=..,tag=..;", and the tests check that export, import, saving and reloading
 * keep it intact, including for short input and a comma-decimal culture.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level editor and the custom levels.
public class CreateTests : Play
{
    /// <summary>
    /// The editor component that the import and export tests call directly, without going through a
    /// click command.
    /// </summary>
    static SaveAndLoad Editor => C<SaveAndLoad>("SaveAndLoad");
    /// <summary>
    /// Dialog box names in the same order as the TalkingBox_ method suffixes zipped with them in
    /// EachDialogShowsOnlyItsOwnBox; reordering one list without the other pairs each method with
    /// the wrong box.
    /// </summary>
    static string[] Boxes = { "BangerNumTalkingBox", "MainMenuTalkingBox", "Confirm_ClearScence", "Confirm_ModelChange",
        "LoadScenceTalkingBox", "SaveScenceTalkingBox", "CopyCreateCodeTalkingBox", "Confirm_ToMainMenu" };

    [Fact]
    public void ModeSwitchPausesAndShowsTheEditorThenResumes()
    {
        Start("CreateScence01");
        Assert.True(On("Text_RealTimeModel") == false && On("UI_Score") && !On("Joystick"));
        Run("click GameController Button_ModelChange", "wait 0.1");
        Assert.False(On("UI_Banger") || On("UI_Score") || On("MainButton"));
        Assert.True(On("Joystick") && On("Text_CreateModel") && On("SelectionBox") && On("CreatePoint") && On("Button_Rotate"));
        Assert.Equal(0, Time.timeScale);
        Run("click SaveAndLoad ModelChange_Direct", "wait 0.1");
        Assert.True(On("UI_Score") && !On("Joystick"));
        Assert.Equal(1, Time.timeScale);
        // Confirming the mode change from play mode sets createModel, closes the dialog and pauses
        // the game again; the same click afterwards leaves the Confirm_ModelChange box shown.
        Run("click SaveAndLoad TalkingBox_Confirm_ModelChange", "wait 0.1");
        Assert.True(GC.createModel && !On("Editor_TalkingBox"));
        Assert.Equal(0, Time.timeScale);
        Run("click SaveAndLoad TalkingBox_Confirm_ModelChange");
        Assert.True(On("Confirm_ModelChange"));
    }

    [Fact]
    public void EachCreateButtonPlacesItsPrefabAtTheCreatePoint()
    {
        Start("CreateModel");
        foreach (var name in Scenes.Characters.Concat(Scenes.Props))
        {
            Run("click SaveAndLoad Create_" + name);
            // Each clone carries the "(Clone)" suffix and must stand at CreatePoint, within the
            // 1e-5 tolerance of the stub's Vector3 ==.
            Assert.Equal(O("CreatePoint").transform.position, O(name + "(Clone)").transform.position);
        }
    }

    [Fact]
    public void PressSelectsAndDragMovesOnlyInCreateMode()
    {
        Start("CreateModel");
        Run("click SaveAndLoad Create_Wood_Box", "click SaveAndLoad Create_Stone_Box");
        var wood = O("Wood_Box(Clone)");
        // Pressing at (0, 0) and dragging to (3, 2) both selects the box and moves it there.
        Run("press Wood_Box(Clone) 0 0", "drag 3 2", "release Wood_Box(Clone)");
        Assert.Same(wood, Editor.choseObject);
        Assert.Equal(new Vector3(3, 2, 0), wood.transform.position);
        Assert.True(wood.GetComponent<CreateModel>().Highlight.activeSelf);
        Run("press Stone_Box(Clone) 0 0", "release Stone_Box(Clone)");
        Assert.False(wood.GetComponent<CreateModel>().Highlight.activeSelf);
        // Back in play mode, the same press and drag leave the box at (3, 2, 0).
        Run("click SaveAndLoad ModelChange_Direct", "press Wood_Box(Clone) 3 2", "drag 5 5", "release Wood_Box(Clone)");
        Assert.Equal(new Vector3(3, 2, 0), wood.transform.position);
    }

    [Fact]
    public void SelectionEditsFlipRotateResetTagAndDelete()
    {
        Start("CreateModel");
        Run("click SaveAndLoad Create_Xi", "press Xi(Clone) 0 0", "drag 2 1", "release Xi(Clone)");
        var xi = O("Xi(Clone)");
        Run("click SaveAndLoad ChoseObject_Flip", "click SaveAndLoad ChoseObject_Rotate");
        // Flip takes localScale.x from 1 to -1; one Rotate leaves a z angle that eulerAngles
        // reports as 270, checked to three decimals.
        Assert.Equal(-1, xi.transform.localScale.x);
        Assert.Equal(270, xi.transform.rotation.eulerAngles.z, 3);
        Run("click SaveAndLoad ChoseObject_SetAlly");
        Assert.Equal("Item", xi.tag);
        Run("click SaveAndLoad ChoseObject_SetEnemy");
        Assert.Equal("Enemy", xi.tag);
        Run("click SaveAndLoad ChoseObject_Reset");
        // Reset moves the object from (2, 1) back to the origin and zeroes its z angle.
        Assert.Equal(Vector3.zero, xi.transform.position);
        Assert.Equal(0, xi.transform.rotation.eulerAngles.z, 3);
        Run("click SaveAndLoad ChoseObject_Delete");
        // Passes once Delete has destroyed the object, because the stub's Object == treats a
        // destroyed object as null.
        Assert.True(xi == null);
    }

    [Fact]
    public void EnemyAndAllyButtonsShowOnlyForCharacters()
    {
        Start("CreateModel");
        Run("click SaveAndLoad Create_Wood_Box");
        // The tag buttons stay hidden with nothing selected and with a prop selected; selecting a
        // character (BOSS) shows both.
        Assert.False(On("Button_SetEnemy") || On("Button_SetAlly"));
        Run("press Wood_Box(Clone) 0 0", "release Wood_Box(Clone)");
        Assert.False(On("Button_SetEnemy") || On("Button_SetAlly"));
        Run("click SaveAndLoad Create_BOSS", "press BOSS(Clone) 0 0", "release BOSS(Clone)");
        Assert.True(On("Button_SetEnemy") && On("Button_SetAlly"));
    }

    [Fact]
    public void TabsShowOneListEach()
    {
        Start("CreateModel");
        Assert.True(On("WoodItemList") && !On("StoneItemList") && !On("CharacterList"));
        Run("click SelectionBox To_StoneItemList");
        Assert.True(On("StoneItemList") && !On("WoodItemList"));
        Run("click SelectionBox To_CharacterList");
        Assert.True(On("CharacterList") && !On("StoneItemList"));
        Run("click SelectionBox To_WoodItemList");
        Assert.True(On("WoodItemList") && !On("CharacterList"));
    }

    [Fact]
    public void WatchPointMovesByKeysAndStickPastHalfWithinBounds()
    {
        Start("CreateModel");
        var point = O("WatchPoint").transform;
        Run("axis Horizontal 1", "axis Horizontal 0");
        // A horizontal axis of 1 followed by 0 leaves the point 0.1 to the right of where it
        // started.
        Assert.Equal(0.1f, point.position.x, 3);
        Run("stick 0.4 0.6");
        // Stick (0.4, 0.6): only y is past 0.5, so only y moves by 0.1, while the joystick still
        // reports x as 0.4.
        Assert.Equal(new Vector3(0.1f, 0.1f, 0), point.position);
        Assert.Equal(0.4f, C<Joystick_Output>("Joystick").x, 3);
        Run("stick -0.6 1", "wait 2");
        // Stick (-0.6, 1) held for 2 seconds moves both axes until the point stops at (-10, 5);
        // the main camera follows it at z = -10.
        Assert.Equal(new Vector3(-10, 5, 0), point.position);
        Assert.Equal(new Vector3(-10, 5, -10), O("Main Camera").transform.position);
    }

    [Fact]
    public void AmmoSettingReadsTheThreeNumberFields()
    {
        Start("CreateModel");
        Run("click SaveAndLoad TalkingBox_BangerNum");
        Assert.True(On("BangerNumTalkingBox"));
        Run("type BangerNum 5", "type FireworksNum 0", "type C4Num 1", "click SaveAndLoad BangerNumSetting");
        // The three typed fields, 5, 0 and 1, become bangerNum, fireworksNum and c4Num, and the
        // dialog closes.
        Assert.Equal((5, 0, 1), (GC.bangerNum, GC.fireworksNum, GC.c4Num));
        Assert.False(On("Editor_TalkingBox"));
    }

    [Fact]
    public void EachDialogShowsOnlyItsOwnBox()
    {
        Start("CreateModel");
        // Each TalkingBox_ method is paired with the Boxes entry at the same index; only that box
        // may pass the check, and the background shows alongside it.
        foreach (var (method, box) in new[] { "BangerNum", "MainMenu", "Confirm_ClearScence", "Confirm_ModelChange", "LoadScence",
            "SaveScence", "CopyCreateCode", "Confirm_ToMainMenu" }.Zip(Boxes))
        {
            Run("click SaveAndLoad TalkingBox_" + method);
            Assert.Equal(new[] { box }, Boxes.Where(On));
            Assert.True(On("Editor_Background"));
        }
        Run("click SaveAndLoad TalkingBox_Hide");
        Assert.False(On("Editor_TalkingBox") || On("Editor_Background"));
    }

    [Fact]
    public void ClearRemovesEveryPlayerEnemyAndItem()
    {
        Start("CreateScence01");
        Run("click SaveAndLoad Create_Wood_Box", "click SaveAndLoad Button_ClearScence");
        // Clear leaves no live object tagged Player, Enemy or Item, the box just created included,
        // but keeps Banger(Clone).
        Assert.Empty(new[] { "Player", "Enemy", "Item" }.SelectMany(GameObject.FindGameObjectsWithTag));
        Assert.True(On("Banger(Clone)"));
    }

    [Fact]
    public void ExportWritesTheLayoutAndCopiesIt()
    {
        Start("CreateModel");
        Run("click SaveAndLoad Create_Wood_Box", "click SaveAndLoad Create_Xi", "press Xi(Clone) 0 0", "drag 2 1.5",
            "release Xi(Clone)", "click SaveAndLoad TalkingBox_CopyCreateCode");
        // The header holds the default ammo 3, 3, 2; Xi, created second and dragged to (2, 1.5),
        // comes first with tag Enemy, and the untouched Wood_Box follows at (0, 0) with tag Item.
        const string layout = "<Banger=3,Fireworks=3,C4=2>name=Xi,x=2,y=1.5,r=0,tag=Enemy;name=Wood_Box,x=0,y=0,r=0,tag=Item;";
        Assert.Equal(layout, C<UnityEngine.UI.InputField>("OutputCode").text);
        Run("click SaveAndLoad Button_CopyCode");
        Assert.Equal(layout, GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void ImportRebuildsFromTheInputBox()
    {
        Start("CreateModel");
        Run("click SaveAndLoad Create_Wood_Box", "click SaveAndLoad TalkingBox_LoadScence",
            "type InputCode <Banger=1,Fireworks=2,C4=0>name=Stone_Box,x=1.5,y=-2,r=0,tag=Item;name=BOSS,x=4,y=0,r=0,tag=Item;",
            "click SaveAndLoad Button_LoadScence");
        // Loading replaces the scene: the Wood_Box is gone, Stone_Box stands at (1.5, -2), BOSS
        // takes its tag from the text, and the header sets ammo to 1, 2, 0.
        Assert.False(On("Wood_Box(Clone)"));
        Assert.Equal(new Vector3(1.5f, -2, 0), O("Stone_Box(Clone)").transform.position);
        Assert.Equal("Item", O("BOSS(Clone)").tag);
        Assert.Equal((1, 2, 0), (GC.bangerNum, GC.fireworksNum, GC.c4Num));
        Run("click SaveAndLoad TalkingBox_LoadScence", "click SaveAndLoad Button_ClearInputField");
        Assert.Equal("", C<UnityEngine.UI.InputField>("InputCode").text);
    }

    /// <summary>
    /// Both inputs leave the scene as it was: an empty string, and a header holding only the Banger
    /// count. The one Wood_Box stays the only Item, and bangerNum keeps its default of 3.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("<Banger=7>name=Xi,x=0,y=0,r=0,tag=Enemy;")]
    public void ImportOfAnEmptyOrShortStringStopsQuietly(string code)
    {
        Start("CreateModel");
        Run("click SaveAndLoad Create_Wood_Box");
        Editor.CreateScence(code);
        Assert.Single(GameObject.FindGameObjectsWithTag("Item"));
        Assert.Equal(3, GC.bangerNum);
    }

    [Fact]
    public void ImportStopsAtAnEntryWithFewerThanFiveFields()
    {
        Start("CreateModel");
        // The second entry, name=BOSS,x=1, has only two fields, so Xi before it is built and Nian
        // after it is not, while the header's C4=1 still applies.
        Editor.CreateScence("<Banger=1,Fireworks=1,C4=1>name=Xi,x=0,y=0,r=0,tag=Enemy;name=BOSS,x=1;name=Nian,x=0,y=0,r=0,tag=Player;");
        Run("wait 0.1");
        Assert.True(On("Xi(Clone)") && !On("Nian(Clone)"));
        Assert.Equal(1, GC.c4Num);
    }

    [Fact]
    public void SavedLayoutComesBackTheSame()
    {
        // also where the decimal separator is a comma
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Start("CreateModel");
        Run("click SaveAndLoad Create_Nian", "click SaveAndLoad Create_DuskDragon", "press DuskDragon(Clone) 0 0", "drag 4.5 -1",
            "release DuskDragon(Clone)", "click SaveAndLoad ChoseObject_Rotate", "click SaveAndLoad ChoseObject_SetAlly",
            "click SaveAndLoad TalkingBox_BangerNum", "type C4Num 4", "click SaveAndLoad BangerNumSetting",
            "click SaveAndLoad Button_Save_CreateScence02");
        string saved = PlayerPrefs.GetString("CreateScence02");
        // Under de-DE the saved text must still write 4.5 with a point, not a comma.
        Assert.Contains("name=DuskDragon,x=4.5,y=-1,", saved);
        // Entering CreateScence02 from the main menu rebuilds the level from the saved key;
        // position, rotation, tags and ammo must match, and saving again must give identical text.
        Run("click SaveAndLoad Button_ToMainMenu", "click MainMenu_GameController Enter_CreateScence02");
        var dragon = O("DuskDragon(Clone)");
        Assert.Equal(new Vector3(4.5f, -1, 0), dragon.transform.position);
        Assert.Equal(270, dragon.transform.rotation.eulerAngles.z, 3);
        Assert.Equal("Item", dragon.tag);
        Assert.Equal("Player", O("Nian(Clone)").tag);
        Assert.Equal(4, GC.c4Num);
        Assert.Equal(saved, Editor.SaveScence());
    }

    [Fact]
    public void CustomLevelWithoutASavedLayoutBuildsTheDefault()
    {
        Start("CreateScence03");
        // With no layout stored for CreateScence03, the default one is built: Nian at (-7.234,
        // -3.283773), Xi tagged Enemy, ammo 3, 3, 2, shown as x3.
        Assert.Equal(new Vector3(-7.234f, -3.283773f, 0), O("Nian(Clone)").transform.position);
        Assert.Equal("Enemy", O("Xi(Clone)").tag);
        Assert.Equal((3, 3, 2), (GC.bangerNum, GC.fireworksNum, GC.c4Num));
        Assert.Equal("x3", Text("UI_Banger"));
    }

    [Fact]
    public void WinningACustomLevelKeepsItsLayout()
    {
        // The layout has a Player and no Enemy; after 3.2 seconds the level is won, and winning
        // must leave the stored layout unchanged.
        const string layout = "<Banger=1,Fireworks=0,C4=0>name=Nian,x=-7,y=-3,r=0,tag=Player;";
        PlayerPrefs.SetString("CreateScence01", layout);
        Start("CreateScence01");
        Run("wait 3.2");
        Assert.True(On("YouWin"));
        Assert.Equal(layout, PlayerPrefs.GetString("CreateScence01"));
    }

    [Fact]
    public void ToMainMenuLoadsTheMenu()
    {
        Start("CreateModel");
        // Run's result here names the scene load that Button_ToMainMenu requests.
        Assert.Equal("scene MainMenu", Run("click SaveAndLoad Button_ToMainMenu"));
    }
}
