/// <summary>
/// The context a request handler (RequestHandler) serves: its base class and the callback type it
/// registers under a key.
/// </summary>
public class ServiceContext
{
	public class ServiceBase
	{
	}

	public delegate void ServiceCallback();
}
