using UnityEngine;

/// <summary>
/// GA manager.
/// </summary>
/// 
public class GAManager {

	/// <summary>
	/// Body is empty, so every logged event is dropped.
	/// </summary>
	public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
	}
}
