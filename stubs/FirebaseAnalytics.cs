// Stand-in for Firebase Analytics: nothing is sent; each event is printed.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		/// <summary>
		/// Only prints; Firebase would log the event.
		/// </summary>
		public static void LogEvent(string name) => System.Console.WriteLine("Firebase event: " + name);
	}
}
