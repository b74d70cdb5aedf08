using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty engine with the example's scene and prefabs, as the game starts,
/// and ends with no exception thrown by a script.
/// </summary>
public abstract class Apoyo : IDisposable {

	protected Apoyo(){
		EngineHost.Reset ();
		Escena.Registrar ();
	}

	/// <summary>No script threw while the test ran.</summary>
	public void Dispose(){
		Assert.Empty (EngineHost.Errors);
	}

	protected static void Cargar(){
		SceneManager.LoadScene ("Infinite");
		EngineHost.Step ();
	}

	/// <summary>
	/// Starts the scene on a board that an app pause saved (Pausa's format), so DragDown.Start
	/// restores it. Rows go bottom up, "." for empty; fichas are the pair then the next pair.
	/// </summary>
	protected static void CargarGuardado(int puntaje, int[] fichas, params string[] filas){
		string[] celdas = Enumerable.Repeat ("n", 40).ToArray ();
		for (int fila = 0; fila < filas.Length; fila++) {
			string[] valores = filas [fila].Split (' ');
			for (int x = 0; x < 5; x++) {
				celdas [fila * 5 + x] = valores [x] == "." ? "n" : valores [x];
			}
		}
		PlayerPrefs.SetString ("_ATMI_RecorridoPausado_", string.Join (",", celdas) + ",");
		PlayerPrefs.SetString ("_ATMI_RecorridoPausado2_", string.Concat (Enumerable.Repeat ("F,", 40)));
		PlayerPrefs.SetString ("_ATMI_PuntajeTemporal_", puntaje.ToString ());
		PlayerPrefs.SetInt ("_ATMI_Ficha1_", fichas [0]);
		PlayerPrefs.SetInt ("_ATMI_Ficha2_", fichas [1]);
		PlayerPrefs.SetInt ("_ATMI_Ficha1Sig_", fichas [2]);
		PlayerPrefs.SetInt ("_ATMI_Ficha2Sig_", fichas [3]);
		Cargar ();
	}

	/// <summary>The landed tiles of the bottom rows, as CargarGuardado takes them, joined by "|".</summary>
	protected static string Filas(int cuantas){
		return string.Join ("|", Enumerable.Range (0, cuantas).Select (fila =>
			string.Join (" ", Enumerable.Range (-2, 5).Select (x => Escena.Celda (x, fila + 0.5f)))));
	}

	protected static GameObject O(string nombre){
		return GameObject.Find (nombre);
	}

	protected static string Texto(string nombre){
		return O (nombre).GetComponent<TextMesh> ().text;
	}

	protected static string Imagen(string nombre){
		return O (nombre).GetComponent<SpriteRenderer> ().sprite.name;
	}

	protected static DragDown Drag {
		get { return O ("Drag").GetComponent<DragDown> (); }
	}

	protected static int Protones {
		get { return PlayerPrefs.GetInt ("_Protones_ATMI_"); }
	}

	/// <summary>Presses a button and lets its press animation and what follows run.</summary>
	protected static void Pulsar(string nombre, float segundos = 0.5f){
		EngineHost.Click (O (nombre));
		EngineHost.Run (segundos);
	}

	/// <summary>What the action printed.</summary>
	protected static string Salida(Action accion){
		TextWriter original = Console.Out;
		StringWriter salida = new StringWriter ();
		Console.SetOut (salida);
		try {
			accion ();
		} finally {
			Console.SetOut (original);
		}
		return salida.ToString ();
	}

	protected static void Cerca(Vector3 esperado, Vector3 real){
		Assert.True (esperado == real, "expected " + esperado + ", got " + real);
	}
}
