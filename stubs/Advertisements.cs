// Stand-in for Unity's ads API (UnityEngine.Advertisements), with only the members the game calls.
// There is no ad network here: no ad is watched to the end, unless a test's own call sets `test_result`.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Only a test's own call sets this.
		public static ShowResult test_result = ShowResult.Failed;

		public static void Show(string placementId, ShowOptions options)
		{
			System.Console.WriteLine("ad: " + test_result);
			options.resultCallback(test_result);
		}
	}
}
