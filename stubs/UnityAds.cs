// Stand-in for the Unity Ads service (UnityEngine.Advertisements): ready once initialized; an ad
// shown is printed.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize (string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady ()
		{
			return initialized;
		}

		public static void Show ()
		{
			Engine.Show ("Unity ad shown");
		}
	}
}
