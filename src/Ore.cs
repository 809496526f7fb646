using UnityEngine;

/// <summary>
/// One mineable rock; Mine reads its grade and health and toggles its three size models.
/// </summary>
public class Ore : MonoBehaviour
{
    public GameObject smallOre, mediumOre, bigOre;

    public Vector3 orePosition;
    public int maxOreHealth, currentOreHealth;

    public int oreNumber;
    
    // Start is called before the first frame update
    void Start()
    {
        orePosition = transform.position;
        // Health starts at full, so maxOreHealth must be set in the Inspector; at 0 the ore never
        // drops below the big stage.
        currentOreHealth = maxOreHealth;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
