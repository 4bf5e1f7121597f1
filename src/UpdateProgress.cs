/// <summary>
/// 一次下载的进度 (0..1)
/// </summary>
public class UpdateProgress
{
	public decimal m_progress;
}
