/*
 * Fetches and shows the current game's history records. Open clears the list and sends a history
 * query with the entered room's game id. The reply arrives as a QUERY_GAMEHISTORY event, which
 * OnHistory writes one record per line. It is heard only between OnEnable and OnDisable.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Bandar tables' history page (a child of each table's view): asks the server for the
/// current game's history (CMD_QUERY_GAMEHISTORY) and lists the records it answers.
/// </summary>
public class UIGame8History : MonoBehaviour
{
	[SerializeField]
	private Text mListText;

	[SerializeField]
	private Button mCloseBtn;

	private void Awake()
	{
		// Hiding the object runs OnDisable, which also stops listening for history replies.
		this.mCloseBtn.onClick.AddListener(() => base.gameObject.SetActive(false));
	}

	private void OnEnable()
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.QUERY_GAMEHISTORY, this.OnHistory);
	}

	private void OnDisable()
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.QUERY_GAMEHISTORY, this.OnHistory);
	}

	public void Open()
	{
		this.mListText.text = string.Empty;
		ClientProto.CS_CMD_QUERY_GAMEHISTORY request = new ClientProto.CS_CMD_QUERY_GAMEHISTORY();
		request.cmd = (int)enMSGID.CMD_QUERY_GAMEHISTORY;
		request.gameid = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().gameid;
		// The page must already be enabled, or the reply passes unheard.
		LMNetManager.SendRequest(JsonUtility.ToJson(request), false);
	}

	private void OnHistory(int id, object data)
	{
		ClientProto.SC_CMD_QUERY_GAMEHISTORY history = data as ClientProto.SC_CMD_QUERY_GAMEHISTORY;
		// A reply of another type, or one without a list, leaves the current text unchanged.
		if (history == null || history.lst == null)
		{
			return;
		}
		StringBuilder lines = new StringBuilder();
		foreach (string record in history.lst)
		{
			lines.AppendLine(record);
		}
		// An empty list gives empty text, and every record, the last included, ends with a
		// newline.
		this.mListText.text = lines.ToString();
	}
}
