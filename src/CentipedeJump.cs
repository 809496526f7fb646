using UnityEngine;

/// <summary>
/// The enemy: within jumpRange of the player it jumps at them once every jumpRate seconds.
/// </summary>
public class CentipedeJump : MonoBehaviour
{
    public PlayerHealth playerHealth;
    public float damage;
    public float jumpRange;
    public float jumpRate;
    private float timeSinceLastJump;

    // Update is called once per frame
    void Update()
    {
        timeSinceLastJump += Time.deltaTime;

        if (Vector3.Distance(transform.position, playerHealth.transform.position) <= jumpRange && timeSinceLastJump >= jumpRate)
        {
            playerHealth.TakeDamage(damage);
            timeSinceLastJump = 0;
        }
    }
}
