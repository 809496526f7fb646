using UnityEngine;
using UnityEngine.UI; // Required for Slider UI element
/// <summary>
/// Loads, clamps and saves mouse sensitivity, and pushes each change to the FPSController.
/// </summary>
public class MouseSensitivityManager : MonoBehaviour
{
    [SerializeField]
    private Slider sensitivitySlider;

    // Key to store sensitivity in PlayerPrefs
    private const string SensitivityPrefKey = "MouseSensitivity";

    private void Start()
    {
        // Load saved sensitivity when game starts
        float savedSensitivity = PlayerPrefs.GetFloat(SensitivityPrefKey, 2f);
        // The maximum is set before the clamp, so a saved value above the slider's default maximum
        // is kept up to 10.
        sensitivitySlider.maxValue = 10f; // Set the maximum value of the slider
        sensitivitySlider.value = Mathf.Clamp(savedSensitivity, sensitivitySlider.minValue, sensitivitySlider.maxValue);

        // Attach the event listener for slider value change
        sensitivitySlider.onValueChanged.AddListener(OnSensitivityChanged);
    }

    // This method is triggered when the slider value changes
    private void OnSensitivityChanged(float newSensitivity)
    {
        // Save the new sensitivity value in PlayerPrefs
        PlayerPrefs.SetFloat(SensitivityPrefKey, newSensitivity);
        // Saves straight away so the setting outlives a crash or forced exit.
        PlayerPrefs.Save();

        // Optionally, apply the sensitivity to the mouse movement script
        FPSController fpsController = FindObjectOfType<FPSController>();
        if (fpsController != null)
        {
            // A scene without an FPSController still saves the value; it is just not applied now.
            fpsController.UpdateMouseSensitivity(newSensitivity);
        }
    }
}
