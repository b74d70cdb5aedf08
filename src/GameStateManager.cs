using System.Collections.Generic;

/// <summary>
/// What the game last read from Facebook: the app's score list, the player's own score and first
/// name.
/// </summary>
public static class GameStateManager {

	/// <summary>Each entry is {"user": {"name": ...}, "score": ...}, highest first.</summary>
	public static List<object> Scores;
	public static int Score;
	public static string Username;
}
