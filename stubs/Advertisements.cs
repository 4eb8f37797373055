// Stand-in of the Unity Ads service: no ad service is here, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() { return false; }
		public static void Show() { }
	}
}
