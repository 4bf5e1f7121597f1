using UnityEngine;

/// <summary>
/// LoginManager members that the store page calls and the login reply does not carry.
/// </summary>
public sealed partial class LoginManager
{
    // The product id prefix for renamed store builds; empty keeps the page's own product ids.
    public string item_Prefix = string.Empty;

    public bool isIos()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    // Called with the price of each purchase the server credited.
    public void setSoundText(string price)
    {
        Debug.Log("purchase credited: " + price);
    }
}
