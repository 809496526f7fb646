/*
 * Plays each of the game's jobs through the example's scene and Program.Run commands, asserting on
 * script fields, UI flags and sound counts after each step. Start resets the engine's static
 * state, builds a fresh Scene and runs its first frame. The constructor first deletes the saved
 * settings file, and tests call Start again to stand for a restart. Do fails a test on any
 * rejected command.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played through the example's scene and commands, then the rules they rest on.
/// </summary>
public class GameTests
{
    Scene scene;

    public GameTests()
    {
        // Otherwise a sensitivity saved by an earlier test would be read back by this test's first
        // frame.
        File.Delete("PlayerPrefs.txt");
        Start();
    }

    void Start()
    {
        // Reset drops PlayerPrefs' cache but not its file, so values saved before a mid-test Start
        // are read back.
        Host.Reset();
        scene = new Scene();
        Host.Frame(Program.frame);
    }

    void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Program.Run(scene, command));
    }

    bool Spawned(string name) => Host.objects.Any(go => go.name == name);

    [Fact]
    public void MiningCountsEachHitAndTakesTheOreThroughItsStagesToTheBreak()
    {
        Ore ore = scene.ores[0];
        // Waiting 0.5 lets mine.fireRate pass before the first click lands on ore1, straight
        // ahead.
        Do("wait 0.5", "click");
        Assert.Equal(": 1", scene.mine.ore1Text.text);
        Assert.True(Spawned("pickaxeHitParticleSystem(Clone)") && Spawned("popUp1(Clone)"));
        Assert.True(ore.mediumOre.activeSelf && !ore.bigOre.activeSelf);
        // A click right after a hit, inside the fireRate, must leave oreCount1 at 1.
        Do("click");
        Assert.Equal(1, scene.mine.oreCount1);
        Do("wait 0.5", "click");
        Assert.True(ore.smallOre.activeSelf && !ore.mediumOre.activeSelf);
        Do("wait 0.5", "click");
        Assert.Equal(3, scene.mine.oreCount1);
        Assert.Equal(1, scene.mine.voiceLineSound.playCount);
        Assert.Equal(1, scene.mine.breakingSound.playCount);
        Assert.DoesNotContain(ore.gameObject, Host.objects);
    }

    [Fact]
    public void CrosshairFollowsWhetherThePickaxeCanMineWhatIsAimedAt()
    {
        // At mouseSensitivity 2, mouse 90 turns 180 degrees to ore3 behind the player, which a
        // level 1 pickaxe cannot mine: the swing sounds but counts nothing.
        Do("mouse 90 0", "wait 0.5", "click");
        Assert.True(scene.mine.cantMineCrossHair.activeSelf);
        Assert.Equal(1, scene.mine.miningSound.playCount);
        Assert.Equal(0, scene.mine.oreCount3);
        // Turning back 90 degrees aims at ore2 on +x, which can be mined. The next move also looks
        // 90 degrees up, clamped to 80, where nothing is hit.
        Do("mouse -45 0");
        Assert.True(scene.mine.crossHair2.activeSelf && !scene.mine.cantMineCrossHair.activeSelf);
        Do("mouse -45 45");
        Assert.True(scene.mine.crossHair1.activeSelf && !scene.mine.crossHair2.activeSelf);
    }

    [Fact]
    public void RoverAimedAtShowsThePromptAndEPicksItUp()
    {
        Do("mouse -45 0");
        Assert.True(scene.mine.interactText.activeSelf);
        Do("key E");
        Assert.Equal(1, scene.mine.roversFound);
        Assert.False(Spawned("rover1"));
    }

    [Fact]
    public void RocketWithThreeRoversWinsTheGame()
    {
        // Alpha4 alone gives all three rovers, and mouse 22.5 turns 45 degrees onto the rocket.
        Do("key Alpha4", "mouse 22.5 0");
        Assert.Equal("Rovers found: 3/3", scene.mine.rocketInteractText2.text);
        Assert.True(scene.mine.winGameText.activeSelf);
        Do("key E");
        Assert.Equal(3, SceneManager.requestedScene);
        Assert.True(scene.mine.gameManager.wonGame);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(scene.fpsController.enabled || scene.mine.pickaxe.gameObject.activeSelf || scene.mine.playerUI.activeSelf);
        Assert.Equal(1000f, scene.playerOxgyen.currentOxgyen, 0.1f);
    }

    [Fact]
    public void NumberKeysFillOreCountsAndRovers()
    {
        Do("key Alpha1", "key Alpha2", "key Alpha3", "key Alpha4");
        Assert.Equal(new[] { 100, 100, 100, 3 }, new[] { scene.mine.oreCount1, scene.mine.oreCount2, scene.mine.oreCount3, scene.mine.roversFound });
        Assert.Equal(": 100", scene.mine.ore3Text.text);
    }

    [Fact]
    public void SensitivityChangeTurnsAtTheNewRateAndIsThereAtTheNextStart()
    {
        // At sensitivity 4, mouse 22.5 turns 90 degrees onto ore2 instead of 45 toward the rocket;
        // after the restart the saved 4 must turn it the same way.
        Do("slider 4", "mouse 22.5 0");
        Assert.Same(scene.ores[1], scene.mine.ore);
        Start();
        Assert.Equal(4f, scene.sensitivitySlider.value);
        Do("mouse 22.5 0");
        Assert.Same(scene.ores[1], scene.mine.ore);
    }

    [Fact]
    public void CentipedeInRangeHurtsThePlayerAtItsRateUntilDeath()
    {
        // The centipede's timer has run since the first frame, so with it 1 unit away the first
        // jump lands within that second: 100 - 25 = 75, and a fill of 0.75.
        Do("centipede 1", "wait 1");
        Assert.Equal(75f, scene.playerHealth.health);
        Assert.Equal(0.75f, scene.playerHealth.healthUI.fillAmount);
        Assert.True(scene.playerHealth.hurtEffect.activeSelf);
        Do("wait 0.1");
        Assert.False(scene.playerHealth.hurtEffect.activeSelf);
        Do("wait 3");
        Assert.True(scene.playerHealth.deathUI.activeSelf);
        Assert.False(scene.fpsController.enabled || scene.centipede.enabled);
        Assert.Equal(1, scene.playerHealth.firstEnemyAppearSFX.playCount);
        Assert.Equal(4, scene.playerHealth.hurtSFX.playCount);
        Assert.True(scene.playerOxgyen.respawnDelay > 2.9f);
    }

    [Fact]
    public void OxygenDrainsOutsideTheBaseRefillsInsideAndKillsAtZero()
    {
        Do("wait 5");
        Assert.Equal("15", scene.playerOxgyen.oxgyenText.text);
        // Layer 10 is what this test treats as inside the base; after 1.1 seconds there, oxygen
        // must be back at its cap of 20.
        Do("layer 10", "wait 1.1");
        Assert.Equal(20f, scene.playerOxgyen.currentOxgyen);
        Do("wait 1");
        Assert.Equal(1, scene.playerOxgyen.oxygenRechargeAudio.playCount);
        Assert.Equal(1, scene.playerOxgyen.oxygenFullAudio.playCount);
        Do("layer 0", "wait 20");
        Assert.True(scene.playerOxgyen.playerDied && scene.playerOxgyen.deathPanel.activeSelf);
    }

    [Fact]
    public void RespawnWaitsOutTheDelayThenRestoresThePlayer()
    {
        // Four jumps in 4.1 seconds kill the player. Moving the centipede 10 units off, beyond
        // jumpRange 2, stops further hits while the respawn delay runs down.
        Do("centipede 1", "wait 4.1", "centipede 10", "wait 1");
        Assert.Equal("Time until respawn: 2", scene.playerOxgyen.respawnText.text);
        Do("button respawn");
        Assert.True(scene.playerOxgyen.playerDied);
        Do("wait 2.1", "button respawn");
        Assert.False(scene.playerOxgyen.playerDied || scene.playerOxgyen.deathPanel.activeSelf);
        Assert.Equal(100f, scene.playerHealth.health);
        Assert.Equal(20f, scene.playerOxgyen.currentOxgyen, 0.1f);
        Assert.True(scene.fpsController.enabled && scene.centipede.enabled && scene.mine.gameManager.enabled);
        Assert.True(scene.playerHealth.weaponCam.enabled && scene.playerHealth.healthUIObject.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TankBoughtWithOreRaisesTheOxygenCapacity()
    {
        // Alpha2 supplies the ore; tank2 takes 20 of it, leaving 80, and lifts the cap from 20 to
        // 60.
        Do("key Alpha2", "button tank2");
        Assert.Equal(60f, scene.playerOxgyen.maxOxgyen);
        Assert.Equal(60f, scene.playerOxgyen.currentOxgyen, 0.1f);
        Assert.Equal("Infused", scene.playerOxgyen.boughtOxygen2.text);
        Assert.Equal(": 80", scene.mine.ore2Text.text);
    }

    [Fact]
    public void SkyboxTurnsToNightAfterItsTime()
    {
        // Time reaches about 9.92 seconds (the first frame plus 495), short of the skybox's 10;
        // five more frames pass it.
        Do("wait 9.9");
        Assert.Null(RenderSettings.skybox);
        Do("wait 0.1");
        Assert.Equal("NightSky", RenderSettings.skybox.name);
    }

    [Fact]
    public void GradeOneShowsTheMiningCrosshairAtAHigherLevel()
    {
        scene.mine.pickaxe.level = 2;
        Do("mouse 0 40", "mouse 0 -40");
        Assert.True(scene.mine.crossHair2.activeSelf && !scene.mine.crossHair1.activeSelf);
    }

    [Fact]
    public void OreReachedStraightFromAHalfMinedOneShowsItsOwnStages()
    {
        // One hit on ore1, then a 90-degree turn onto ore2 and a hit there: ore2 must drop to its
        // own medium stage rather than follow ore1's.
        Do("wait 0.5", "click", "mouse 45 0", "wait 0.5", "click");
        Assert.True(scene.ores[1].mediumOre.activeSelf && !scene.ores[1].bigOre.activeSelf);
    }

    [Fact]
    public void RocketWithFewerThanThreeRoversOnlyCounts()
    {
        // Picks up rover1 facing -x, then turns 135 degrees to face the rocket and presses E with
        // only one rover.
        Do("mouse -45 0", "key E", "mouse 67.5 0", "key E");
        Assert.Equal("Rovers found: 1/3", scene.mine.rocketInteractText2.text);
        Assert.False(scene.mine.winGameText.activeSelf || scene.mine.gameManager.wonGame);
        Assert.Equal(-1, SceneManager.requestedScene);
    }

    [Fact]
    public void SavedSensitivityIsClampedIntoTheSlider()
    {
        // Writes the file directly so the next Start reads 50; the test expects the slider to hold
        // 10 instead.
        PlayerPrefs.SetFloat("MouseSensitivity", 50f);
        PlayerPrefs.Save();
        Start();
        Assert.Equal(10f, scene.sensitivitySlider.value);
    }

    [Fact]
    public void LaterDeathKeepsTheRunningRespawnDelay()
    {
        Do("centipede 1", "wait 4.1", "centipede 10", "wait 1");
        // Nearly empty oxygen kills the player a second time while the first delay is still
        // running.
        scene.playerOxgyen.currentOxgyen = 0.01f;
        Do("wait 0.1");
        Assert.True(scene.playerOxgyen.respawnDelay < 2.5f);
    }

    [Fact]
    public void TankWithTooLittleOreIsNotBought()
    {
        Do("wait 0.5", "click", "button tank1");
        Assert.Equal(20f, scene.playerOxgyen.maxOxgyen);
        Assert.Equal(1, scene.mine.oreCount1);
        Assert.Equal("", scene.playerOxgyen.boughtOxygen1.text);
    }
}
