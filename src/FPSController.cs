using UnityEngine;

/// <summary>
/// Turns the player's camera with the mouse; MouseSensitivityManager sets how fast.
/// </summary>
public class FPSController : MonoBehaviour
{
    public Camera playerCamera;
    public float mouseSensitivity = 2f;
    public float lookXLimit = 80f;
    public float stamina = 100f, maxStamina = 100f;

    float rotationX, rotationY;

    // Start is called before the first frame update
    void Start()
    {
        // Same key and default as MouseSensitivityManager.
        mouseSensitivity = PlayerPrefs.GetFloat("MouseSensitivity", 2f);
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        rotationY += Input.GetAxis("Mouse X") * mouseSensitivity;
        rotationX -= Input.GetAxis("Mouse Y") * mouseSensitivity;
        rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
        playerCamera.transform.rotation = Quaternion.Euler(rotationX, rotationY, 0);
    }

    public void UpdateMouseSensitivity(float newSensitivity)
    {
        mouseSensitivity = newSensitivity;
    }
}
