using TMPro;
using UnityEngine;

/// <summary>
/// Drains oxygen outside layer 10, refills it on layer 10, handles oxygen death and the respawn
/// timer, and sells larger tanks for ore.
/// </summary>
public class PlayerOxgyen : MonoBehaviour
{
    public float currentOxgyen, maxOxgyen;
    public Vector3 respawnPosition;
    public TextMeshProUGUI oxgyenText; 

    public GameObject deathPanel;
    public float respawnDelay;
    public bool playerDied;

    public TextMeshProUGUI respawnText;

    public bool diedOnce;

    public GameManager gameManager;
    public Camera weaponCam;

    public PlayerHealth playerHealthScript;

    // Reference to your AudioSource for playing oxygen recharge sound
    public AudioSource oxygenRechargeAudio;

    // Reference to your AudioSource for playing oxygen full sound
    public AudioSource oxygenFullAudio;
    public FPSController fpsController;

    private bool isRecharging = false; // Track recharge state
    private bool oxygenWasFull; // Track if oxygen is already full

    public Mine mine;
    public bool bought1, bought2, bought3;
    public TextMeshProUGUI boughtOxygen1, boughtOxygen2, boughtOxygen3;

    public CentipedeJump centipide;
    // Start is called before the first frame update
    void Start()
    {
        currentOxgyen = maxOxgyen;
        gameManager.enabled = true;

        // Set after the refill, so no "full" sound plays at start.
        oxygenWasFull = currentOxgyen >= maxOxgyen;
    }

    // Update is called once per frame
    void Update()
    {
        if(playerDied)
        {
            // Counts below zero on purpose; the respawn button needs zero or less.
            respawnDelay -= Time.deltaTime;

            // Handle player death
            centipide.enabled = false;
            weaponCam.enabled = false;

        }
        // Check if the player is on layer 10 (recharge oxygen)
        if (gameObject.layer == 10) 
        {
            if (currentOxgyen < maxOxgyen)
            {
                // Refills at 5 per second and drains at 1 per second, so a 30 tank empties in 30
                // seconds and refills in 6.
                currentOxgyen += 5 * Time.deltaTime; // Recharge oxygen
                oxgyenText.text = Mathf.RoundToInt(currentOxgyen).ToString();

                // Play oxygen recharge audio when oxygen starts recharging
                if (!isRecharging)
                {
                    oxygenRechargeAudio.Play();
                    isRecharging = true;
                }

                // Stop the oxygen full audio if it is playing
                if (oxygenFullAudio.isPlaying)
                {
                    oxygenFullAudio.Stop();
                }
            }
            else
            {
                currentOxgyen = maxOxgyen; // Set oxygen to max

                // Stop the recharge audio when oxygen becomes full
                if (isRecharging)
                {
                    oxygenRechargeAudio.Stop();
                    isRecharging = false;
                }

                // If oxygen just reached max, play the oxygen full audio
                if (!oxygenWasFull)
                {
                    // Plays once per fill, because oxygenWasFull is cleared only after oxygen
                    // drops below max away from the safe zone.
                    oxygenFullAudio.Play();
                    oxygenWasFull = true; // Mark that the oxygen was full
                }
            }
        }
        else
        {
            // Leaving the base mid-refill stops the recharge audio, so the next refill plays it again
            if (isRecharging)
            {
                oxygenRechargeAudio.Stop();
                isRecharging = false;
            }

            oxgyenText.text = Mathf.RoundToInt(currentOxgyen).ToString();
            currentOxgyen -= 1 * Time.deltaTime;

            if (currentOxgyen <= 0)
            {
                playerDied = true;

                // Handle player death
                gameObject.transform.position = respawnPosition;
                deathPanel.SetActive(true);
                gameManager.enabled = false;

                Cursor.lockState = CursorLockMode.None;

                fpsController.enabled = false;


                // Clamps at zero so the display and the next death check start from a clean value.
                currentOxgyen = 0;

                if (!diedOnce )
                {
                    respawnDelay = 3f;
                    diedOnce = true;
                }
            }

            // Reset the oxygen full flag if oxygen drops below max
            if (currentOxgyen < maxOxgyen)
            {
                oxygenWasFull = false;
            }
        }

        // Display respawn timer if applicable
        if (respawnDelay > 0 && playerDied)
        {
            respawnText.text = "Time until respawn: " + Mathf.RoundToInt(respawnDelay);
        }
        else if (respawnDelay <= 0 && playerDied)
        {
            respawnText.text = "You can respawn now! ";
        }
    }

    public void RespawnButton()
    {
        // Pressing before the delay runs out does nothing.
        if (respawnDelay <= 0)
        {
            Time.timeScale = 1f;

            playerDied = false;
            deathPanel.SetActive(false);

            centipide.enabled = true;
            weaponCam.enabled = true;

            Cursor.lockState = CursorLockMode.Locked;

            // Respawn restores oxygen, health, stamina, and the controls and cameras that death
            // turned off.
            currentOxgyen = maxOxgyen;
            // Cleared so the next death sets the 3 second delay again.
            diedOnce = false;

            playerHealthScript.healthUI.fillAmount = 1f;
            playerHealthScript.health = playerHealthScript.maxHealth;

            playerHealthScript.fpsController.enabled = true;
            playerHealthScript.weaponCam.enabled = true;
            playerHealthScript.gameManager.enabled = true;

            playerHealthScript.healthUIObject.SetActive(true);
            fpsController.stamina = fpsController.maxStamina;

        }
    }

    public void buyOxygenTank1()
    {
        // Each tank costs 20 of one grade; maxOxgyen is set outright, so buying a smaller tank
        // after a larger one lowers the capacity.
        if (mine.oreCount1 >= 20)
        {
            maxOxgyen = 30f;
            mine.oreCount1 -= 20;
            bought1 = true;

            boughtOxygen1.text = "Infused";

            currentOxgyen = maxOxgyen;
            oxgyenText.text = Mathf.RoundToInt(currentOxgyen).ToString();

            // The label is written here as well as in Mine.Update, so the new count shows right
            // away.
            mine.ore1Text.text = ": " + mine.oreCount1.ToString();
        }
        
    }

    public void buyOxygenTank2()
    {
        if (mine.oreCount2 >= 20)
        {
            bought2 = true;
            maxOxgyen = 60f;
            boughtOxygen2.text = "Infused";

            mine.oreCount2 -= 20;

            currentOxgyen = maxOxgyen;
            oxgyenText.text = Mathf.RoundToInt(currentOxgyen).ToString();

            mine.ore2Text.text = ": " + mine.oreCount2.ToString();
        }


    }

    public void buyOxygenTank3()
    {
        if (mine.oreCount3 >= 20)
        {
            bought3 = true;
            maxOxgyen = 90f;
            boughtOxygen3.text = "Infused";

            mine.oreCount3 -= 20;

            currentOxgyen = maxOxgyen;
            oxgyenText.text = Mathf.RoundToInt(currentOxgyen).ToString();

            mine.ore3Text.text = ": " + mine.oreCount3.ToString();
        }

    }
}
