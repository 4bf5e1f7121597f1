/*
 * Fills the history page with one row per HistoryData record, adding each row to both a horizontal
 * and a vertical list built from their own prefabs. SetData clears both lists first unless the
 * record is marked isAdd. Each row's button asks UIGame7Root for details, using the period and
 * type shown in the row and the room id stored as the row's object name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7DataHistory : UIGame7DataBase
	{
		[SerializeField]
		private GameObject mContentH;

		[SerializeField]
		private GameObject mContentV;

		[SerializeField]
		private GameObject mItemPrefabH;

		[SerializeField]
		private GameObject mItemPrefabV;

		private readonly string STR_FORMAT_WIN = "{WIN}";

		private readonly string STR_FORMAT_NUM = "{NUM}";

		private void Start() { }

		private void HandleWinLoseClick(GameObject name)
		{
			try
			{
				int periode = 0;
				// If either parse fails, the detail request is skipped without any message.
				if (int.TryParse(name.transform.Find("text_periode").GetComponent<Text>().text, out periode))
				{
					string type = name.transform.Find("text_type").GetComponent<Text>().text;
					int roomId = 0;
					if (int.TryParse(name.transform.name, out roomId))
					{
						UIGame7Root.Instance.SendHistoryDetail(periode, type, roomId);
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError("win lose click error " + e.Message);
			}
		}

		private void WriteData(GameObject content, GameObject itemPrefab, HistoryData h)
		{
			// Records with an empty period produce no row.
			if (!string.IsNullOrEmpty(h.periode))
			{
				try
				{
					GameObject item = Instantiate<GameObject>(itemPrefab, content.transform);
					item.SetActive(true);
					// Texts are read by child order (0 game, 1 period, 2 type, 3 amount, 4
					// balance), so the prefab's Text layout must match this order.
					Text[] texts = item.GetComponentsInChildren<Text>();
					texts[0].text = h.game;
					texts[1].text = h.periode;
					texts[2].text = h.type;
					texts[3].text = MoneyFormat.Format(h.amount);
					texts[4].text = MoneyFormat.Format(h.balance);
					UIGame7Config.AutoFixTextSize(texts[3], 18);
					UIGame7Config.AutoFixTextSize(texts[4], 18);
					// The room id is stored in the object name so that HandleWinLoseClick can
					// parse it back.
					item.name = h.roomId.ToString();
					// Scrolls the ScrollRect, found two levels above the content, back to the top.
					content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
					item.GetComponent<Button>().onClick.AddListener(() => HandleWinLoseClick(item));
					UIGame7Root.Instance.AddXiahuaxian(texts[2]);
				}
				catch (Exception e)
				{
					Debug.LogError("history write data error" + e.Message);
				}
			}
		}

		public void SetData(object data)
		{
			HistoryData history = (HistoryData)data;
			if (!history.isAdd)
			{
				ClearAllChild();
			}
			WriteData(mContentH, mItemPrefabH, history);
			WriteData(mContentV, mItemPrefabV, history);
		}

		public void ClearData()
		{
			ClearAllChild();
		}

		private void ClearAllChild()
		{
			for (int i = 0; i < mContentH.transform.childCount; i++)
			{
				// Destroy takes effect at the end of the frame, so childCount stays the same and
				// the indices stay valid through the loop.
				Destroy(mContentH.transform.GetChild(i).gameObject);
			}
			for (int i = 0; i < mContentV.transform.childCount; i++)
			{
				Destroy(mContentV.transform.GetChild(i).gameObject);
			}
		}

		private void OnEnable()
		{
			// Each time the page is enabled, both lists return to their starting position.
			mContentH.transform.localPosition = Vector2.zero;
			mContentV.transform.localPosition = Vector2.zero;
		}

		private void OnDestroy()
		{
			mContentH = null;
			mContentV = null;
			mItemPrefabH = null;
			mItemPrefabV = null;
		}
	}
}
