using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: merging, game over, the pair's moves and the rewards.
/// </summary>
public class Reglas : Apoyo {

	[Theory]
	// Two equal tiles and a 0-tile do not merge.
	[InlineData (". . . . .", "5 5 . . .", 0, 9, "5 5 0 . .|. . 9 . .", "0")]
	// Three equal tiles merge and a 0-tile rides along: 1 x 5 x 4 tiles.
	[InlineData (". . . . .", "5 5 . . .", 5, 0, "6 . . . .|. . . . .", "20")]
	// Calcium stays calcium.
	[InlineData (". . . . .", "20 20 . . .", 20, 1, "20 . 1 . .|. . . . .", "60")]
	// The second merge of a chain counts double: 1 x 1 x 3 + 2 x 2 x 3.
	[InlineData ("2 2 . . .", "1 1 . . .", 1, 3, "3 . 3 . .|. . . . .", "15")]
	public void ReglasDeUnion(string filaDeArriba, string filaDeAbajo, int ficha1, int ficha2, string filasFinales, string puntaje){
		CargarGuardado (0, new[]{ficha1, ficha2, 1, 1}, filaDeAbajo, filaDeArriba);
		Escena.Mover ('D');
		EngineHost.Run (2);
		Assert.Equal (filasFinales, Filas (2));
		Assert.Equal (puntaje, Texto ("TextoPuntaje"));
	}

	[Fact]
	public void AlPerderLosProtonesNoPasanDeDiezYElMejorPuntajeSoloSube(){
		PlayerPrefs.SetInt ("_ATMI_Puntaje_", 30000);
		CargarGuardado (25000, new[]{4, 5, 1, 1}, Trabajos.Columna);
		int protones = Protones;
		Escena.Mover ('D');
		Assert.True (Escena.FinDelJuego ());
		Assert.Equal (protones + 10, Protones);
		Assert.Equal (30000, PlayerPrefs.GetInt ("_ATMI_Puntaje_"));
	}

	[Fact]
	public void ElParNoSaleDelTableroGiraHaciaDentroYSoloCaeConUnDeslizLargo(){
		Cargar ();
		Arrastrar (-1, -2, -3);
		Assert.Equal (-2, Drag.ficha1.transform.position.x, 3);
		Arrastrar (1, 2, 3, 4, 5);
		Assert.Equal (2, Drag.ficha1.transform.position.x, 3);
		Escena.Mover ('T');
		Cerca (new Vector3 (1, 9, 0), Drag.ficha1.transform.position);
		Cerca (new Vector3 (2, 9, 0), Drag.ficha2.transform.position);
		EngineHost.Press (O ("Drag"), 0, 5);
		EngineHost.Release (0, 4.7f);
		EngineHost.Step (10);
		Assert.False (Drag.ficha1.GetComponent<Rigidbody> ().useGravity);
		Cerca (new Vector3 (1, 10, 0), Drag.ficha1.transform.position);
	}

	/// <summary>One drag on "Drag" through those points, then the release at the last.</summary>
	private static void Arrastrar(params float[] puntos){
		EngineHost.Press (O ("Drag"), 0, 5);
		foreach (float x in puntos) {
			EngineHost.Drag (x, 5);
			EngineHost.Step (6);
		}
		EngineHost.Release (puntos [puntos.Length - 1], 5);
		EngineHost.Step (6);
	}

	[Fact]
	public void MilOchocientosPuntosOMasDanElUltimoLogroDePuntaje(){
		CargarGuardado (1900, new[]{1, 1, 1, 1}, "1 . . . .");
		Assert.Equal (1, PlayerPrefs.GetInt ("_ATMI_Logro8_"));
		// 1 for the first run, 1 for the first tier, 7 for the last one.
		Assert.Equal (9, Protones);
	}

	[Fact]
	public void PasarDelElementoDiezDaCincoProtonesUnaSolaVez(){
		CargarGuardado (0, new[]{3, 4, 1, 1}, "11 . . . .");
		int protones = Protones;
		Escena.Mover ('D');
		Assert.Equal (protones + 5, Protones);
		Assert.Equal (1, PlayerPrefs.GetInt ("_ATMI_Logro29_"));
		Escena.Mover ('D');
		Assert.Equal (protones + 5, Protones);
	}
}
