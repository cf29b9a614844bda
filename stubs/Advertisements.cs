// Stand-in for Unity's ads service: an ad is ready once Initialize was called; Show logs it and ends
// at once, so isShowing stays false unless the host holds it.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static bool isShowing;
		public static void Initialize(string gameId, bool testMode) => initialized = true;
		public static bool isReady() => initialized;
		public static void Show() => Debug.Log("Advertisement shown");
	}
}
