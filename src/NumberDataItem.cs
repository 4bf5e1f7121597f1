using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One category row of a draw (4D/3D/2D, colok, shio ...): the winning number read for that
/// category; shio rows show the animal of the number.
/// </summary>
public class NumberDataItem : MonoBehaviour
{
    [SerializeField]
    private Text txtNumber;
    [SerializeField]
    private Image imgShio;

    public void SetNumbers(string number1, int index, string number2, string number3, int shioType)
    {
        txtNumber.text = string.IsNullOrEmpty(number2) ? number1 : number1 + "/" + number2 + "/" + number3;
        UIGame40Root root = UIGame40Root.GetInstance();
        if (shioType > 0 && root != null && root.shioName != null && shioType <= root.shioName.Length)
        {
            imgShio.sprite = root.shioName[shioType - 1];
        }
    }
}
