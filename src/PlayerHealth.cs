/*
 * Tracks the player's health and shows it as an image fill. At zero it puts the player into the
 * same dead state that oxygen loss uses in PlayerOxgyen. TakeDamage plays a short hurt flash and
 * sound, lowers health and calls Die at or below zero. Die disables the weapon camera, movement,
 * enemy and GameManager, moves the player to the respawn point and hands timing to PlayerOxgyen,
 * whose RespawnButton restores them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public Image healthUI; 
    public GameObject deathUI; 
    public FPSController fpsController;

    public float health = 100f;
    public float maxHealth = 100f;
    public GameObject hurtEffect;
    public GameManager gameManager;

    public Camera weaponCam;

    public PlayerOxgyen playerOxgyenScript;

    public GameObject healthUIObject;

    public AudioSource deathSFX, hurtSFX;
    public CentipedeJump centipide;


    /// <summary>
    /// Makes firstEnemyAppearSFX play on the first hit only.
    /// </summary>
    public bool firstTimeDamaged;
    public AudioSource firstEnemyAppearSFX;

    void Start()
    {
        gameManager.enabled = true;
        weaponCam.enabled = true; 

        health = maxHealth;
    }

    public void TakeDamage(float damage)
    {
        if (!firstTimeDamaged)
        {
            firstEnemyAppearSFX.Play();
            firstTimeDamaged = true;
        }
        StartCoroutine(HurtEffect());
        health -= damage;
        // The fill is the health fraction: 100 health minus 25 damage gives 0.75.
        healthUI.fillAmount = health / maxHealth;

        Debug.Log("Player Health: " + health);


        if (health <= 0)
        {
            healthUI.fillAmount = 0;
            Die(); // Handle player death
        }
    }

    void Die()
    {
        centipide.enabled = false;
        deathSFX.Play();
        weaponCam.enabled = false;
        Debug.Log("Player has died!");

        fpsController.enabled = false;

        Cursor.lockState = CursorLockMode.None;
        deathUI.SetActive(true);

        gameManager.enabled = false;
        healthUIObject.SetActive(false);

        playerOxgyenScript.playerDied = true;
        gameObject.transform.position = playerOxgyenScript.respawnPosition;
        playerOxgyenScript.deathPanel.SetActive(true);
        gameManager.enabled = false;

        Cursor.lockState = CursorLockMode.None;
        // The 3 second respawn wait is set only on the first death since the last respawn, because
        // RespawnButton clears diedOnce.
        if (!playerOxgyenScript.diedOnce )
        {
            playerOxgyenScript.respawnDelay = 3f;
            playerOxgyenScript.diedOnce = true;
        }
        
    
    }

     public IEnumerator HurtEffect()
    {
        hurtSFX.Play();
        hurtEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        
        hurtEffect.SetActive(false);
        
    }
}
