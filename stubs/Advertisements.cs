// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), an ad service that is not
// rebuilt: every placement is ready, a shown ad prints a line and finishes.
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
		public static void Show()
		{
			Console.WriteLine("Ads: interstitial shown");
		}

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("Ads: " + placementId + " shown");
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
