/// <summary>
/// 一个游戏资源下载的进度 (0..1)
/// </summary>
public class DownloadProgress
{
	public decimal m_progress;
}
