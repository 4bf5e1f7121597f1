using UnityEngine;


/// <summary>
/// Holds no logic; the read panel is driven by UIMailPage.
/// </summary>
public class UIMailReadPage : MonoBehaviour {

    // Update is called once per frame
    void Update () {
		
	}

    private void Start()
    {
        
    }
}
