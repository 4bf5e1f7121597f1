/*
 * Shows a localized five-dragon string on the Text component of the same GameObject. The numeric
 * text ID is kept in locID. OnEnable and each setter call UpdateText. UpdateText looks the ID up
 * through the LocManager singleton, turns <br> markers into line breaks and <cm> into commas, and
 * clears the label when nothing is found.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game17New
{
	public class UGUIGame17NewLocText : MonoBehaviour
	{
		public int locID;

		public FiveDragonTextId locType;

		private void OnEnable()
		{
			this.UpdateText();
		}

		private void Start()
		{
		}

		private void Refresh()
		{
			this.UpdateText();
		}

		public void RefreshText()
		{
			string pMsg = string.Empty;

			if (this.locID > 0)
			{
				if (this.locID > 0)
				{
					pMsg = MonoSingleton<LocManager>.GetInstance().GetGameText<LMDataGameNew5Dragon>(this.locID);
				}
				else
				{
					pMsg = MonoSingleton<LocManager>.GetInstance().GetGameText<LMDataGameNew5Dragon>((int)this.locType);
				}
			}

			if (pMsg != null && pMsg.Length > 0)
			{
				pMsg = pMsg.Replace("<br>", "\n");
				pMsg = pMsg.Replace("<cm>", ",");

				if (GetComponent<Text>() != null)
				{
					GetComponent<Text>().text = pMsg;
				}
				else
				{
					Debug.Log("-------------loc error---------" + gameObject.name);
				}
			}
			else
			{
				this.GetComponent<Text>().text = string.Empty;
			}
		}

		public void UpdateText()
		{
			string message = string.Empty;
			// Lookup happens only for positive IDs; a zero or negative locID leaves the message
			// empty, so the label is cleared below.
			if (this.locID > 0)
			{
				LocManager locManager = MonoSingleton<LocManager>.GetInstance();
				int key = this.locID > 0 ? this.locID : (int)this.locType;
				message = locManager.GetGameText<LMDataGameNew5Dragon>(key);
			}

			Text label = GetComponent<Text>();
			if (string.IsNullOrEmpty(message))
			{
				label.text = string.Empty;
				return;
			}

			// Table text carries markup: "A<br>B<cm>C" ends up as A, a new line, then B,C.
			message = message.Replace("<br>", "\n").Replace("<cm>", ",");
			if (label != null)
			{
				label.text = message;
			}
			else
			{
				Debug.Log("-------------loc error---------" + gameObject.name);
			}
		}

		public void SetLocId(int par)
		{
			this.locID = par;
			this.UpdateText();
		}

		public void ApplyLocId(int id)
		{
			this.locID = id;
			this.UpdateText();
		}

		public void SetLocKey(FiveDragonTextId par1)
		{
			// The enum is stored as its numeric value in locID, so it goes through the same
			// positive-ID check in UpdateText.
			this.locID = (int)par1;
			this.UpdateText();
		}

		public void ApplyLocKey(FiveDragonTextId key)
		{
			this.locID = (int)key;
			this.UpdateText();
		}
	}
}
