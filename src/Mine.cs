/*
 * Handles what the camera's forward ray points at each frame: mining tagged ores, picking up
 * rovers and ending the game at the rocket. Update advances a shared cooldown timer and calls
 * CheckForOre. CheckForOre picks a crosshair from the ore type and the pickaxe level. On a timed
 * click it adds to the matching ore count, lowers the ore's health and swaps its big, medium and
 * small models. The three ore counts are redrawn every frame, and PlayerOxgyen's tank purchases
 * spend them.
 */
using UnityEngine;
using TMPro; 
using System.Collections;
public class Mine : MonoBehaviour
{
    [Header("Ores")]

    public Ore ore;
    /// <summary>
    /// Collected amounts of ore types 1, 2 and 3. Each successful hit adds one to the matching
    /// count.
    /// </summary>
    public int oreCount1, oreCount2, oreCount3;
    /// <summary>
    /// Minimum seconds between swings. Both Update and CheckForOre compare timeSinceLastHit against
    /// it.
    /// </summary>
    public float fireRate;
    private float timeSinceLastHit;
    public GameObject destoryParticleSystem;
    public GameObject popUp1, popUp2, popUp3;
    public Transform canvasTransform;
    public TextMeshProUGUI ore1Text, ore2Text, ore3Text;

    [Header("RayCast")]
    public Camera playerCamera;
    public float rayDistance = 10f;
    /// <summary>
    /// Set to 1 after an ore first drops to its medium or small model, so the swap and its particle
    /// burst run once; reset when an ore breaks, the ray hits nothing or it lands on another ore.
    /// </summary>
    int changedOre1, changedOre2;
    public bool pickaxeHit;
    public GameObject crossHair1, crossHair2, cantMineCrossHair;

    [Header("Rover")]
    public GameObject interactText;
    /// <summary>
    /// Rovers picked up with E. The rocket ends the game only when this equals exactly 3.
    /// </summary>
    public int roversFound;

    public GameObject rocketInteractText;
    public TextMeshProUGUI rocketInteractText2;
    public GameObject gameEndPanel, playerUI;
    public GameManager gameManager;
    public GameObject winGameText;

    [Header("Pickaxe")]
    public Pickaxe pickaxe;
    public PlayerOxgyen playerOxgyen;

    public GameObject pickaxeHitParticleSystem;
    /// <summary>
    /// Hit particles spawn at this transform, not at the ray's hit point.
    /// </summary>
    public Transform oreHitTransform;

    [Header("Sound Effects")]
    public AudioSource miningSound;
    public AudioSource breakingSound; 

    public FPSController fpsController;

    [Header("Line")]
    public bool firstTimeDestroyed;
    public AudioSource voiceLineSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeSinceLastHit += Time.deltaTime;

        // CheckForOre runs before the click check below. A timed hit on an ore resets
        // timeSinceLastHit to 0, so the block below does not start a second swing in the same
        // frame. Away from ores, only the block below starts the swing.
        CheckForOre();
        if (Input.GetMouseButtonDown(0))
        {
            if (timeSinceLastHit >= fireRate)
            {
                StartCoroutine(ActivateBoolForOneSecond("Hit"));

                timeSinceLastHit = 0;
            }
        }
        ore1Text.text = ": " + oreCount1.ToString();
        ore2Text.text = ": " + oreCount2.ToString();
        ore3Text.text = ": " + oreCount3.ToString();
        // Number keys 1 to 3 set the matching ore count to 100. Key 4 sets roversFound to 3, which
        // passes the rocket check.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            oreCount1 = 100; 
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            oreCount2 = 100;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            oreCount3 = 100;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            roversFound = 3;
        }
  
    }
    /// <summary>
    /// Keeps pickaxeHit true for 0.51 seconds after each swing.
    /// </summary>
    IEnumerator ActivateBoolForOneSecond(string parameterName)
    {
        pickaxeHit= true;

        yield return new WaitForSeconds(0.51f);

        // Deactivate the bool
        pickaxeHit = false;
    }
    /// <summary>
    /// Casts a ray of rayDistance from the camera along its forward axis. It branches on the first
    /// collider's tag: Ore, Rover, Rocket, anything else, or no hit. Because it runs every frame,
    /// the crosshairs and prompts are set again on every frame.
    /// </summary>
    public void CheckForOre()
    {
        RaycastHit hit;
        
        //forward ray
        
        if (Physics.Raycast(new Ray(playerCamera.transform.position, playerCamera.transform.forward), out hit, rayDistance))
        {
            {
                interactText.SetActive(false);
                if (hit.collider.CompareTag("Ore"))
                {
                    if (ore != hit.collider.gameObject.GetComponent<Ore>())
                    {
                        changedOre1 = 0;
                        changedOre2 = 0;
                    }
                    ore = hit.collider.gameObject.GetComponent<Ore>();

                    // Ore 1 is minable at any level from 0, ore 2 needs level 1 and ore 3 needs
                    // level 2. A minable ore shows crossHair2 and a blocked one shows
                    // cantMineCrossHair.
                    if (ore.oreNumber == 1 && pickaxe.level >= 0)
                    {
                        crossHair1.SetActive(false);
                        cantMineCrossHair.SetActive(false);
                        crossHair2.SetActive(true);
                    }
                    else if (ore.oreNumber == 2 && pickaxe.level < 1)
                    {
                        crossHair1.SetActive(false);
                        crossHair2.SetActive(false);
                        cantMineCrossHair.SetActive(true);
                    }
                    else if (ore.oreNumber == 3 && pickaxe.level < 2)
                    {
                        crossHair1.SetActive(false);
                        crossHair2.SetActive(false);
                        cantMineCrossHair.SetActive(true);
                    }
                    else if (ore.oreNumber == 2 && pickaxe.level >= 1)
                    {
                        crossHair1.SetActive(false);
                        crossHair2.SetActive(true);
                        cantMineCrossHair.SetActive(false);
                    }
                    else if (ore.oreNumber == 3 && pickaxe.level >= 2)
                    {
                        crossHair1.SetActive(false);
                        crossHair2.SetActive(true);
                        cantMineCrossHair.SetActive(false);
                    }

                    // A timed click on an ore plays the sound, resets the cooldown and starts the
                    // swing even when the pickaxe level is too low. Only the level-matched
                    // branches below add ore and take health.
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (timeSinceLastHit >= fireRate)
                        {
                            // miningSound and breakingSound are optional and each plays only when
                            // assigned.
                            if (miningSound != null)
                            {
                                miningSound.Play();
                            }
                            if (ore.oreNumber == 1 && pickaxe.level >= 0)
                            {
                                oreCount1 += 1;
                                // The particle instance is removed after 5 seconds and the pop-up,
                                // parented to the canvas, after 3 seconds, so repeated hits do not
                                // pile up objects.
                                Destroy(Instantiate(pickaxeHitParticleSystem, oreHitTransform.position, Quaternion.identity), 5f);
                                if (!firstTimeDestroyed) 
                                { 
                                    voiceLineSound.Play();
                                    firstTimeDestroyed = true;
                                }
                                Destroy(Instantiate(popUp1, canvasTransform), 3f);
                                
                                ore.currentOreHealth -= 1;
                            }
                            else if (ore.oreNumber == 2 && pickaxe.level >= 1)
                            {
                                oreCount2 += 1;
                                Destroy(Instantiate(pickaxeHitParticleSystem, oreHitTransform.position, Quaternion.identity), 5f);

                                Destroy(Instantiate(popUp2, canvasTransform), 3f);

                                ore.currentOreHealth -= 1;
                            }
                            else if (ore.oreNumber == 3 && pickaxe.level >= 2)
                            {
                                oreCount3 += 1;
                                Destroy(Instantiate(pickaxeHitParticleSystem, oreHitTransform.position, Quaternion.identity), 5f);

                                Destroy(Instantiate(popUp3, canvasTransform), 3f);
                              
                                ore.currentOreHealth -= 1;
                            }
                            
                            timeSinceLastHit = 0;
                            StartCoroutine(ActivateBoolForOneSecond("Hit"));

                            // Chooses the model by comparing health with thirds of maxOreHealth.
                            // With maxOreHealth 9 the thresholds are 6 and 3: health 8 or 7 keeps
                            // the big model, 6 to 4 shows medium, 3 to 1 shows small, and 0 breaks
                            // the ore. The int product maxOreHealth * 2 is divided by 3f, so
                            // thresholds are fractional when the maximum is not a multiple of 3.
                            if (ore.currentOreHealth > ore.maxOreHealth * 2 / 3f)
                            {
                                ore.bigOre.SetActive(true);
                                ore.mediumOre.SetActive(false);
                                ore.smallOre.SetActive(false);
                            }
                            else if (ore.currentOreHealth <= ore.maxOreHealth * 2 / 3f)
                            {
                                if (ore.currentOreHealth > ore.maxOreHealth / 3f)
                                {
                                    if (changedOre1 == 0)
                                    {
                                        ore.bigOre.SetActive(false);
                                        ore.mediumOre.SetActive(true);
                                        CreateParticleEffect();
                                        changedOre1 = 1;
                                    }

                                }
                                else if (ore.currentOreHealth <= ore.maxOreHealth / 3f && ore.currentOreHealth >= 1)
                                {
                                    if (changedOre2 == 0)
                                    {
                                        ore.mediumOre.SetActive(false);
                                        ore.smallOre.SetActive(true);
                                        CreateParticleEffect();
                                        changedOre2 = 1;
                                    }
                                }
                                else if (ore.currentOreHealth <= 0)
                                {
                                    // The burst must run before ore is set to null below, because
                                    // CreateParticleEffect reads ore.orePosition.
                                    ore.smallOre.SetActive(false);
                                    CreateParticleEffect();
                                    if (breakingSound != null)
                                    {
                                        breakingSound.Play(); 
                                    }

                                    // Destroying the hit object removes its Ore component as well.
                                    // Clearing ore lets the next frame treat any ore as new.
                                    Destroy(hit.collider.gameObject);
                                    ore = null;
                                    changedOre1 = 0;
                                    changedOre2 = 0;

                                }
                            }
                        }

                    }

                }
                else if (hit.collider.CompareTag("Rover"))
                {
                    interactText.SetActive(true);
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        roversFound += 1;
                        Destroy(hit.collider.gameObject);
                    }
                }
                else if (hit.collider.CompareTag("Rocket"))
                {
                    // GameManager's wonGame flag stops the prompt and the win steps from running
                    // again after the game is won.
                    if (roversFound == 3 && !gameManager.wonGame)
                    {
                        winGameText.SetActive(true);
                    }
                        
                    if (Input.GetKeyDown(KeyCode.E) && roversFound == 3 && !gameManager.wonGame)
                    {
                        // Loads the scene at build index 3, frees the cursor and disables movement
                        // and the pickaxe. It sets oxygen to 1000, far above the 30 to 90 maximum
                        // that the tank purchases set.
                        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
                        Cursor.lockState = CursorLockMode.None;
                        fpsController.enabled = false;
                        pickaxe.gameObject.SetActive(false);
                        playerOxgyen.currentOxgyen = 1000f;
                        playerUI.SetActive(false);
                        gameManager.wonGame = true;

                        winGameText.SetActive(false);
                        rocketInteractText.SetActive(false);
                    }

                    // Before the win, looking at the rocket shows the prompt and the count, for
                    // example "Rovers found: 2/3".
                    if (!gameManager.wonGame)
                    { 
                        rocketInteractText.SetActive(true);

                        rocketInteractText2.text = "Rovers found: " + roversFound.ToString() + "/3";
                    }
                   
                }
                else
                {
                    // Any other hit restores the default crosshair and hides every prompt. Unlike
                    // a miss, it leaves the stage flags as they were.
                    cantMineCrossHair.SetActive(false);
                    crossHair1.SetActive(true);
                    crossHair2.SetActive(false);
                    interactText.SetActive(false);
                    rocketInteractText.SetActive(false);

                    winGameText.SetActive(false);
                }
            }
        }
        else
        {
            // A miss restores the same default crosshair and hidden prompts as a non-interactive
            // hit.
            cantMineCrossHair.SetActive(false);
            crossHair1.SetActive(true);
            crossHair2.SetActive(false);
            interactText.SetActive(false);

            rocketInteractText.SetActive(false);

            winGameText.SetActive(false);
            changedOre1 = 0;
            changedOre2 = 0;
        } 

        

    }

    /// <summary>
    /// Spawns destoryParticleSystem at the current ore's recorded position and removes it after 5
    /// seconds. ore must be non-null when this is called.
    /// </summary>
    void CreateParticleEffect()
    {
        Destroy(Instantiate(destoryParticleSystem, ore.orePosition, Quaternion.identity), 5f);


        
    }


}
