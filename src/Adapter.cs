/*
 * Each frame, rescales this object's x and y by screen height over 700.
 */
using UnityEngine;

public class Adapter : MonoBehaviour {
	
	void Update () {
		UpdateAdapter();
	}
	
	void Start () {
		
	}
	
	void UpdateAdapter()
	{
		float show4KIconSize = Screen.height / 700f;
		gameObject.transform.localScale = new Vector3(show4KIconSize ,show4KIconSize ,1f);
	}
}
