using UnityEngine;

/// <summary>
/// No behaviour of its own; Mine finds rovers by the "Rover" tag.
/// </summary>
public class Rover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
