using UnityEngine;

public class UICameraScale : MonoBehaviour
{
    [SerializeField]
    private Camera mCamera;
    private float fW = 16.0f;
    private float fH = 9.0f;

    // Start is called before the first frame update
    void Start()
    {
        if (Screen.width > Screen.height)
        {
            // Widens the field of view for screens wider than 16:9, e.g. 2400x1080 gives
            // 60*0.45/0.5625 = 48.
            var v = 60 * (Screen.height * 1.0f / Screen.width) / (fH / fW);
            mCamera.fieldOfView = (int)v;
        }
    }
}
