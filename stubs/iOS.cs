// Stand-in for the store review prompt (UnityEngine.iOS.Device): it only says that the prompt was asked for.
namespace UnityEngine.iOS
{
	public static class Device
	{
		public static bool RequestStoreReview()
		{
			System.Console.WriteLine("store review prompt requested");
			return true;
		}
	}
}
