using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Posts the player's score to Facebook and shares a brag with the best score.
/// </summary>
public static class FBShare {

	private const string Enlace = "http://www.facebook.com/100000000000001";

	public static void PostScore(int puntaje, Action alTerminar){
		Dictionary<string, string> datos = new Dictionary<string, string> ();
		datos ["score"] = puntaje.ToString ();
		FB.API ("/me/scores", datos, delegate(Dictionary<string, object> resultado) {
			if (alTerminar != null) {
				alTerminar ();
			}
		});
	}

	public static void ShareBrag(){
		int mejorPuntaje = PlayerPrefs.GetInt ("_ATMI_Puntaje_");
		FB.ShareLink (Enlace, "New best score", "I scored " + mejorPuntaje + " points merging elements!");
	}
}
