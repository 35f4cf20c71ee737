// Stand-in for the Firebase Analytics SDK: sends nothing, writes each event as a line.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => System.Console.WriteLine("analytics: " + name);
    }
}
