/*
 * Spins the attached object around its own Z axis at a fixed 15.5 degrees per second, scaled by
 * frame time so the speed does not depend on frame rate.
 */
using UnityEngine;

public class TurnLightBDQ : MonoBehaviour
{
    float fSpeedBDQ;

    void Update()
    {  
            transform.Rotate(new Vector3(0, 0, 1) * fSpeedBDQ * Time.deltaTime); 
    }

    void Start()
    {
        fSpeedBDQ = 15.5f;
    }
}
