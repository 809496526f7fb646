using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After the set number of seconds from start, replaces the scene's skybox with skyboxMat once.
/// </summary>
public class SkyboxChange : MonoBehaviour
{
    public Material skyboxMat; 
    public float time; 
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitForSec());

    }

    public IEnumerator WaitForSec()
    {
        yield return new WaitForSeconds(time);
        RenderSettings.skybox = skyboxMat; 
    }
}
