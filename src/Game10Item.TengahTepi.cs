/// <summary>
/// What the TENGAH TEPI page (Game10ColokTengaHtepi) asks of its rows beyond the row's own calls.
/// </summary>
public partial class Game10Item
{
	/// <summary>
	/// A row with no bet type yet: every type toggle can be chosen.
	/// </summary>
	public void setTogglesOpenAll()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].gameObject.SetActive(true);
			toogleType[i].enabled = true;
		}
	}

	/// <summary>
	/// The row's bet type has odds in the room: its summary (discount, subtotal, odds) is shown.
	/// </summary>
	public void setIsDetailsMode()
	{
		TopSwitch(true, discN);
	}
}
