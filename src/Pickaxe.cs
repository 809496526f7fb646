using UnityEngine;

/// <summary>
/// Holds upgrade data; Mine compares level against ore grade to decide what can be mined.
/// </summary>
public class Pickaxe : MonoBehaviour
{
    public float fireRate;
    public int level;
    public int cost;

    public Material[] glow;
    public Renderer materialRenderer; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
