using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part. It loads the scene "Infinite", presses Play, then hands the
/// player's moves to "Drag" (L / R drag a column, T taps to rotate, D drops) and prints the board,
/// the score and the protons after each drop, until the moves run out or the game is over.
/// </summary>
public static class Programa {

	private const string JugadasPorDefecto = "DDLDRDTDLLDRRDTRDLD";

	public static int Main(string[] args){
		string jugadas = args.Length > 0 ? string.Concat (args).ToUpperInvariant () : JugadasPorDefecto;
		Escena.Registrar ();
		SceneManager.LoadScene ("Infinite");
		EngineHost.Step ();
		EngineHost.Click (GameObject.Find ("Jugar"));
		EngineHost.Run (1);
		Console.WriteLine ("Moves: " + jugadas);
		foreach (char jugada in jugadas) {
			if ("LRTD".IndexOf (jugada) < 0) {
				Console.Error.WriteLine ("Unknown move '" + jugada + "': use L, R, T or D.");
				return 2;
			}
			Escena.Mover (jugada);
			if (jugada != 'D') {
				continue;
			}
			Console.WriteLine ();
			// At game over the tiles have faded: the score screen is shown instead of the board.
			bool fin = Escena.FinDelJuego ();
			Console.Write (fin ? "Game over. Best score: " + PlayerPrefs.GetInt ("_ATMI_Puntaje_") + "\n" : Escena.Tablero ());
			Console.WriteLine ("Score: " + GameObject.Find ("TextoPuntaje").GetComponent<TextMesh> ().text
				+ "   Protons: " + PlayerPrefs.GetInt ("_Protones_ATMI_"));
			if (fin) {
				break;
			}
		}
		return EngineHost.Errors.Count == 0 ? 0 : 1;
	}
}
