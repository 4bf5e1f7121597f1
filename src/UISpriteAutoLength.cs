using UnityEngine;
using UnityEngine.UI;


public class UISpriteAutoLength : MonoBehaviour
{
    // Use this for initialization

    void Preload()
    {
        
    }

    void Start()
    {
    }


	// Update is called once per frame
	void Update ()
	{
        // Sets y scale to x scale times height/width, so on a 1920×1080 landscape screen y becomes
        // 0.5625 of x. Recomputed every frame, so it follows rotation and resolution changes.
        transform.localScale = new Vector3(transform.localScale.x, (float)Screen.height / Screen.width * transform.localScale.x, transform.localScale.z);
	
	}
}
