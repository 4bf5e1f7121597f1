using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to a close mask, a button template and a content parent. Start and Update do
/// nothing.
/// </summary>
public class UIDropDownList : MonoBehaviour
{
    [SerializeField]
    private Button mCloseMask;
    [SerializeField]
    private GameObject mButtonTemplate;
    [SerializeField]
    private Transform mButtonContent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
