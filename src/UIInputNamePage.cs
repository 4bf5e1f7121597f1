/*
 * Drives the page where a player picks a display name and a head icon. Start and OnEnable hook the
 * name field and submit button, and an outside caller must call RefreshData to register initRename
 * for global event 3, fill the icon grid and load the current account name. The name is forced to
 * lower case each frame while the field is unfocused and on each edit, with mValueChangeFrameCount
 * stopping the handler from running again on its own assignment. Submitting checks the length and
 * either sends a rename request or shows a tip. A later event 3 with a named account closes the
 * page through Start_EnterGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIInputNamePage : MonoBehaviour
{
    [SerializeField]
    private Button mSubmitButton;

    [SerializeField]
    private Image mHeadImage;

    [SerializeField]
    private GameObject mRootObject;

    [SerializeField]
    private GameObject mHeadItemPrefab;

    [SerializeField]
    private InputField mNameInputField;

    /// <summary>
    /// Frame number of the last assignment this class made to mNameInputField.text. The value -1
    /// never matches a real frame count, so the first edit is always processed.
    /// </summary>
    private int mValueChangeFrameCount = -1;

    /// <summary>
    /// Lower-cases the field only when its text differs from its lower-case form, so "abc" causes
    /// no assignment. "Abc" becomes "abc", and the frame is recorded first so the value-change
    /// callback fired by that assignment is skipped in the same frame.
    /// </summary>
    private void RevesePassWordIgnoreCaps()
    {
        string text = mNameInputField.text;
        if (text.ToLower() != text)
        {
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = text.ToLower();
        }
    }

    /// <summary>
    /// Clears the serialized references and unregisters initRename from event 3, using a new
    /// delegate that equals the one added in RefreshData.
    /// </summary>
    private void OnDestroy()
    {
        mSubmitButton = null;
        mRootObject = null;
        mHeadItemPrefab = null;
        mHeadImage = null;
        mNameInputField = null;

        // 移除监听
        GlobalEventNotify instance = MonoSingleton<GlobalEventNotify>.GetInstance();
        instance.RemoveEventListener(3, new GlobalEventHandler(initRename));
    }

    /// <summary>
    /// Reached from initRename when the account already has a name. It unhooks initRename before
    /// closing the page so later event 3 notifications no longer reach this page.
    /// </summary>
    private void Start_EnterGame()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundID.Valentine_Click);
        // GetInstanceWithoutCreate avoids creating the notifier singleton only to remove a
        // listener from it.
        GlobalEventNotify instanceWithoutCreate = MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate();
        if (instanceWithoutCreate != null)
        {
            instanceWithoutCreate.RemoveEventListener(3, new GlobalEventHandler(initRename));
        }

        // The mail-read query is sent only when LoginManager reports the player is not yet in
        // game. The request object is serialized with JsonUtility and passed to LMNetManager.
        if (!MonoSingleton<LoginManager>.GetInstance().IsInGaming())
        {
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD cS_SUBS_QUERY_MAIL_ISREAD
                                        = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD();
            cS_SUBS_QUERY_MAIL_ISREAD.cmd = 92;
            string netData = JsonUtility.ToJson(cS_SUBS_QUERY_MAIL_ISREAD);
            LMNetManager.SendRequest(netData, false);

        }

        UIManager.ClosePage(UIManager.InputNamePage);

    }

    /// <summary>
    /// Paired with OnEnable, so Click_Commit is attached only while the page is active and is not
    /// added twice across enable cycles.
    /// </summary>
    private void OnDisable()
    {
        mSubmitButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(Click_Commit));
    }

    /// <summary>
    /// Ignores changes raised in the same frame that this class wrote the text, which stops the
    /// lower-casing from calling itself again.
    /// </summary>
    private void OnNameValueChange(string value)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            RevesePassWordIgnoreCaps();
        }
    }

    private void OnEnable()
    {
        mSubmitButton.onClick.AddListener(new UnityEngine.Events.UnityAction(Click_Commit));
    }

    /// <summary>
    /// Reads the account icon as an integer index. Null or empty gives 0, and a non-numeric string
    /// makes int.Parse throw. For example, icon "4" sets the head image to sprite 4 and marks the
    /// fifth created item as selected. Each call instantiates one item per sprite under mRootObject
    /// and does not remove earlier children.
    /// </summary>
    private void InitState()
    {
        int headIconID = 0;
        ClientProto.AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string @string = accountInfo.icon;
            if (@string == null || (@string != null && @string.Length == 0))
            {
                headIconID = 0;
            }
            else
            {
                headIconID = int.Parse(@string);
            }
        }
        Sprite sprite = UIManager.GetHeadSprite(headIconID);
        if (sprite != null)
        {
            mHeadImage.sprite = sprite;
        }
        Sprite[] GameProfileHeadSprites = UIManager.GetAllHeadSprites();
        for (int i = 0; i < GameProfileHeadSprites.Length; i++)
        {
            GameObject gameObject = Instantiate(mHeadItemPrefab);
            if (gameObject != null)
            {
                gameObject.SetActive(true);
                // Setting parent keeps the world transform, so scale and local position are reset
                // afterwards to place the item at the parent's origin at unit scale.
                gameObject.transform.parent = mRootObject.transform;
                gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                gameObject.transform.localPosition = Vector3.zero;
                UIProfilePageItem component = gameObject.GetComponent<UIProfilePageItem>();
                if (component != null)
                {
                    // The index i becomes the item's ID and HeadChange is its click callback, so
                    // the ID sent to the server is the sprite's position in GetAllHeadSprites.
                    component.init(GameProfileHeadSprites[i], i, new UIProfilePageItem.onHeadItemHandler(HeadChange));
                    if (headIconID == i)
                    {
                        component.markIconSelectedState();
                    }
                    else
                    {
                        component.markIconNormalState();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The value-change listener is added once here, not in OnEnable, so it is never removed on
    /// disable.
    /// </summary>
    private void Start()
    {
        mNameInputField.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(OnNameValueChange));
    }

    /// <summary>
    /// Lower-cases before validating so the length check and the request use the final text. The
    /// accepted length is 3 to 12 characters: "ab" shows the minimum-length tip, a 13-character
    /// name shows the maximum-length tip, and an empty field shows the not-empty tip. Only a valid
    /// name returns early; every other path opens the tips page for one second.
    /// </summary>
    private void Click_Commit()
    {
        RevesePassWordIgnoreCaps();
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundID.Start_Game);
        Debug.Log("提交");
        string text = string.Empty;
        if (mNameInputField.text != null && mNameInputField.text.Length > 0)
        {
            if (mNameInputField.text != null && mNameInputField.text.Length < 13 && mNameInputField.text.Length >= 3)
            {
                MonoSingleton<LobbyManager>.GetInstance().RequestRename(mNameInputField.text);
                return;
            }
            else
            {
                if (mNameInputField.text.Length >= 13)
                {
                    text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH);
                }
                else
                {
                    text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN);
                }
            }
        }
        else
        {
            text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_INPUTNAME_CHECK_NAME_NOT_NULL);
        }
        GameObject gameObject = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (gameObject != null)
        {
            UITipsPage component = gameObject.GetComponent<UITipsPage>();
            if (component != null)
            {
                component.OpenTipsPage(text, 1f);
            }
        }
    }

    /// <summary>
    /// Resets every child under mRootObject to normal, then selects the clicked item, so exactly
    /// one item appears selected. Each child must carry UIProfilePageItem or GetComponent returns
    /// null and the call throws. The icon change is requested with the item's ID as a string.
    /// </summary>
    private void HeadChange(UIProfilePageItem item)
    {
        for (int i = 0; i < mRootObject.transform.childCount; i++)
        {
            mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().markIconNormalState();

        }
        item.markIconSelectedState();
        MonoSingleton<LobbyManager>.GetInstance().RequestChangeIcon(item.getItemID().ToString());

    }

    /// <summary>
    /// Runs every frame while the field is not focused, so text set from outside is lower-cased
    /// without waiting for an edit event.
    /// </summary>
    private void Update()
    {
        if (!mNameInputField.isFocused)
        {
            RevesePassWordIgnoreCaps();
        }
    }

    /// <summary>
    /// Registers initRename before building the grid, then loads the account name. The frame is
    /// stamped before the assignment so the resulting onValueChanged call is ignored that frame.
    /// Update still lower-cases the name once the field is unfocused.
    /// </summary>
    public void RefreshData()
    {
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(3, new GlobalEventHandler(initRename));
        InitState();
        ClientProto.AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = accountInfo.name;
        }
    }

    /// <summary>
    /// Parses the icon the same way as InitState. An account with a non-empty name goes straight to
    /// Start_EnterGame and the head image is left unchanged. Otherwise the head image is updated,
    /// skipped when mHeadImage is null as it is after OnDestroy.
    /// </summary>
    private void initRename(int eventType, object param)
    {
        int headIconID = 0;
        ClientProto.AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string @string = accountInfo.icon;
            if (@string == null || (@string != null && @string.Length == 0))
            {
                headIconID = 0;
            }
            else
            {
                headIconID = int.Parse(@string);
            }
            if (accountInfo.name != null && !accountInfo.name.Equals(string.Empty))
            {
                //拥有用户名直接进入游戏
                Start_EnterGame();
                return;
            }

        }
        //修改头部显示
        Sprite sprite = UIManager.GetHeadSprite(headIconID);
        if (sprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = sprite;
        }

    }

    /// <summary>
    /// Adds the same listener that Start adds, so calling both would run OnNameValueChange twice
    /// per change.
    /// </summary>
    private void AddNameValueChangeEventLisner()
    {
        mNameInputField.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(OnNameValueChange));
    }

    /// <summary>
    /// Adds the same listener that OnEnable adds, so calling both would submit twice per click.
    /// </summary>
    private void AddSubmitButtonClickEvent()
    {
        mSubmitButton.onClick.AddListener(new UnityEngine.Events.UnityAction(Click_Commit));
    }

    /// <summary>
    /// Same steps as OnDestroy: it clears the references and removes initRename from event 3.
    /// </summary>
    private void _OnDestroy_hotfix()
    {
        mSubmitButton = null;
        mRootObject = null;
        mHeadItemPrefab = null;
        mHeadImage = null;
        mNameInputField = null;

        // 移除监听
        GlobalEventNotify instance = MonoSingleton<GlobalEventNotify>.GetInstance();
        instance.RemoveEventListener(3, new GlobalEventHandler(initRename));
    }

    /// <summary>
    /// Same logic as HeadChange, including the need for every child to carry UIProfilePageItem.
    /// </summary>
    private void _HeadChange_hotfix(UIProfilePageItem item)
    {
        for (int i = 0; i < mRootObject.transform.childCount; i++)
        {
            mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().markIconNormalState();

        }
        item.markIconSelectedState();
        MonoSingleton<LobbyManager>.GetInstance().RequestChangeIcon(item.getItemID().ToString());

    }

    /// <summary>
    /// Same as OnDisable: it removes Click_Commit from the submit button.
    /// </summary>
    private void _OnDisable_hotfix()
    {
        mSubmitButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(Click_Commit));
    }

    /// <summary>
    /// Same as InitState, and each call likewise appends a full set of items under mRootObject.
    /// </summary>
    private void _InitState_hotfix()
    {
        int headIconID = 0;
        ClientProto.AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string @string = accountInfo.icon;
            if (@string == null || (@string != null && @string.Length == 0))
            {
                headIconID = 0;
            }
            else
            {
                headIconID = int.Parse(@string);
            }
        }
        Sprite sprite = UIManager.GetHeadSprite(headIconID);
        if (sprite != null)
        {
            mHeadImage.sprite = sprite;
        }
        Sprite[] GameProfileHeadSprites = UIManager.GetAllHeadSprites();
        for (int i = 0; i < GameProfileHeadSprites.Length; i++)
        {
            GameObject gameObject = Instantiate(mHeadItemPrefab);
            if (gameObject != null)
            {
                gameObject.SetActive(true);
                gameObject.transform.parent = mRootObject.transform;
                gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                gameObject.transform.localPosition = Vector3.zero;
                UIProfilePageItem component = gameObject.GetComponent<UIProfilePageItem>();
                if (component != null)
                {
                    component.init(GameProfileHeadSprites[i], i, new UIProfilePageItem.onHeadItemHandler(HeadChange));
                    if (headIconID == i)
                    {
                        component.markIconSelectedState();
                    }
                    else
                    {
                        component.markIconNormalState();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same lower-casing as RevesePassWordIgnoreCaps, stamping mValueChangeFrameCount before it
    /// writes the field.
    /// </summary>
    private void _RevesePassWordIgnoreCaps_hotfix()
    {
        string text = mNameInputField.text;
        if (text.ToLower() != text)
        {
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = text.ToLower();
        }
    }

    /// <summary>
    /// Same sequence as Start_EnterGame: sound, listener removal, a conditional mail query, then
    /// closing the page.
    /// </summary>
    private void _Start_Enter_hotfix()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundID.Valentine_Click);
        GlobalEventNotify instanceWithoutCreate = MonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate();
        if (instanceWithoutCreate != null)
        {
            instanceWithoutCreate.RemoveEventListener(3, new GlobalEventHandler(initRename));
        }

        if (!MonoSingleton<LoginManager>.GetInstance().IsInGaming())
        {
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD cS_SUBS_QUERY_MAIL_ISREAD
                                        = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD();
            cS_SUBS_QUERY_MAIL_ISREAD.cmd = 92;
            string netData = JsonUtility.ToJson(cS_SUBS_QUERY_MAIL_ISREAD);
            LMNetManager.SendRequest(netData, false);

        }

        UIManager.ClosePage(UIManager.InputNamePage);

    }

    /// <summary>
    /// Same validation as Click_Commit, accepting 3 to 12 characters. It calls the non-hotfix
    /// RevesePassWordIgnoreCaps.
    /// </summary>
    private void _Click_Commit_hotfix()
    {
        RevesePassWordIgnoreCaps();
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundID.Start_Game);
        Debug.Log("提交");
        string text = string.Empty;
        if (mNameInputField.text != null && mNameInputField.text.Length > 0)
        {
            if (mNameInputField.text != null && mNameInputField.text.Length < 13 && mNameInputField.text.Length >= 3)
            {
                MonoSingleton<LobbyManager>.GetInstance().RequestRename(mNameInputField.text);
                return;
            }
            else
            {
                if (mNameInputField.text.Length >= 13)
                {
                    text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH);
                }
                else
                {
                    text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN);
                }
            }
        }
        else
        {
            text = MonoSingleton<LocManager>.GetInstance().GetText(LocalizationKey.KEY_GAME4_INPUTNAME_CHECK_NAME_NOT_NULL);
        }
        GameObject gameObject = UIManager.OpenPage(UIManager.GetTipsPagePath(), false);
        if (gameObject != null)
        {
            UITipsPage component = gameObject.GetComponent<UITipsPage>();
            if (component != null)
            {
                component.OpenTipsPage(text, 1f);
            }
        }
    }

    /// <summary>
    /// Same as Update, calling the non-hotfix lower-casing method.
    /// </summary>
    private void _Update_hotfix()
    {
        if (!mNameInputField.isFocused)
        {
            RevesePassWordIgnoreCaps();
        }
    }

    /// <summary>
    /// Same as RefreshData. It calls the non-hotfix InitState and registers the non-hotfix
    /// initRename for event 3.
    /// </summary>
    public void _RefreshData_hotfix()
    {
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(3, new GlobalEventHandler(initRename));
        InitState();
        ClientProto.AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = accountInfo.name;
        }
    }

    /// <summary>
    /// Same as initRename: a named account calls the non-hotfix Start_EnterGame, and an unnamed one
    /// only updates the head image.
    /// </summary>
    private void _initRename_hotfix(int eventType, object param)
    {
        int headIconID = 0;
        ClientProto.AccountBaseInfo accountInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string @string = accountInfo.icon;
            if (@string == null || (@string != null && @string.Length == 0))
            {
                headIconID = 0;
            }
            else
            {
                headIconID = int.Parse(@string);
            }
            if (accountInfo.name != null && !accountInfo.name.Equals(string.Empty))
            {
                //拥有用户名直接进入游戏
                Start_EnterGame();
                return;
            }

        }
        //修改头部显示
        Sprite sprite = UIManager.GetHeadSprite(headIconID);
        if (sprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = sprite;
        }

    }

    /// <summary>
    /// Same frame-stamp check as OnNameValueChange before lower-casing.
    /// </summary>
    private void OnNameValueChange_hotfix(string value)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            RevesePassWordIgnoreCaps();
        }
    }
}
