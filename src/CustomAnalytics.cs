using Firebase.Analytics;

/// <summary>
/// Sends the game's analytics events, named like LevelCompleted_7.
/// </summary>
public class CustomAnalytics
{
	public static void logLevelCompleted(string type, string level)
	{
		FirebaseAnalytics.LogEvent(type + "Completed_" + level);
	}

	public static void logLevelFailed(string type, string level)
	{
		FirebaseAnalytics.LogEvent(type + "Failed_" + level);
	}

	public static void logDesignEvent(string name)
	{
		FirebaseAnalytics.LogEvent(name);
	}
}
