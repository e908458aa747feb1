// The host's part that Unity's scene files play: the build settings' two scenes, "Main Menu" (0) and
// "Tutorial" (1), built in code with the fields that the inspector would set.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The order sets the build indices. Program.Start loads index 0, so "Main Menu" must stay
        // first. LoadScene by name finds the index by matching these names.
        SceneManager.scenes.Add(("Main Menu", MainMenu));
        SceneManager.scenes.Add(("Tutorial", Tutorial));
    }

    /// <summary>
    /// Creates an object with that name and tag and returns the one component added besides its
    /// Transform.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    /// <summary>
    /// Scripts added to the object afterwards get no Awake or OnEnable until the object is
    /// activated. SetActive(true) then runs them.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// Collider objects stand on the floor (y = 0) at x, z, so that contact commands have a
    /// collider to pass.
    /// </summary>
    static GameObject Thing(string name, string tag, float x, float z)
    {
        Collider collider = Add<Collider>(name, tag);
        collider.transform.position = new Vector3(x, 0, z);
        return collider.gameObject;
    }

    static void MainMenu()
    {
        // One SFX source is shared, so its played list records every clip played through it, in
        // order.
        AudioSource sfx = Add<AudioSource>("SFX");
        MenuSC menu = Add<MenuSC>("Menu");
        menu.OptionsButton = Inactive("OptionsPanel");
        menu.SFXSource = sfx;
        menu.ClickSound = new AudioClip("click");

        // SoundsSC's source fields are private, so the loop below sets them by reflection.
        SoundsSC sounds = Add<SoundsSC>("Sounds");
        // Private [SerializeField] fields, set as Unity's serializer sets them.
        foreach ((string field, object value) in new (string, object)[] { ("musicSource", Add<AudioSource>("Music")), ("ambianceSource", Add<AudioSource>("Ambiance")), ("SFXSource", sfx) })
            typeof(SoundsSC).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sounds, value);
        sounds.mainVolumeAmount = Add<TextMeshProUGUI>("MainVolumeText");
        sounds.musicVolumeAmount = Add<TextMeshProUGUI>("MusicVolumeText");
        sounds.ambianceVolumeAmount = Add<TextMeshProUGUI>("AmbianceVolumeText");
        sounds.SFXVolumeAmount = Add<TextMeshProUGUI>("SFXVolumeText");
        sounds.mainSlider = Add<Slider>("MainSlider");
        sounds.musicSlider = Add<Slider>("MusicSlider");
        sounds.ambianceSlider = Add<Slider>("AmbianceSlider");
        sounds.SFXSlider = Add<Slider>("SFXSlider");

        Add<QualitySC>("Quality").dropdown = Add<TMP_Dropdown>("QualityDropdown");
    }

    /// <summary>
    /// The builder runs inside SceneManager.LoadPending after the old objects are cleared. Awaken
    /// follows only once the whole scene exists, so CameraManager's Awake finds InputManager and
    /// PlayerManager even though they are created after it.
    /// </summary>
    static void Tutorial()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraManager>();

        AudioSource sfx = Add<AudioSource>("SFX");
        AudioClip click = new AudioClip("click");

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>();
        Animator animator = player.AddComponent<Animator>();
        // These mirror the animator controller. Entering "Empty" runs a ResetBool set to
        // isInteracting and false, and "jump" gets ResetJumping.
        animator.AddBehaviour("Empty", new ResetBool { isInteractingBool = "isInteracting", isInteractingStatus = false });
        animator.AddBehaviour("jump", new ResetJumping());
        player.AddComponent<AnimatorManager>();
        player.AddComponent<InputManager>();
        player.AddComponent<PlayerManager>();
        Playerlocomotion locomotion = player.AddComponent<Playerlocomotion>();
        // A mask of 1 includes layer 0, which Physics.SphereCast requires before it reports the
        // floor.
        locomotion.groundLayer = 1;
        locomotion.leapingVelocity = 3;
        locomotion.fallingVelocity = 33;
        locomotion.isGrounded = true;

        GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
        bullet.AddComponent<Collider>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet>();
        // Removed from the scene list, the bullet works as a prefab. It gets no Awake or Update
        // and is never found by Find or show. Instantiate puts copies into the scene.
        SceneManager.objects.Remove(bullet);

        // The panel is inactive, so DieSC does not wake until the panel is activated.
        GameObject deadPanel = Inactive("DeathPanel");
        DieSC die = deadPanel.AddComponent<DieSC>();
        die.SFXSource = sfx;
        die.ClickSound = click;

        Combat combat = player.AddComponent<Combat>();
        combat.bulletPrefab = bullet;
        // Bullets spawn at the player's own position and rotation.
        combat.firePoint = player.transform;
        combat.bulletSound = sfx;
        combat.fireSoundClip = new AudioClip("throw");
        combat.HealthText = Add<TextMeshProUGUI>("HealthText");
        combat.HealthImage = Add<Image>("HealthBar");
        combat.deadPanel = deadPanel;

        // Coin, Trap, interactable and Footstep all sit on the player. A contact command between
        // the player and a tagged object sends them that object's collider.
        Coin coin = player.AddComponent<Coin>();
        coin.coinText = Add<TextMeshProUGUI>("CoinText");
        coin.coinSFXAudioSource = sfx;
        coin.coinSFXAudioClip = new AudioClip("coin");

        Trap trap = player.AddComponent<Trap>();
        trap.TrapSFXAudioSource = sfx;
        trap.TrapSFXAudioClip = new AudioClip("trap");

        GameObject alert = Inactive("AlertText");
        // textclose points at the AlertText object itself.
        alert.AddComponent<AlertText>().textclose = alert;
        interactable teleporter = player.AddComponent<interactable>();
        // The name must match a registered scene name, or LoadScene by name finds no index.
        teleporter.menuname = "Main Menu";
        teleporter.interactText = Inactive("InteractText");
        teleporter.alertText = alert;

        Footstep footstep = player.AddComponent<Footstep>();
        footstep.footstepSound = Add<AudioSource>("WalkSteps");
        footstep.SprintSound = Add<AudioSource>("SprintSteps");

        // Five coins at z 6, with x = 4·i − 8, that is -8, -4, 0, 4 and 8. Because all share the
        // name "Coin", Find picks the first one still in the scene.
        for (int i = 0; i < 5; i++) Thing("Coin", "Coin", 4 * i - 8, 6);
        Thing("Trap", "Trap", -6, 12);
        Thing("Trap", "Trap", 6, 12);
        Thing("Teleport", "Teleport", 0, 30);
        Thing("Wall", "Untagged", 0, 15).AddComponent<WallSc>();

        // The enemy is built active so its components can be added, then deactivated before the
        // scene's Awaken. Its scripts stay unawoken until it is activated.
        GameObject enemy = Thing("Enemy", "Enemy", 0, 24);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        EnemyFollow follow = enemy.AddComponent<EnemyFollow>();
        follow.Enemy = enemy.GetComponent<NavMeshAgent>();
        follow.Player = player.transform;
        follow.enemy = enemy.transform;
        EnemyHealth health = enemy.AddComponent<EnemyHealth>();
        health.HealthBar = Add<Image>("EnemyHealthBar");
        health.SpawnSFX = sfx;
        health.SpawnSound = new AudioClip("spawn");
        enemy.AddComponent<AttackSC>();
        enemy.SetActive(false);
        // EnemyTrigger at z 18 holds the inactive enemy in enemyTrigger.
        Thing("EnemyTrigger", "Untagged", 0, 18).AddComponent<TriggerEnemy>().enemyTrigger = enemy;

        JumpscareSC scare = Thing("JumpscareTrigger", "Untagged", 10, 10).AddComponent<JumpscareSC>();
        scare.JumpScare = Inactive("JumpscareImage");
        scare.JumpScareAudioSource = sfx;
        scare.JumpScareClip = new AudioClip("jumpscare");

        FollowScript follower = Add<FollowScript>("Follower");
        // The follower starts 10 units behind the player's start and targets the player's
        // transform.
        follower.transform.position = new Vector3(0, 0, -10);
        follower.targetObj = player.transform;

        OptionsMenus pause = Add<OptionsMenus>("PauseMenu");
        // The pause menu's DeadPanel field gets an inactive "PausePanel".
        pause.DeadPanel = Inactive("PausePanel");
        pause.SFXSource = sfx;
        pause.ClickSound = click;
    }
}
