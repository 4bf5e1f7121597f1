using UnityEngine;

/// <summary>
/// Has no behavior; only Unity's empty Start and Update hooks.
/// </summary>
public class UIGame40KeysItem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
