// Stand-in for the sign-in platform SDK's service manager (NMGMC2ServiceManager): the stand-in services need no start-up, so it is ready at once.
public class NMGMC2ServiceManager
{
	static NMGMC2ServiceManager s_Instance = new NMGMC2ServiceManager();

	public static NMGMC2ServiceManager Instance
	{
		get { return s_Instance; }
	}

	public bool IsInitialized
	{
		get { return true; }
	}
}
