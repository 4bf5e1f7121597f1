using UnityEngine;

/// <summary>
/// Attached to a title image; it holds no state and does nothing.
/// </summary>
public class ImgTitleDataItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
