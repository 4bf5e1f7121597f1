/*
 * Fills three title labels from localized text when the component starts, and routes both close
 * buttons, subscribed only while enabled, to one handler that plays a close sound and closes the
 * rules page through UIManager.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame10Rule : MonoBehaviour {
	[SerializeField]
	private Button close;

	[SerializeField]
	private Button close_v;

	private GameObject RenRoom;

	[SerializeField]
	private GameObject Root_h;

	[SerializeField]
	private GameObject Root_v;

	[SerializeField]
	private Text title1;

	[SerializeField]
	private Text title2;

	[SerializeField]
	private Text title3;

	private void OnEnable()
	{
		this.close.onClick.AddListener(new UnityAction(this.OnCloseClicked));
		this.close_v.onClick.AddListener(new UnityAction(this.OnCloseClicked));
	}

	private void OnDisable()
	{
		// A fresh UnityAction for the same instance method compares equal to the one added in
		// OnEnable, so this removes that listener; pairing the two keeps repeated enables from
		// stacking duplicate handlers.
		this.close.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
		this.close_v.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
	}

	private void Update()
	{
	}

	private void Start()
	{
		this.RenRoom = GameObject.Find("ButtonHoom");
		string text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME10BDADuQ_TITLE1);
		string text2 = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME10BDADuQ_TITLE2);
		string text3 = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME10BDADuQ_TITLE3);
		// Every "{CM}" token in the localized string is swapped for a literal comma before
		// display.
		this.title1.text = text.Replace("{CM}", ",");
		this.title2.text = text2.Replace("{CM}", ",");
		this.title3.text = text3.Replace("{CM}", ",");
	}

	private void OnCloseClicked()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLOSE));
		UIManager.ClosePage(UIManager.BandarADuQRules);
	}
}
