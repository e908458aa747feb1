/*
 * Drives the game end to end through text commands. Each test resets shared engine state, starts
 * the program, and enters the Tutorial scene through the menu's Play button where it needs to. It
 * then feeds lines such as press, wait, click, touch, stay and ui to Program.Command and asserts
 * on physics, animator, audio, UI and scene objects. Health, coins, PlayerPrefs, time scale and
 * input are all static, so tests run one at a time and each starts from the constructor's reset.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played as the program plays it: the example's scenes driven by the console's commands.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// Program.Start comes last so that it reads cleared prefs; the volume test relies on this to
    /// see the 0.5 defaults.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        QualitySettings.SetQualityLevel(0);
        Time.timeScale = 1;
        Application.quitRequested = false;
        // Releases every key, because a key still held when the previous test ended would keep
        // driving the player.
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Input.Release(key);
        Input.mouseDelta = new Vector2();
        Program.Start();
    }

    static void Run(params string[] lines)
    {
        // Lines run strictly in order, so each "wait" advances time only after the presses before
        // it have been applied.
        foreach (string line in lines) Program.Command(line);
    }

    static void Tutorial() => Run("ui MenuSC.Play");
    static GameObject Get(string name) => Program.Find(name, false);
    static T Of<T>(string name) => Get(name).GetComponent<T>();
    /// <summary>
    /// Searches the live scene objects by name, so a false result shows the object was destroyed
    /// and not merely hidden.
    /// </summary>
    static bool Present(string name) => SceneManager.objects.Any(o => o.name == name);
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Gives the name of the most recent clip the SFX source played, which lets a test check that
    /// an event played its sound.
    /// </summary>
    static string LastSound => Of<AudioSource>("SFX").played.Last().name;

    [Fact]
    public void WalkRunsAndShiftSprintsAlongTheCamerasForward()
    {
        Tutorial();
        Rigidbody body = Of<Rigidbody>("Player");
        Run("press W", "wait 1");
        // Walking speed is 5 along z, because the camera starts facing world forward. Sprinting
        // raises it to 7, and the animator's Vertical value goes from 1 to 2.
        Assert.Equal(new Vector3(0, 0, 5), body.velocity);
        Assert.Equal(1, Of<Animator>("Player").GetFloat("Vertical"), 2);
        Run("press LeftShift", "wait 1");
        Assert.Equal(new Vector3(0, 0, 7), body.velocity);
        Assert.Equal(2, Of<Animator>("Player").GetFloat("Vertical"), 2);
        Run("release W", "release LeftShift", "wait 0.1");
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void SpaceJumpsUntilTheJumpStateEnds()
    {
        Tutorial();
        Run("press Space");
        // This is read straight after the press with no wait, so it checks the upward velocity set
        // at the moment of the jump.
        Assert.Equal(Mathf.Sqrt(90), Of<Rigidbody>("Player").velocity.y, 3);
        Assert.True(Of<Animator>("Player").GetBool("isJumping"));
        Assert.True(Of<Playerlocomotion>("Player").isJumping);
        Run("release Space", "wait 1");
        Assert.False(Of<Animator>("Player").GetBool("isJumping"));
        Assert.False(Of<Playerlocomotion>("Player").isJumping);
    }

    [Fact]
    public void FallingPlayerLandsAndMovesOnceTheAnimationEnds()
    {
        Tutorial();
        Transform player = Get("Player").transform;
        Playerlocomotion locomotion = Of<Playerlocomotion>("Player");
        // Lifting the player to y 3 leaves it in the air. After 0.1 s it is in the falling state
        // and marked as interacting, which locks out movement until the landing animation ends.
        player.position = new Vector3(0, 3, 0);
        Run("wait 0.1");
        Assert.Equal("falling", Of<Animator>("Player").state);
        Assert.True(Of<PlayerManager>("Player").isInteracting);
        Assert.True(player.position.y < 3);
        Run("wait 0.8");
        Assert.Equal(0, player.position.y);
        Assert.True(locomotion.isGrounded);
        Assert.Equal(0, locomotion.inAirTimer);
        // After the extra 0.3 s the lock has cleared, so 0.5 s of walking at 5 covers 2.5 units,
        // which passes the z > 2 check.
        Run("wait 0.3", "press W", "wait 0.5");
        Assert.Equal("Empty", Of<Animator>("Player").state);
        Assert.False(Of<PlayerManager>("Player").isInteracting);
        Assert.True(player.position.z > 2);
        // A height of 0.7 already counts as airborne after a single 0.02 s step.
        player.position = new Vector3(0, 0.7f, 0);
        Run("wait 0.02");
        Assert.False(locomotion.isGrounded);
    }

    [Fact]
    public void CameraFollowsAndTheMouseTurnsTheWayTheyWalk()
    {
        Tutorial();
        Run("press W", "wait 1", "release W", "wait 0.5");
        // Once the player has stopped, the camera's position equals the player's position exactly.
        Assert.Equal(Get("Player").transform.position, Get("Main Camera").transform.position);
        Run("look 90 20", "look 0 0", "press W", "wait 1");
        // After turning with the mouse, W drives the player along +x at the same speed of 5, which
        // shows that movement follows the camera's forward direction rather than world z.
        Assert.Equal(new Vector3(5, 0, 0), Of<Rigidbody>("Player").velocity);
    }

    [Fact]
    public void ClickThrowsAShurikenThatLastsFiveSecondsOrUntilAWall()
    {
        Tutorial();
        Run("click");
        Assert.True(Of<Animator>("Player").GetBool("Throw"));
        Assert.Equal("throw", LastSound);
        Assert.Equal(new Vector3(0, 0, 5), Of<Rigidbody>("Bullet(Clone)").velocity);
        // The shuriken lives for 5 s, so by 5.1 s it is gone. The second shot checks the other way
        // it ends: touching a wall.
        Run("wait 5.1");
        Assert.False(Present("Bullet(Clone)"));
        Run("click", "touch Bullet(Clone) Wall");
        Assert.False(Present("Bullet(Clone)"));
    }

    [Fact]
    public void TriggeredEnemyChasesAndFallsToTheFourthShuriken()
    {
        Tutorial();
        Run("touch Player EnemyTrigger");
        Assert.False(Present("EnemyTrigger"));
        Assert.True(Get("Enemy").activeSelf);
        Assert.Equal("spawn", LastSound);
        Run("wait 1");
        Assert.True(Get("Enemy").transform.position.z < 21);
        for (int hit = 0; hit < 3; hit++) Run("click", "touch Bullet(Clone) Enemy");
        // Three hits leave a quarter of the bar, so each shuriken removes 0.25 and the fourth hit
        // kills.
        Assert.Equal(0.25f, Of<Image>("EnemyHealthBar").fillAmount, 3);
        Run("click", "touch Bullet(Clone) Enemy");
        Assert.False(Present("Enemy"));
        Program.Start();
        Tutorial();
        Run("touch Player EnemyTrigger", "wait 1");
        for (int hit = 0; hit < 3; hit++) Run("click", "touch Bullet(Clone) Enemy");
        // Fires two shurikens while a quarter of health remains, then delivers both hits to the
        // enemy inside one frame. After the next step the enemy must still be removed.
        Run("click", "click");
        Collider[] bullets = SceneManager.objects.Where(o => o.name == "Bullet(Clone)").Select(o => o.GetComponent<Collider>()).ToArray();
        PlayerLoop.Frame(() => { foreach (Collider bullet in bullets) Get("Enemy").SendMessage("OnTriggerEnter", bullet); });
        Run("wait 0.02");
        Assert.False(Present("Enemy"));
    }

    [Fact]
    public void EnemyHitsOnceThenWaitsForItsCooldown()
    {
        Tutorial();
        Run("touch Player EnemyTrigger", "stay Enemy Player");
        // The first contact takes 30, from 100 to 70. Further contact at once and again 3 s later
        // does nothing, but at 3.6 s it hits again and health falls to 40, so the cooldown ends
        // somewhere between 3 and 3.6 s.
        Assert.Equal(70, Combat.Health);
        Run("stay Enemy Player", "wait 3", "stay Enemy Player");
        Assert.Equal(70, Combat.Health);
        Run("wait 0.6", "stay Enemy Player");
        Assert.Equal(40, Combat.Health);
    }

    [Fact]
    public void TwoTrapsKillAndOpenTheDeathPanel()
    {
        Tutorial();
        Run("touch Player Trap");
        // Each trap takes 50 and disappears when touched. The scene holds two objects named Trap,
        // so after both touches none remain.
        Assert.Equal(50, Combat.Health);
        Run("touch Player Trap");
        Assert.False(Present("Trap"));
        Assert.Equal(2, Of<AudioSource>("SFX").played.Count(c => c.name == "trap"));
        Assert.True(Get("DeathPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Cursor.visible);
        // At zero health the death panel opens, time stops and the cursor is shown so the buttons
        // can be clicked.
        Assert.Equal("0 / 100", Of<TMP_Text>("HealthText").text);
    }

    [Fact]
    public void HealthBelowZeroIsClampedAndStillKills()
    {
        Tutorial();
        // 20 minus a trap's 50 would give -30; the value is clamped to 0 and still counts as
        // death.
        Combat.Health = 20;
        Run("touch Player Trap", "wait 0.02");
        Assert.Equal(0, Combat.Health);
        Assert.True(Get("DeathPanel").activeSelf);
    }

    [Fact]
    public void DeathScreenRestartsTheLevelOrGoesToTheMenu()
    {
        Tutorial();
        Run("touch Player Trap", "touch Player Trap", "ui DieSC.Restart");
        Assert.Equal("Tutorial", Scene);
        // Restarting reloads the scene, so both traps are back, health is full and time runs
        // again.
        Assert.Equal(2, SceneManager.objects.Count(o => o.name == "Trap"));
        Assert.Equal(100, Combat.Health);
        Assert.Equal(1, Time.timeScale);
        Run("ui DieSC.Menu");
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void EachCoinCountsSoundsAndDisappears()
    {
        Tutorial();
        for (int i = 0; i < 5; i++) Run("touch Player Coin");
        Assert.False(Present("Coin"));
        Assert.Equal(5, Of<AudioSource>("SFX").played.Count(c => c.name == "coin"));
        // Five coins named Coin exist. Each touch counts one, plays a sound and removes that coin.
        Assert.Equal("5 / 5", Of<TMP_Text>("CoinText").text);
    }

    [Fact]
    public void TeleportAlertsWithoutFiveCoinsAndLoadsTheMenuWithThem()
    {
        Tutorial();
        Run("touch Player Teleport");
        Assert.True(Get("InteractText").activeSelf);
        // Without the coins, pressing E shows an alert that is still visible at 1.8 s and hidden
        // by 2.1 s.
        Run("press E", "release E", "wait 1.8");
        Assert.True(Get("AlertText").activeSelf);
        Run("wait 0.3");
        Assert.False(Get("AlertText").activeSelf);
        Run("leave Player Teleport");
        Assert.False(Get("InteractText").activeSelf);
        for (int i = 0; i < 5; i++) Run("touch Player Coin");
        Run("touch Player Teleport", "press E");
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void TeleportRefusesMoreThanFiveCoins()
    {
        Tutorial();
        Run("touch Player Teleport");
        // Setting the count to 6 shows that only exactly five coins open the teleport.
        Coin.coin = 6;
        Run("press E");
        Assert.True(Get("AlertText").activeSelf);
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void JumpScareShowsThenGoesForGood()
    {
        Tutorial();
        Run("touch Player JumpscareTrigger");
        Assert.True(Get("JumpscareImage").activeSelf);
        Assert.Equal("jumpscare", LastSound);
        // Past 5 s the image and its trigger are both destroyed, so the scare cannot play again.
        Run("wait 5.1");
        Assert.False(Present("JumpscareImage"));
        Assert.False(Present("JumpscareTrigger"));
    }

    [Fact]
    public void FootstepsLoopWalkOrSprintWhileMoving()
    {
        Tutorial();
        AudioSource walk = Of<AudioSource>("WalkSteps"), sprint = Of<AudioSource>("SprintSteps");
        Run("press W");
        // Only one footstep source is enabled at a time, and neither is enabled once movement
        // stops.
        Assert.True(walk.enabled && !sprint.enabled);
        Run("press LeftShift");
        Assert.True(!walk.enabled && sprint.enabled);
        Run("release W");
        Assert.True(!walk.enabled && !sprint.enabled);
    }

    [Fact]
    public void MainMenuOpensOptionsQuitsAndPlays()
    {
        Run("ui MenuSC.Options");
        Assert.True(Get("OptionsPanel").activeSelf);
        Run("ui MenuSC.COptions");
        Assert.False(Get("OptionsPanel").activeSelf);
        Run("ui MenuSC.Quit");
        // Quit only raises the application's request flag, so the test can go on and press Play.
        Assert.True(Application.quitRequested);
        Run("ui MenuSC.Play");
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void EscapePausesAndCoptionsResumes()
    {
        Tutorial();
        Run("press Escape");
        Assert.True(Get("PausePanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Escape sets time scale to 0, and the Coptions button both hides the panel and sets it
        // back to 1.
        Run("release Escape", "ui OptionsMenus.Coptions");
        Assert.False(Get("PausePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void VolumesDefaultToHalfAndMovedSlidersAreSavedAndReloaded()
    {
        foreach (string key in new[] { "audioVolume", "audiomusicVolume", "audioambianceVolume", "audioSFXVolume" })
            Assert.Equal(0.5f, PlayerPrefs.GetFloat(key));
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(new[] { "Music", "Ambiance", "SFX" }.All(name => Of<AudioSource>(name).volume == 0.5f));
        // A slider value of 0.3 is shown as the text "30". Calling Program.Start again without
        // clearing prefs proves that the saved value is reloaded into both the source and the
        // slider.
        Run("ui SoundsSC.Music 0.3");
        Assert.Equal(0.3f, Of<AudioSource>("Music").volume);
        Assert.Equal("30", Of<TMP_Text>("MusicVolumeText").text);
        Program.Start();
        Assert.Equal(0.3f, Of<AudioSource>("Music").volume);
        Assert.Equal(0.3f, Of<Slider>("MusicSlider").value);
    }

    [Fact]
    public void ChosenQualityIsAppliedSavedAndReloaded()
    {
        Run("ui QualitySC.KaliteSec 2");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The live level is set back to 0 first, so the check after the restart can only pass if
        // the saved choice is applied.
        QualitySettings.SetQualityLevel(0);
        Program.Start();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, Of<TMP_Dropdown>("QualityDropdown").value);
    }

    [Fact]
    public void FollowerMovesAtTenAndStopsOnThePlayer()
    {
        Tutorial();
        Transform follower = Get("Follower").transform;
        Run("wait 0.5");
        // At speed 10, 0.5 s covers 5 units. After that the follower stops exactly on the player.
        Assert.Equal(-5, follower.position.z, 3);
        Run("wait 1");
        Assert.Equal(Get("Player").transform.position, follower.position);
    }

    [Fact]
    public void AnimatorValuesSnapToWalkRunAndSprint()
    {
        Tutorial();
        AnimatorManager manager = Of<AnimatorManager>("Player");
        void Check(float horizontal, float vertical, bool sprinting, float snappedHorizontal, float snappedVertical)
        {
            // The call is repeated 100 times before reading, so the check is on the value the
            // animator settles on. Inputs of 0.3 and -0.8 snap to 0.5 and -1. While sprinting,
            // Vertical goes to 2 and the 0.3 horizontal is left as it is.
            for (int i = 0; i < 100; i++) manager.UpdateAnimatorValues(horizontal, vertical, sprinting);
            Assert.Equal(snappedHorizontal, manager.animator.GetFloat("Horizontal"), 3);
            Assert.Equal(snappedVertical, manager.animator.GetFloat("Vertical"), 3);
        }
        Check(0.3f, -0.8f, false, 0.5f, -1);
        Check(-0.3f, 0.8f, false, -0.5f, 1);
        Check(0, 0, false, 0, 0);
        Check(0.3f, 0.2f, true, 0.3f, 2);
    }

    [Fact]
    public void MoveAmountIsClampedAndSprintNeedsShiftAndMoreThanHalf()
    {
        Tutorial();
        InputManager input = Of<InputManager>("Player");
        Playerlocomotion locomotion = Of<Playerlocomotion>("Player");
        Run("press W", "press D", "press LeftShift");
        // W and D together still give a moveAmount of 1. Sprinting needs Shift held and a
        // moveAmount above 0.5, so it ends when the keys are released.
        Assert.Equal(1, input.moveAmount, 3);
        Assert.True(locomotion.isSprinting);
        Run("release W", "release D");
        Assert.False(locomotion.isSprinting);
        input.movementInput = new Vector2(0.3f, 0);
        Run("wait 0.5");
        Assert.Equal(0.3f, input.moveAmount, 3);
        Assert.False(locomotion.isSprinting);
        // A moveAmount of 0.3 is below the sprint threshold and scales walking speed, so 0.3 × 5
        // gives a velocity of 1.5 along x.
        Assert.Equal(new Vector3(1.5f, 0, 0), Of<Rigidbody>("Player").velocity);
    }
}
