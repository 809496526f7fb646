/*
 * Builds one level in code and wires each script's fields by hand; nothing runs until the first
 * Host.Frame, when the scripts' Start methods see the finished wiring. The constructor makes the
 * player at the origin with its four scripts, a game manager, a pickaxe, three ores, three rovers,
 * a rocket, a far-off centipede, the UI tree and the sounds. It then maps button words to the
 * methods a click would call. The Ui, Text and Sound helpers record what they make in the ui,
 * texts and sounds lists that Program.Print walks, and Shown decides which UI objects count as on
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's Unity scene holds and wires every inspector field; each object is named
/// after the field that it fills. The HUD sits under playerUI, the respawn texts under deathPanel.
/// </summary>
public class Scene
{
    public GameObject player;
    public Mine mine;
    public PlayerHealth playerHealth;
    public PlayerOxgyen playerOxgyen;
    public FPSController fpsController;
    public CentipedeJump centipede;
    public Slider sensitivitySlider;
    /// <summary>
    /// Appended in creation order, so ores[0], [1] and [2] are ore1, ore2 and ore3.
    /// </summary>
    public List<Ore> ores = new List<Ore>();
    public List<GameObject> ui = new List<GameObject>();
    public List<TextMeshProUGUI> texts = new List<TextMeshProUGUI>();
    /// <summary>
    /// Program compares play counts by list index, so a sound must keep its place here.
    /// </summary>
    public List<AudioSource> sounds = new List<AudioSource>();
    public Dictionary<string, Action> buttons;

    public Scene()
    {
        player = new GameObject("player");
        Camera playerCamera = new GameObject("playerCamera").AddComponent<Camera>();
        playerCamera.transform.parent = player.transform;
        Camera weaponCam = new GameObject("weaponCam").AddComponent<Camera>();
        fpsController = player.AddComponent<FPSController>();
        mine = player.AddComponent<Mine>();
        playerHealth = player.AddComponent<PlayerHealth>();
        playerOxgyen = player.AddComponent<PlayerOxgyen>();
        GameManager gameManager = new GameObject("gameManager").AddComponent<GameManager>();

        Pickaxe pickaxe = new GameObject("pickaxe").AddComponent<Pickaxe>();
        pickaxe.level = 1;
        pickaxe.materialRenderer = pickaxe.gameObject.AddComponent<Renderer>();
        pickaxe.glow = new[] { new Material { name = "glow" } };

        // Ores sit 4 units from the player: ahead on +z, right on +x and behind on -z. At
        // mouseSensitivity 2, a mouse x of 45 turns the view 90 degrees from one ore to the next.
        MakeOre(1, new Vector3(0, 0, 4));
        MakeOre(2, new Vector3(4, 0, 0));
        MakeOre(3, new Vector3(0, 0, -4));
        for (int i = 1; i <= 3; i++)
        {
            // Rovers line up on -x at -3, -5 and -7, so an aim to the left hits only the nearest
            // one still standing.
            GameObject rover = Solid("rover" + i, "Rover", new Vector3(-1 - 2 * i, 0, 0));
            rover.AddComponent<Rover>();
        }
        // At (5, 0, 5) the rocket is 45 degrees right of ahead and about 7.07 units away, inside
        // mine.rayDistance of 10.
        Solid("rocket", "Rocket", new Vector3(5, 0, 5));

        centipede = new GameObject("centipide").AddComponent<CentipedeJump>();
        // Far outside jumpRange 2, so it does no harm until the centipede command moves it beside
        // the player.
        centipede.transform.position = new Vector3(50, 0, 50);
        centipede.playerHealth = playerHealth;
        // Damage 25 against maxHealth 100 means four jumps, one a second at jumpRate 1, empty the
        // player's health.
        centipede.damage = 25;
        centipede.jumpRange = 2;
        centipede.jumpRate = 1;

        GameObject playerUI = Ui("playerUI", true, null);
        GameObject deathPanel = Ui("deathPanel", false, null);
        GameObject rocketInteractText = Ui("rocketInteractText", false, playerUI);

        fpsController.playerCamera = playerCamera;

        mine.fireRate = 0.5f;
        mine.rayDistance = 10f;
        // These are inactive templates; their clones show up in Print's spawned line under the
        // template's name plus (Clone).
        mine.destoryParticleSystem = Prefab("destoryParticleSystem");
        mine.popUp1 = Prefab("popUp1");
        mine.popUp2 = Prefab("popUp2");
        mine.popUp3 = Prefab("popUp3");
        mine.canvasTransform = new GameObject("canvasTransform").transform;
        mine.ore1Text = Text("ore1Text", playerUI);
        mine.ore2Text = Text("ore2Text", playerUI);
        mine.ore3Text = Text("ore3Text", playerUI);
        mine.playerCamera = playerCamera;
        mine.crossHair1 = Ui("crossHair1", true, playerUI);
        mine.crossHair2 = Ui("crossHair2", false, playerUI);
        mine.cantMineCrossHair = Ui("cantMineCrossHair", false, playerUI);
        mine.interactText = Ui("interactText", false, playerUI);
        mine.rocketInteractText = rocketInteractText;
        mine.rocketInteractText2 = Text("rocketInteractText2", rocketInteractText);
        mine.gameEndPanel = Ui("gameEndPanel", false, null);
        mine.playerUI = playerUI;
        mine.gameManager = gameManager;
        mine.winGameText = Ui("winGameText", false, playerUI);
        mine.pickaxe = pickaxe;
        mine.playerOxgyen = playerOxgyen;
        mine.pickaxeHitParticleSystem = Prefab("pickaxeHitParticleSystem");
        mine.oreHitTransform = new GameObject("oreHitTransform").transform;
        mine.oreHitTransform.position = new Vector3(0, 0, 1);
        mine.miningSound = Sound("miningSound");
        mine.breakingSound = Sound("breakingSound");
        mine.fpsController = fpsController;
        mine.voiceLineSound = Sound("voiceLineSound");

        GameObject healthUIObject = Ui("healthUIObject", true, playerUI);
        playerHealth.healthUI = healthUIObject.AddComponent<Image>();
        playerHealth.deathUI = Ui("deathUI", false, deathPanel);
        playerHealth.fpsController = fpsController;
        playerHealth.maxHealth = 100f;
        playerHealth.hurtEffect = Ui("hurtEffect", false, null);
        playerHealth.gameManager = gameManager;
        playerHealth.weaponCam = weaponCam;
        playerHealth.playerOxgyenScript = playerOxgyen;
        playerHealth.healthUIObject = healthUIObject;
        playerHealth.deathSFX = Sound("deathSFX");
        playerHealth.hurtSFX = Sound("hurtSFX");
        playerHealth.centipide = centipede;
        playerHealth.firstEnemyAppearSFX = Sound("firstEnemyAppearSFX");

        // 20 units of oxygen; the tests read 15 after 5 seconds outside.
        playerOxgyen.maxOxgyen = 20f;
        playerOxgyen.respawnPosition = new Vector3(0, 0, 0);
        playerOxgyen.oxgyenText = Text("oxgyenText", playerUI);
        playerOxgyen.deathPanel = deathPanel;
        playerOxgyen.respawnText = Text("respawnText", deathPanel);
        playerOxgyen.gameManager = gameManager;
        playerOxgyen.weaponCam = weaponCam;
        playerOxgyen.playerHealthScript = playerHealth;
        playerOxgyen.oxygenRechargeAudio = Sound("oxygenRechargeAudio");
        playerOxgyen.oxygenFullAudio = Sound("oxygenFullAudio");
        playerOxgyen.fpsController = fpsController;
        playerOxgyen.mine = mine;
        // These texts have no parent, so they appear in Print whenever they hold text, even with
        // playerUI hidden.
        playerOxgyen.boughtOxygen1 = Text("boughtOxygen1", null);
        playerOxgyen.boughtOxygen2 = Text("boughtOxygen2", null);
        playerOxgyen.boughtOxygen3 = Text("boughtOxygen3", null);
        playerOxgyen.centipide = centipede;

        SkyboxChange skybox = new GameObject("skyboxChange").AddComponent<SkyboxChange>();
        skybox.skyboxMat = new Material { name = "NightSky" };
        // The skybox test straddles these 10 seconds: still default at about 9.92, NightSky at
        // about 10.02.
        skybox.time = 10f;

        // The inspector fills the private [SerializeField] slider.
        sensitivitySlider = new GameObject("sensitivitySlider").AddComponent<Slider>();
        sensitivitySlider.minValue = 0.1f;
        MouseSensitivityManager manager = new GameObject("mouseSensitivityManager").AddComponent<MouseSensitivityManager>();
        // Reflection fills the private field before the first frame runs the manager's Start; if
        // the field were renamed, GetField would give null and SetValue would throw.
        typeof(MouseSensitivityManager).GetField("sensitivitySlider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, sensitivitySlider);

        // As each button's OnClick calls them.
        buttons = new Dictionary<string, Action>
        {
            { "respawn", playerOxgyen.RespawnButton },
            { "tank1", playerOxgyen.buyOxygenTank1 },
            { "tank2", playerOxgyen.buyOxygenTank2 },
            { "tank3", playerOxgyen.buyOxygenTank3 },
        };
    }

    /// <summary>
    /// The Collider is what Physics.Raycast looks for, so of the scene's objects only these can be
    /// aimed at.
    /// </summary>
    GameObject Solid(string name, string tag, Vector3 position)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        go.AddComponent<Collider>();
        return go;
    }

    void MakeOre(int number, Vector3 position)
    {
        // Each ore starts whole, with maxOreHealth 3 and only bigOre active. The stage objects are
        // roots of their own, not children of the ore, so removing the ore leaves them in
        // Host.objects.
        Ore ore = Solid("ore" + number, "Ore", position).AddComponent<Ore>();
        ore.oreNumber = number;
        ore.maxOreHealth = 3;
        ore.bigOre = new GameObject("bigOre");
        ore.mediumOre = new GameObject("mediumOre");
        ore.smallOre = new GameObject("smallOre");
        ore.mediumOre.SetActive(false);
        ore.smallOre.SetActive(false);
        ores.Add(ore);
    }

    /// <summary>
    /// Setting parent only links transforms for Shown to walk; the child keeps its own active flag.
    /// </summary>
    GameObject Ui(string name, bool active, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        ui.Add(go);
        return go;
    }

    TextMeshProUGUI Text(string name, GameObject parent)
    {
        TextMeshProUGUI text = new GameObject(name).AddComponent<TextMeshProUGUI>();
        if (parent != null) text.transform.parent = parent.transform;
        texts.Add(text);
        return text;
    }

    AudioSource Sound(string name)
    {
        AudioSource sound = new GameObject(name).AddComponent<AudioSource>();
        sounds.Add(sound);
        return sound;
    }

    // Prefabs are not in the scene: kept inactive, only their clones show.
    GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Shown when it and every parent are active.
    public static bool Shown(GameObject go) =>
        go.activeSelf && (go.transform.parent == null || Shown(go.transform.parent.gameObject));
}
