using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Reads the player, the friends and the scores from Facebook into GameStateManager; an answer
/// with an error leaves what was read before.
/// </summary>
public static class FBGraph {

	public static void GetPlayerInfo(){
		FB.API ("/me", null, delegate(Dictionary<string, object> resultado) {
			if (!resultado.ContainsKey ("error")) {
				GameStateManager.Username = resultado ["first_name"].ToString ();
			}
		});
	}

	public static void GetFriends(){
		FB.API ("/me/friends", null, delegate(Dictionary<string, object> resultado) {
			ContarAmigos ("Friends", resultado);
		});
	}

	public static void GetInvitableFriends(){
		FB.API ("/me/invitable_friends", null, delegate(Dictionary<string, object> resultado) {
			ContarAmigos ("Invitable friends", resultado);
		});
	}

	/// <summary>
	/// Reads the app's score list and the player's own entry; without one the player's score is 0.
	/// </summary>
	public static void GetScores(){
		FB.API ("/app/scores", null, delegate(Dictionary<string, object> resultado) {
			if (!resultado.ContainsKey ("error")) {
				GameStateManager.Scores = (List<object>)resultado ["data"];
			}
		});
		FB.API ("/me/scores", null, delegate(Dictionary<string, object> resultado) {
			if (!resultado.ContainsKey ("error")) {
				List<object> propio = (List<object>)resultado ["data"];
				GameStateManager.Score = propio.Count > 0 ? Convert.ToInt32 (((Dictionary<string, object>)propio [0]) ["score"]) : 0;
			}
		});
	}

	private static void ContarAmigos(string lista, Dictionary<string, object> resultado){
		if (!resultado.ContainsKey ("error")) {
			Debug.Log (lista + ": " + ((List<object>)resultado ["data"]).Count);
		}
	}
}
