// A stand-in of the Unity Ads service, not the service: no ad is fetched or shown. An ad "plays" by
// printing its placement, and a rewarded one reports its result (Finished unless a test sets
// another) at the start of the next frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId)
		{
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options = null)
		{
			Console.WriteLine("Ad " + placementId);
			if (options != null)
				Engine.next.Add(() => options.resultCallback(result));
		}
	}
}
