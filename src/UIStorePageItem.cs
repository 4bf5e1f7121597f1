/*
 * Fills one store row with a display label, the localized price, the currency code and a sprite,
 * and wires its buy button to call back with the product's id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class UIStorePageItem : MonoBehaviour
{
	[SerializeField]
	private Text        m_ChipsValueText;
	[SerializeField]
	private Text        m_ChipsMoneyText;
	[SerializeField]
	private Text        m_CurrencyCodeText;
	[SerializeField]
	private Image       m_ChipsShowImage; 
	[SerializeField]
	private Button      m_BuyButton;

	public void initData(string productName,Product productData, Action<string> delegateBuyItem,Sprite sprite)
	{
		m_ChipsValueText.text = productName;
		m_ChipsMoneyText.text = productData.metadata.localizedPrice.ToString();
		m_CurrencyCodeText.text = productData.metadata.isoCurrencyCode;
		m_ChipsShowImage.sprite = sprite;

		// A click passes the product id, not the label, and does nothing when the callback is null
		// or the id is empty.
		m_BuyButton.onClick.AddListener(() => 
		{
            if (delegateBuyItem != null && !string.IsNullOrEmpty(productData.definition.id))
                delegateBuyItem(productData.definition.id);
		});
	}
}
