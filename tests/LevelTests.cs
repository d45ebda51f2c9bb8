/*
 * Drives the level scenes through the shared Play helpers: each test starts a scene, sends typed
 * player commands to the host with Run or Launch, then checks objects, components, UI text,
 * GameController state, PlayerPrefs and the sound log. Sounds() reads the log and also clears it,
 * so a bare Sounds() call before a step throws away earlier clips and the next call sees only what
 * that step played. Objects found by name are kept in locals and later compared with null, which
 * becomes true once the engine has destroyed them. Timings are checked by waiting to just before
 * and just after an expected moment.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Playing a level.
public class LevelTests : Play
{
    /// <summary>
    /// Uses the first active object with that name; if none is found, O returns null and reading
    /// its transform fails the test.
    /// </summary>
    static Vector3 At(string name) => O(name).transform.position;

    [Fact]
    public void LevelStartShowsTheLevelAndLoadsTheFirstShot()
    {
        Start("Level01");
        // The first shot is placed at the sling point (-6, -1), the same point that press commands
        // use elsewhere.
        Assert.Equal(new Vector3(-6, -1, 0), At("Banger(Clone)"));
        Assert.Equal("第1关", Text("UI_Level"));
        // Text is passed as a method group, so each UI name maps to its label, compared in order:
        // three bangers, one fireworks, one C4, score 0.
        Assert.Equal(new[] { "x3", "x1", "x1", "分数：0" }, new[] { "UI_Banger", "UI_Fireworks", "UI_C4", "UI_Score" }.Select(Text));
    }

    [Fact]
    public void FirecrackerLaunchesCountsDownBlastsAndReloads()
    {
        Start("Level01");
        Sounds();
        Run("press Banger(Clone) -6 -1", "drag -16 -1");
        var banger = O("Banger(Clone)");
        // The drag goes 10 units past the sling, but the shot stays at a distance of 3 from
        // rightPos, so the pull is clamped.
        Assert.Equal(3, Vector3.Distance(banger.transform.position, At("rightPos")), 3);
        Assert.Equal(45, banger.transform.rotation.eulerAngles.z, 3);
        // The right band's end follows the shot while it is held.
        Assert.Equal(banger.transform.position, C<LineRenderer>("right").end);
        Run("release Banger(Clone)");
        // Releasing uses up a banger, so the count goes from 3 to 2.
        Assert.Equal(2, GC.bangerNum);
        Assert.True(banger.GetComponent<SpringJoint2D>().enabled);
        Run("wait 0.1");
        // About 0.1 s after release the spring lets go, the band is hidden and Nian starts its
        // reload animation.
        Assert.False(banger.GetComponent<SpringJoint2D>().enabled || C<LineRenderer>("right").enabled);
        Assert.Equal("reload", C<Nian>("Nian").currentAnimation);
        Assert.Equal("Spring SpringFlying", Sounds());
        Run("wait 1.1");
        // Countdown timeline after release: "2" at 1.2 s, "1" at 2.2 s, silence until then, Boom
        // by 3.1 s, shot gone by 3.3 s.
        Assert.Equal("2", banger.GetComponent<Banger>().Num.text);
        Run("wait 1");
        Assert.Equal("1", banger.GetComponent<Banger>().Num.text);
        Assert.Equal("", Sounds());
        Run("wait 0.9");
        Assert.Equal("Boom", Sounds());
        Assert.True(On("Boom(Clone)") && banger != null);
        Run("wait 0.2");
        Assert.True(banger == null);
        // After the shot is destroyed, a fresh banger is loaded at the sling point.
        Assert.Equal(new Vector3(-6, -1, 0), At("Banger(Clone)"));
    }

    [Fact]
    public void ClickInFlightBlastsAtOnceAndRemovesTheShotSoonAfter()
    {
        Start("Level01");
        Launch("Banger(Clone)");
        var banger = O("Banger(Clone)");
        Run("tap 0 0");
        Assert.Contains("Boom", Sounds());
        // The shot's blast collider is switched on at the moment of the blast, before the shot is
        // removed.
        Assert.True(banger.GetComponent<Banger>().boomCollider.GetComponent<CircleCollider2D>().enabled);
        Run("wait 0.05");
        Assert.True(banger == null);
    }

    [Fact]
    public void FireworksClickSendsItToThePointAndATriggerBlastsIt()
    {
        Start("Level01");
        Run("click GameController ChoiceFireworks");
        Launch("Fireworks(Clone)");
        var fireworks = O("Fireworks(Clone)");
        Run("tap -9 3");
        Assert.Contains("Fireworks_Fly", Sounds());
        Run("wait 0.5");
        // Trace: start height -1, plus 8 * 0.5 = 4, plus 8/60 ≈ 0.133, gives y ≈ 3.133; x is
        // exactly the tapped -9.
        Assert.Equal(new Vector3(-9, -1 + 8 * 0.5f + 8f / 60, 0), fireworks.transform.position);
        Assert.True(On("Smoke(Clone)"));
        Run("touch Fireworks(Clone) Xi");
        // Touching the enemy Xi sets it off at once, without waiting for the timer.
        Assert.Equal("Fireworks_Explode", Sounds());
        Run("wait 0.05");
        Assert.True(fireworks == null);
    }

    [Fact]
    public void FireworksBlastsOnItsTimer()
    {
        Start("Level01");
        Run("click GameController ChoiceFireworks");
        Launch("Fireworks(Clone)");
        Sounds();
        // Launch has already waited 0.2 s, so this checks silence at 5.1 s after release and an
        // explosion by 5.3 s.
        Run("wait 4.9");
        Assert.Equal("", Sounds());
        Run("wait 0.2");
        Assert.Equal("Fireworks_Explode", Sounds());
        Assert.False(On("Fireworks(Clone)"));
    }

    [Fact]
    public void C4ClickCutsTheCountAndRingsThenBlasts()
    {
        Start("Level01");
        Run("click GameController ChoiceC4");
        Launch("C4(Clone)");
        var c4 = O("C4(Clone)");
        Assert.False(On("PhoneRing"));
        Run("tap 0 0", "wait 0.05");
        Assert.True(On("PhoneRing"));
        Assert.Equal("C4_Ring", c4.GetComponent<SpriteRenderer>().sprite.name);
        // The tap cuts countBackwards to 3 and switches the sprite to the ringing one; the Explode
        // sound follows 3 s later.
        Assert.Equal(3, c4.GetComponent<C4>().countBackwards);
        Sounds();
        Run("wait 3");
        Assert.Equal("Explode", Sounds());
        Run("wait 0.3");
        Assert.True(c4 == null);
    }

    [Fact]
    public void AmmoChoiceSwapsTheUnfiredShotAndAnEmptyTypeHandsOver()
    {
        Start("Level01");
        Run("click GameController ChoiceFireworks");
        Assert.False(On("Banger(Clone)"));
        // Choosing fireworks removes the loaded banger and shows a Boom effect beside the new
        // shot, and the highlight moves to fireworks.
        Assert.True(On("Boom(Clone)") && On("Fireworks(Clone)"));
        Assert.True(On("Heighlight_Fireworks") && !On("Heighlight_Banger"));
        Launch("Fireworks(Clone)");
        Run("touch Fireworks(Clone) Xi", "wait 0.1");
        // With the only fireworks used up, the current type goes back to Banger and a banger is
        // loaded.
        Assert.Equal("Banger", GC.currentType);
        Assert.True(On("Banger(Clone)"));
    }

    [Fact]
    public void BlastHurtsAndPushesFromItsCentreOnlyWhileOn()
    {
        Start("Level02");   // the Banger_Item's own BoomCollider, still off, stands too
        Launch("Banger(Clone)");
        var bigMouth = C<BasicData>("BigMouth");
        Run("put Banger(Clone) 2 -3");
        while (!EngineHost.Played.Contains("Boom")) Run("wait 0.016");
        Run("touch BoomCollider BigMouth");
        // Level02 BigMouth starts at 150 HP (see the bar test), so one blast costs 100, and the
        // push is along +x at speed 10.
        Assert.Equal(50, bigMouth.HP);
        Assert.Equal(new Vector3(10, 0, 0), (Vector3)bigMouth.GetComponent<Rigidbody2D>().velocity);
        // 0.05 s later the collider is off again, so a second touch changes nothing.
        Run("wait 0.05", "touch BoomCollider BigMouth");
        Assert.Equal(50, bigMouth.HP);
    }

    [Fact]
    public void ImpactAboveLessCrashDamageCostsTruncatedSpeedAndStopsAtZero()
    {
        Start("Level01");
        var xi = C<BasicData>("Xi");
        Sounds();
        Run("hit Xi 5.9");
        // Speed 5.9 does no damage; 7.9 costs 7, its whole part, taking 100 to 93 and playing
        // Break.
        Assert.Equal(100, xi.HP);
        Run("hit Xi 7.9");
        Assert.Equal(93, xi.HP);
        Assert.Equal("Break", Sounds());
        Run("hit Xi 500");
        // A huge impact sets HP to 0, not below it.
        Assert.Equal(0, xi.HP);
    }

    [Fact]
    public void HurtableEnemyShowsHurtByThirdsThenDiesAndScoresOnce()
    {
        Start("Level01");
        var xi = C<HurtableEnemy>("Xi");
        Assert.False(On("Bloodline"));
        Run("hit Xi 20");
        Assert.Equal("sit_Hurt01", xi.currentAnimation);
        // Thirds of 100 HP: 80 left is Hurt01 (bar 0.8), 45 left is Hurt02, 15 left is Hurt03, and
        // -5 kills, adding 1000 score once.
        Assert.Equal(0.8f, xi.HP_Img.fillAmount, 3);
        Run("hit Xi 35");
        Assert.Equal("sit_Hurt02", xi.currentAnimation);
        Run("hit Xi 30");
        Assert.Equal("sit_Hurt03", xi.currentAnimation);
        Run("hit Xi 20");
        Assert.True(xi == null && On("ScoreEffect(Clone)"));
        Assert.Equal(1000, GC.score);
        // with 3 HP or less the lower thirds are 0, and 0 HP still kills
        Start("CreateModel");
        // Setting HP on the SaveAndLoad prefab means the next Xi it creates starts with 2 HP.
        C<SaveAndLoad>("SaveAndLoad").Xi.GetComponent<BasicData>().HP = 2;
        Run("click SaveAndLoad Create_Xi", "hit Xi(Clone) 50");
        Assert.False(On("Xi(Clone)"));
    }

    [Fact]
    public void ItemChangesSpriteByThirdsAndScoresOnBreaking()
    {
        Start("Level01");
        var box = C<SpriteRenderer>("Wood_Box");
        Run("hit Wood_Box 16");
        // Each 16-point hit moves the sprite on one letter (B, C, D); the fourth breaks the box
        // for 100 points.
        Assert.Equal("Wood_Box_B", box.sprite.name);
        Run("hit Wood_Box 16");
        Assert.Equal("Wood_Box_C", box.sprite.name);
        Run("hit Wood_Box 16");
        Assert.Equal("Wood_Box_D", box.sprite.name);
        Run("hit Wood_Box 16");
        Assert.True(box == null);
        Assert.Equal(100, GC.score);
        Start("CreateModel");
        // A 3 HP prefab copy is broken at once by a 50 hit.
        C<SaveAndLoad>("SaveAndLoad").Wood_Box.GetComponent<BasicData>().HP = 3;
        Run("click SaveAndLoad Create_Wood_Box", "hit Wood_Box(Clone) 50");
        Assert.False(On("Wood_Box(Clone)"));
    }

    [Fact]
    public void MonstersShowTheirBarOnceHurtAndScoreOnDying()
    {
        Start("Level02");
        Assert.False(On("Bloodline"));
        Run("hit BigMouth 75", "hit DuskDragon 50");
        // Bar fill is HP over max: BigMouth 75 of 150 gives 0.5, DuskDragon 150 of 200 gives 0.75.
        Assert.Equal(0.5f, C<BigMouth>("BigMouth").HP_Img.fillAmount, 3);
        Assert.Equal(0.75f, C<DuskDragon>("DuskDragon").HP_Img.fillAmount, 3);
        Run("hit BigMouth 100", "hit DuskDragon 200");
        Assert.False(On("BigMouth") || On("DuskDragon"));
        // The further hits push both past zero, scoring 1500 for BigMouth and 2000 for DuskDragon.
        Assert.Equal(1500 + 2000, GC.score);
        Start("Level03");
        Run("hit BOSS 400", "hit Nian 100");
        Assert.False(On("BOSS") || On("Nian"));
        // Starting Level03 gives a fresh score, so 3000 counts only the BOSS and Nian.
        Assert.Equal(3000, GC.score);
    }

    [Fact]
    public void BangerItemBlastsLikeABombAtZero()
    {
        Start("Level02");
        var item = O("Banger_Item");
        Run("hit Banger_Item 50");
        Assert.Contains("Boom", Sounds());
        // At zero HP the item turns on its blast collider and plays Boom, then is gone within 0.05
        // s.
        Assert.True(item.GetComponent<Banger_Item>().boomCollider.GetComponent<CircleCollider2D>().enabled);
        Run("wait 0.05");
        Assert.True(item == null);
    }

    [Fact]
    public void NianReloadsOnALaunchThenSits()
    {
        Start("Level01");
        Launch("Banger(Clone)");
        var nian = C<Nian>("Nian");
        Assert.Equal("reload", nian.currentState);
        Run("wait 1");
        Assert.Equal("sit", nian.currentState);
        // After a second Nian goes back to sit, and track 0 plays sit_00.
        Assert.Equal("sit_00", C<SkeletonAnimation>("Nian").state.GetCurrent(0).Animation.Name);
    }

    [Fact]
    public void ScoreCounterStepsTowardsTheScore()
    {
        Start("Level01");
        Run("click GameController ScoreAdd 500", "wait 0.05");
        // 0.05 s after adding 500, the shown score has only reached 30; it catches up within a
        // second.
        Assert.Equal("分数：30", Text("UI_Score"));
        Run("wait 1");
        Assert.Equal("分数：500", Text("UI_Score"));
    }

    [Fact]
    public void WinShowsThePanelAddsTheBonusAndOpensTheNextLevel()
    {
        Start("Level01");
        Launch("Banger(Clone)");
        // The blast at (3, -3) is made to touch Xi, killing it; the win panel appears after 2.9 s
        // but by 3.9 s.
        Run("put Banger(Clone) 3 -3", "tap 3 -3", "touch BoomCollider Xi", "wait 2.9");
        Assert.False(On("YouWin"));
        Run("wait 1");
        Assert.True(On("YouWin") && !On("YouLose"));
        // 3500 is 1000 for Xi plus the end bonus terms for the unused ammo, and it matches the
        // ScoreSum label.
        Assert.Equal(1000 + 2 * 500 + 500 + 1000, GC.score);
        Assert.Equal("分数：3500", Text("ScoreSum"));
        Run("click GameController ScoreAdd 100");
        // Once the level is won, ScoreAdd no longer changes the score.
        Assert.Equal(3500, GC.score);
        Run("click GameController MainMenu", "click MainMenu_GameController PlayGame");
        Assert.True(On("Button_Level02"));
        // Winning stores the score under the level's key, and that key opens the next level's
        // button in the menu.
        Assert.Equal(3500, PlayerPrefs.GetInt("Level01"));
    }

    [Fact]
    public void WinKeepsAHigherBestScore()
    {
        PlayerPrefs.SetInt("Level01", 9000);
        Start("Level01");
        // Killing Xi with 9000 already stored still wins, but the stored best stays 9000.
        Run("hit Xi 200", "wait 3.1");
        Assert.True(On("YouWin"));
        Assert.Equal(9000, PlayerPrefs.GetInt("Level01"));
    }

    [Fact]
    public void LoseWhenAmmoIsOutWithAnEnemyLeft()
    {
        Start("Level01");
        // Fires every shot from the starting stock (3 bangers, 1 fireworks, 1 C4), blasting each
        // with a tap and letting it clear.
        foreach (var shot in new[] { "Banger", "Banger", "Banger", "Fireworks", "C4" })
        {
            Launch(shot + "(Clone)");
            Run("tap 0 0", "wait 5.5");
        }
        // With no ammo left and Xi alive, the lose panel shows only after a further delay of up to
        // 3 s, never the win panel.
        Assert.False(On("YouLose") || On("Banger(Clone)"));
        Run("wait 3");
        Assert.True(On("YouLose") && !On("YouWin"));
    }

    [Fact]
    public void PauseHoldsTimeAndTheShotUntilResume()
    {
        Start("Level01");
        Run("click GameController Pause", "wait 0.5");
        Assert.True(On("GamePause"));
        // Pausing sets the time scale to 0 and the shot ignores dragging until Resume.
        Assert.Equal(0, Time.timeScale);
        Run("press Banger(Clone) -6 -1", "drag -8 -1");
        Assert.Equal(new Vector3(-6, -1, 0), At("Banger(Clone)"));
        Run("click GameController Resume", "press Banger(Clone) -6 -1", "drag -8 -1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(-8, -1, 0), At("Banger(Clone)"));
    }

    [Fact]
    public void EndButtonsReloadGoOnReturnAndExit()
    {
        Start("Level01");
        // Run returns the host's output, so scene loads and quitting show as text lines.
        Assert.Equal("scene Level01", Run("click GameController Reload"));
        Assert.Equal("scene Level02", Run("click GameController LoadNextScene"));
        Start("Level03");
        // In Level03, LoadNextScene reloads Level03 itself.
        Assert.Equal("scene Level03", Run("click GameController LoadNextScene"));
        // load prints its own line too, so only the last line is checked.
        Assert.Equal("scene MainMenu", Run("load Level01", "click GameController MainMenu").Split('\n').Last());
        Start("Level01");
        Assert.Equal("quit", Run("click GameController Exit"));
    }

    [Fact]
    public void CameraFollowsTheShotSmoothlyWithinBoundsAndTheSliderSetsItsSize()
    {
        Start("Level01");
        var camera = O("Main Camera").transform;
        // At start the camera x is -6 * 5/60 = -0.5.
        Assert.Equal(-6 * 5f / 60, camera.position.x, 3);
        Run("press Banger(Clone) -6 -1", "drag -9 -1", "release Banger(Clone)", "wait 0.1", "put Banger(Clone) -30 40", "wait 2");
        // Putting the shot far up-left at (-30, 40) leaves the camera held at x -10, y 5 after 2
        // s.
        Assert.Equal(-10, camera.position.x, 2);
        Assert.Equal(5, camera.position.y, 2);
        Run("click CameraSlider CameraSliderAbjust 0.4");
        // A slider value of 0.4 gives an orthographic size of 7.
        Assert.Equal(7, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void SoundManagerLoadsItsClipsAndEffectsRemoveThemselves()
    {
        Start("Level01");
        // The clips are checked in field order by their asset names.
        Assert.Equal(new[] { "Button", "Spring", "SpringFlying", "Break", "Boom", "Explode", "Fireworks_Fly", "Fireworks_Explode" },
            new[] { SoundManager.button, SoundManager.spring, SoundManager.springFlying, SoundManager.breaking, SoundManager.boom,
                SoundManager.explode, SoundManager.fireworks_Fly, SoundManager.fireworks_Explode }.Select(c => c.name));
        Run("click GameController ChoiceC4");
        Assert.Equal("Button", Sounds());
        Run("wait 0.9");
        // The Boom effect made by the ammo choice still exists at 0.9 s and has removed itself by
        // 1.1 s.
        Assert.True(On("Boom(Clone)"));
        Run("wait 0.2");
        Assert.False(On("Boom(Clone)"));
    }
}
