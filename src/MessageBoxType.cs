/// <summary>
/// The button set UIMessageBoxPage.Init shows. The second names of a kind are the ones other
/// callers use for the same kind.
/// </summary>
public enum MessageBoxType
{
	enMessageBoxType_OK = 0,
	enMessageBoxType_OK_CANCEL = 1,
	enMessageBoxType_OK_NO_CLOSE = 2,
	enMessageBoxType_READ_CLOSE = 3,
	OK = enMessageBoxType_OK,
	BOX_OK = enMessageBoxType_OK,
	enMessageBoxType_OK_CACNEL = enMessageBoxType_OK_CANCEL,
}

/// <summary>
/// The button the player pressed in a message box.
/// </summary>
public enum MessageBoxResult
{
	OK = 0,
	CANCEL = 1,
	YES = OK,
	enMessageBoxResult_OK = OK,
	enMessageBoxresult_OK = OK,
	enMessageBoxState_OK = OK,
	enButtonType_OK = OK,
}

public delegate void MessageOnCallBack(MessageBoxResult result);
