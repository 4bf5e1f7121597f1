/*
 * Fills a rules panel and closes it. Start and OnShow_h read four localized rule texts, turn each
 * "{CM}" into a comma and put them into four Text fields. Both close buttons share one handler
 * that plays a close sound and closes the page registered as UIManager.SaKongRules. Listeners are
 * added in OnEnable or OnShow_Horizontal and removed in the hide methods; two adds without a
 * remove in between register the handler twice, so one click runs it twice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGame11Rule : MonoBehaviour
{
    [SerializeField] private Button close;
    [SerializeField] private Button close_v;

    [SerializeField] private GameObject RenRoom;
    [SerializeField] private GameObject Root_h;
    [SerializeField] private GameObject Root_v;

    [SerializeField] private Text title1;
    [SerializeField] private Text title2;
    [SerializeField] private Text title3;
    [SerializeField] private Text title4;


    void OnShow()
    {
        // Same steps as Action_CLOSE: play the close sound, then close the SaKongRules page.
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLOSE));
        UIManager.ClosePage(UIManager.SaKongRules);
    }

    void OnShow_v()
    {

    }

    private void OnEnable()
    {
        // OnEnable has no matching OnDisable in this class, so the listeners added here are
        // removed only in the hide methods.
        close.onClick.AddListener(Action_CLOSE);
        close_v.onClick.AddListener(Action_CLOSE);    
    }

    private void OnHide()
    {

        close.onClick.RemoveListener(Action_CLOSE);
        close_v.onClick.RemoveListener(Action_CLOSE);

    }
    // Start is called before the first frame update
    void Start()
    {
        

        // GameObject.Find matches only active objects by name and returns null when none matches,
        // which replaces any reference set in the Inspector.
        RenRoom = GameObject.Find("ButtonHoom");

        string text1 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE1);  
        string text2 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE2);
        string text3 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE3);
        string text4 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE4);

        // Each "{CM}" becomes a comma, so "A{CM}B" shows as "A,B".
        title1.text = text1.Replace("{CM}", ",");
        title2.text = text2.Replace("{CM}", ",");
        title3.text= text3.Replace("{CM}", ",");
        title4.text = text4.Replace("{CM}", ",");



    }

    void Action_CLOSE()
    {
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLOSE));
        UIManager.ClosePage(UIManager.SaKongRules);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnShow_h()
    {
        // Repeats Start's lookup and text setup, so the texts are read again each time this runs.
        RenRoom = GameObject.Find("ButtonHoom");

        string text1 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE1);
        string text2 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE2);
        string text3 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE3);
        string text4 = LocManager.GetInstance().GetText(LanguageId.Key_GAME11BDSK_RULE_TITLE4);

        title1.text = text1.Replace("{CM}", ",");
        title2.text = text2.Replace("{CM}", ",");
        title3.text = text3.Replace("{CM}", ",");
        title4.text = text4.Replace("{CM}", ",");
    }

    void OnHide_h()
    {
        close.onClick.RemoveListener(Action_CLOSE);
        close_v.onClick.RemoveListener(Action_CLOSE);

    }

    void OnShow_Horizontal()
    {
        close.onClick.AddListener(Action_CLOSE);
        close_v.onClick.AddListener(Action_CLOSE);
    }


    void OnHide_Horizontal()
    {

        close.onClick.RemoveListener(Action_CLOSE);
        close_v.onClick.RemoveListener(Action_CLOSE);

    }
}
