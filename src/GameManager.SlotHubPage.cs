// The game whose room page the slot hub opens when it is shown again (empty: none).
public partial class GameManager
{
	private string mCurGameIDPage = string.Empty;

	public string GetCurGameIDPage()
	{
		return this.mCurGameIDPage;
	}

	public void SetCurGameIDPage(string gameId)
	{
		this.mCurGameIDPage = gameId;
	}
}
