/// <summary>
/// The download of a lobby tile's game: every game's resources ship in the package, so a download
/// that is confirmed completes at once.
/// </summary>
internal sealed partial class UIDoItemDownScp
{
	/// <summary>True while this item's download runs.</summary>
	private bool IsDownloadInitiator()
	{
		return _bIsDownloadInitiator;
	}

	/// <summary>The download confirmation: OK runs the download and hands on to the stored callback.</summary>
	private void OnDownloadConfirmed(MessageBoxResult result)
	{
		if (result != MessageBoxResult.OK)
		{
			return;
		}
		_bIsDownloadInitiator = true;
		UpdateProgress(0f);
		if (_tryDownloadCallback != null)
		{
			_tryDownloadCallback();
		}
		UpdateProgress(1f);
		_bIsDownloadInitiator = false;
		OnDownloadComplete();
	}
}
