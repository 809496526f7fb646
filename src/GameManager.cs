using UnityEngine;

/// <summary>
/// Records the win; death turns it off and respawn turns it back on.
/// </summary>
public class GameManager : MonoBehaviour
{
    public bool wonGame;
}
