// Stand-in for Unity Ads (ads service): ready once initialized; Show plays the video, which is always watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool iniciado;

		public static void Initialize(string gameId, bool testMode) => iniciado = true;

		public static bool IsReady() => iniciado;

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Vídeo: " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
