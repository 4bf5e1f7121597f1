using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins this object about its local z axis at a fixed rate.
/// </summary>
public class TurnLight : MonoBehaviour {

    private float mAngle;
    // Use this for initialization
    void Start () {
        mAngle = 15.5f;
    }
    // Update is called once per frame
    void Update () {
        // Scaling by deltaTime keeps the speed at 15.5 degrees per second whatever the frame rate.
        transform.Rotate(new Vector3(0, 0, 1) * mAngle * Time.deltaTime);
	}
}
