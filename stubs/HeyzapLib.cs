// Stand-in for the Heyzap social service: prints what it would post or show.
using UnityEngine;

public static class HeyzapLib {
	public static void checkin(string message) { Debug.Log("Heyzap check-in: " + message); }
	public static void showLeaderboards() { Debug.Log("Heyzap leaderboards"); }
}
