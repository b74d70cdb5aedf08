/*
 * Plays each game job the way a player would and checks what it leaves behind. Every test first
 * loads the scene, either with Cargar or with a saved board through CargarGuardado, both from the
 * Apoyo base. It then acts through taps (Pulsar), drags and releases on the engine host, and
 * swipes through Escena.Mover. Afterwards it reads results back from tile rows, on-screen texts,
 * sprite names, camera positions, Time.timeScale and PlayerPrefs keys. Static fields such as
 * Drag.ficha1, AppStore.answerPaid and the FB test account carry state between calls, so each step
 * must run before the assertions that read it.
 */
using Billing;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test per job of the game, started where the player starts it.
/// </summary>
public class Trabajos : Apoyo {

	/// <summary>A column at x = 0 seven tiles high that never merges.</summary>
	public static readonly string[] Columna = {". . 2 . .", ". . 3 . .", ". . 2 . .", ". . 3 . .", ". . 2 . .", ". . 3 . .", ". . 2 . ."};

	[Fact]
	public void UnParSeArrastraGiraYCaeYElSiguienteSaleDeLasVistas(){
		// The saved queue 1, 2, 6, 7 holds the pair in play and then the pair after it, as the 6
		// and 7 checked at 109 show.
		CargarGuardado (0, new[]{1, 2, 6, 7}, ". . . . .");
		Escena.Mover ('L');
		// One left swipe moves the pair a whole column, from x = 0 to x = -1.
		Assert.Equal (-1, Drag.ficha1.transform.position.x, 3);
		Escena.Mover ('T');
		Cerca (new Vector3 (0, 9, 0), Drag.ficha2.transform.position);
		Escena.Mover ('D');
		// A row string reads columns x = -2 to 2 from left to right, so the 1 landed at x = -1 and
		// the 2 at x = 0.
		Assert.Equal (". 1 2 . .", Filas (1));
		Assert.Equal (new[]{6, 7}, new[]{Drag.ficha1.GetComponent<Colision> ().numeroAtomico, Drag.ficha2.GetComponent<Colision> ().numeroAtomico});
		// The next pair starts with its first tile at (0, 9).
		Cerca (new Vector3 (0, 9, 0), Drag.ficha1.transform.position);
	}

	[Fact]
	public void TresIgualesSeUnenEnElSiguienteElementoQueSeMuestraYDesbloquea(){
		Cargar ();
		Escena.Mover ('D');
		Escena.Mover ('D');
		// Filas lists rows bottom first, joined by "|": the two drops end as a single 2 at x = 0
		// with an empty row above it.
		Assert.Equal (". . 2 . .|. . . . .", Filas (2));
		Assert.Equal ("4", Texto ("TextoPuntaje"));
		// 1 for the first run, 1 for the first score tier, 1 for helium.
		Assert.Equal (3, Protones);
		// One array checks two keys at once: achievement 10 is set, and the count of unlocked
		// elements rises to 2.
		Assert.Equal (new[]{1, 2}, new[]{PlayerPrefs.GetInt ("_ATMI_Logro10_"), PlayerPrefs.GetInt ("_PersonajesDes_ATMI_")});
		// The achievement banner stays visible until it is tapped.
		Assert.False (O ("Logro").GetComponent<DesVanecer> ().Desvanecido);
		Pulsar ("Logro");
		Assert.True (O ("Logro").GetComponent<DesVanecer> ().Desvanecido);
		Pulsar ("Simbolo");
		Assert.Equal ("Helium", Texto ("NombreCarta"));
		EngineHost.Run (2);
		// Cell centres sit at half units, so after two seconds the merge sparks are found in the
		// bottom cell of column 0.
		Cerca (new Vector3 (0, 0.5f, 0), O ("CombChispas(Clone)").transform.position);
	}

	[Fact]
	public void UnaFichaArribaTerminaElJuegoYJugarOtraVezReinicia(){
		// Columna already fills x = 0 seven tiles high, so one drop there ends the game at a score
		// of 2500.
		CargarGuardado (2500, new[]{4, 5, 1, 1}, Columna);
		int protones = Protones;
		Escena.Mover ('D');
		Assert.True (Escena.FinDelJuego ());
		// A score of 2500 is worth two protons, while Reglas shows that 25000 is capped at ten.
		Assert.Equal (protones + 2, Protones);
		Assert.Equal (2500, PlayerPrefs.GetInt ("_ATMI_Puntaje_"));
		Assert.Equal ("2500", Texto ("PuntajeMaximo"));
		// Once the game is over, no tagged tile keeps its Colision component.
		Assert.All (GameObject.FindGameObjectsWithTag ("Respawn"), ficha => Assert.Null (ficha.GetComponent<Colision> ()));
		Assert.Null (O ("Go Back Button"));
		// Play Again removes the score panel, resets the score to 0 and deals a new pair.
		Pulsar ("Play Again Button");
		Assert.Null (O ("Puntaje(Clone)"));
		Assert.Equal ("0", Texto ("TextoPuntaje"));
		Assert.NotNull (Drag.ficha1);
	}

	[Fact]
	public void PausaReanudaYEscapeVuelveAlMenu(){
		Cargar ();
		// Time.timeScale follows the screen: 1 on the pause screen, 2 in play and 0.8 on the menu
		// reached with Escape.
		Pulsar ("Jugar", 1);
		Pulsar ("Botón Pausa", 1);
		Assert.NotNull (O ("Puntaje(Clone)"));
		Assert.Equal (1, Time.timeScale);
		Pulsar ("Go Back Button", 1);
		Assert.Null (O ("Puntaje(Clone)"));
		Assert.Equal (2, Time.timeScale);
		EngineHost.PressEscape ();
		Cerca (Escena.PosicionMenu, O ("Camara").transform.position);
		Assert.Equal (0.8f, Time.timeScale);
	}

	[Fact]
	public void LaPausaDeLaAppGuardaElTableroConSuParticulaYElSiguienteInicioLoRestaura(){
		Cargar ();
		Escena.Mover ('D');
		// Twenty protons are enough for the particle first on offer, which is the Electron seen at
		// 177.
		PlayerPrefs.SetInt ("_Protones_ATMI_", 20);
		Pulsar ("Comprar");
		Pulsar ("Aceptar");
		// The app pause stores the board and the particle pair; reloading the scene at 174
		// restores both.
		EngineHost.Pause ();
		EngineHost.Run (0.5f);
		Assert.NotNull (O ("Puntaje(Clone)"));
		SceneManager.LoadScene ("Infinite");
		EngineHost.Step ();
		Assert.Equal (". . 1 . .|. . 1 . .", Filas (2));
		Assert.Equal ("Electron(Clone)", Drag.ficha1.name);
		// The restored particles report to the board: they clear the tile below and the next pair comes.
		Escena.Mover ('D');
		Assert.Equal (". . 1 . .|. . . . .|. . . . .", Filas (3));
		Assert.Equal ("Ficha(Clone)", Drag.ficha1.name);
	}

	[Fact]
	public void PasadosDoscientosPuntosPuedeSalirUnParDeParticulasQueLimpiaLoCercano(){
		CargarGuardado (300, new[]{4, 5, 1, 1}, ". . 2 . .");
		// A press at y = 5 and a release at y = 4 is a swipe long enough to drop; Reglas shows
		// that 4.7 is too short.
		EngineHost.Press (O ("Drag"), 0, 5);
		EngineHost.Release (0, 4);
		// This finds the smallest seed from 1 upward whose first Random.Range(0, 100) falls below
		// 5, then reseeds with it, so the run resumes from that state.
		int semilla = 0;
		do {
			Random.InitState (++semilla);
		} while (Random.Range (0, 100) >= 5);
		Random.InitState (semilla);
		// Steps the engine until a new pair exists, with 30 as the limit.
		EngineHost.RunUntil (() => Drag.ficha1 != null, 30);
		Assert.True (Drag.ficha1.GetComponent<Colision> ().esParticula);
		Assert.Equal ("A special particle pair! It clears the tiles around where it lands.", Texto ("TextoTutorial3"));
		Pulsar ("Tutorial3");
		Cerca (new Vector3 (0, 0, 0), O ("Tutorial3").transform.localScale);
		Escena.Mover ('D');
		Assert.Equal (". . 2 . .", Filas (1));
		// Celda takes x and a cell centre's y, so 2.5 to 4.5 are the third to fifth cells from the
		// bottom; all are empty, while the 2 in the bottom row stays.
		Assert.Equal (new[]{".", ".", "."}, new[]{Escena.Celda (0, 2.5f), Escena.Celda (0, 3.5f), Escena.Celda (0, 4.5f)});
		Assert.NotNull (Drag.ficha1);
	}

	[Fact]
	public void ComprarUnaParticulaCambiaElParOAvisaPorQueNo(){
		Cargar ();
		int protones = Protones;
		Pulsar ("Comprar");
		Pulsar ("Aceptar");
		Assert.Equal ("You don't have enough protons.", Texto ("TextoComprar"));
		Assert.Equal (protones, Protones);
		PlayerPrefs.SetInt ("_Protones_ATMI_", 30);
		// FlechaDerecha moves to the next particle on offer; it costs 19 and turns both tiles into
		// photons.
		Pulsar ("FlechaDerecha");
		Pulsar ("Aceptar");
		Assert.Equal (30 - 19, Protones);
		Assert.Equal (new[]{"Foton(Clone)", "Foton(Clone)"}, new[]{Drag.ficha1.name, Drag.ficha2.name});
		// The bought pair keeps the spawn column, with its second tile one unit above the spawn
		// row at y = 10.
		Cerca (new Vector3 (0, 10, 0), Drag.ficha2.transform.position);
		Assert.Null (O ("MenuComprar(Clone)"));
		Pulsar ("Comprar");
		Pulsar ("Aceptar");
		// A second purchase is refused while the pair is already a particle, and no protons are
		// taken.
		Assert.Equal ("Your pair is already a particle.", Texto ("TextoComprar"));
		Assert.Equal (30 - 19, Protones);
	}

	[Fact]
	public void LaTiendaSoloSumaProtonesCuandoLaCompraSePaga(){
		Cargar ();
		int protones = Protones;
		Pulsar ("TiendaProtones");
		Pulsar ("Paquete2");
		Assert.Equal (protones, Protones);
		Assert.Equal (protones.ToString (), Texto ("TextoProtonesTienda"));
		// While answerPaid is unset, the purchase adds nothing; once it is set, the same pack adds
		// 100 and the shop label follows.
		AppStore.answerPaid = true;
		Pulsar ("Paquete2");
		Assert.Equal (protones + 100, Protones);
		Assert.Equal ((protones + 100).ToString (), Texto ("TextoProtonesTienda"));
		Pulsar ("Atras");
		Assert.Null (O ("TiendaProtones(Clone)"));
	}

	[Fact]
	public void LaTarjetaMuestraElElementoEnSuIdiomaYDaLaVueltaEnAmbosExtremos(){
		Cargar ();
		// With six elements unlocked, carbon is the last card, so going back from hydrogen wraps
		// to carbon and the swipe at 251 wraps forward to hydrogen.
		PlayerPrefs.SetInt ("_PersonajesDes_ATMI_", 6);
		Pulsar ("BotonPersonajes");
		Assert.Equal ("Hydrogen", Texto ("NombreCarta"));
		Pulsar ("CartaAnterior", 1.5f);
		Assert.Equal (new[]{"6", "Carbon", "Group : 14", "Nonmetal"}, new[]{Texto ("NumeroCarta"), Texto ("NombreCarta"), Texto ("GrupoCarta"), Texto ("TipoCarta")});
		Assert.StartsWith ("It forms both soft graphite", Texto ("DescripcionCarta"));
		EngineHost.Press (O ("Carta"), 0, 0);
		EngineHost.Release (-1, 0);
		EngineHost.Run (1.5f);
		Assert.Equal ("Hydrogen", Texto ("NombreCarta"));
		// Language 1 takes effect on the next card turn without a reload.
		PlayerPrefs.SetInt ("_Idioma_ATMI_", 1);
		Pulsar ("CartaAnterior", 1.5f);
		Assert.Equal (new[]{"Carbono", "Grupo : 14"}, new[]{Texto ("NombreCarta"), Texto ("GrupoCarta")});
	}

	[Fact]
	public void LosLogrosMarcanLosDesbloqueadosYMuestranSuLetrero(){
		Cargar ();
		Pulsar ("BotonLogros");
		// Badge indices run one below their labels: Insignia9 shows D10 and Insignia3 shows B4.
		Assert.Equal (new[]{"Logros/Desbloqueado", "Logros/Bloqueado"}, new[]{Imagen ("Insignia9"), Imagen ("Insignia3")});
		Pulsar ("Insignia9");
		Assert.Equal ("Logros/Des/D10", Imagen ("LabelLogros"));
		Pulsar ("Insignia3");
		Assert.Equal ("Logros/Blo/B4", Imagen ("LabelLogros"));
	}

	[Fact]
	public void ElIdiomaCambiaLosTextosYLosTutoriales(){
		Cargar ();
		Pulsar ("Comprar");
		Pulsar ("Aceptar");
		// One tap switches to language 1 and rewrites the open buy message and both tutorial
		// texts.
		Pulsar ("Idioma");
		Assert.Equal (1, PlayerPrefs.GetInt ("_Idioma_ATMI_"));
		Assert.Equal ("No tienes suficientes protones.", Texto ("TextoComprar"));
		Assert.Equal ("Arrastra hacia un lado para mover el par.", Texto ("TextoTutorial1"));
		Assert.Equal ("Esta es tu pantalla de puntaje.", Texto ("TextoTutorial2"));
	}

	[Fact]
	public void LaMusicaYLosEfectosSeApaganSeEnciendenYSeRecuerdan(){
		Cargar ();
		AudioSource musica = O ("Camara").GetComponent<AudioSource> ();
		Assert.True (musica.isPlaying);
		Pulsar ("Efectos");
		// For effects and music, a stored 1 means off; the image switches to Menu/Apagado.
		Assert.Equal (1, PlayerPrefs.GetInt ("_ATMI_Efectos_"));
		Assert.Equal ("Menu/Apagado", Imagen ("Efectos"));
		Pulsar ("Botón Pausa", 1);
		Pulsar ("Sonido");
		Assert.Equal (1, PlayerPrefs.GetInt ("_ATMI_Musica_"));
		Assert.False (musica.isPlaying);
		Pulsar ("Sonido");
		Assert.True (musica.isPlaying);
		// The third tap turns the music off again, and the reload at 298 shows that this choice is
		// remembered.
		Pulsar ("Sonido");
		Cargar ();
		Assert.False (O ("Camara").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void ElPrimerTutorialAvanzaConCadaGestoConSuBotonYSolo(){
		Cargar ();
		Assert.Equal ("Drag sideways to move the pair.", Texto ("TextoTutorial1"));
		Escena.Mover ('L');
		// The first tutorial counts its steps: 1 after the left move, 2 after the turn, 4 after
		// its button and 5 after fifteen seconds.
		Assert.Equal (1, PlayerPrefs.GetInt ("_Tutorial1_ATMI_"));
		Escena.Mover ('T');
		Assert.Equal (2, PlayerPrefs.GetInt ("_Tutorial1_ATMI_"));
		Escena.Mover ('D');
		Assert.Equal ("Three equal elements that touch make the next element.", Texto ("TextoTutorial1"));
		// The swipe down also fades the arrow, once.
		Assert.Null (O ("Drag").GetComponent<DesvanecerFlecha> ());
		Pulsar ("SiguienteTutorial");
		Assert.Equal (4, PlayerPrefs.GetInt ("_Tutorial1_ATMI_"));
		EngineHost.Run (15);
		Assert.Equal (5, PlayerPrefs.GetInt ("_Tutorial1_ATMI_"));
		// The finished tutorial panel is pushed back to local z = -40.
		Cerca (new Vector3 (0, 0, -40), O ("TutorialP1").transform.localPosition);
	}

	[Fact]
	public void ElSegundoTutorialPasaSusLetrerosYAyudaReiniciaAmbos(){
		Cargar ();
		Pulsar ("Botón Pausa", 1);
		Assert.Equal ("This is your score screen.", Texto ("TextoTutorial2"));
		// The first sign of the second tutorial moves on by itself after three seconds; taps on
		// LetreroT2 advance the rest, ending at step 3.
		EngineHost.Run (3);
		Assert.Equal ("Spend your protons on special particles.", Texto ("TextoTutorial2"));
		Pulsar ("LetreroT2");
		Assert.Equal ("Press play to go back to your game.", Texto ("TextoTutorial2"));
		Pulsar ("LetreroT2");
		Assert.Equal (3, PlayerPrefs.GetInt ("_Tutorial2_ATMI_"));
		Cerca (new Vector3 (0, 0, -40), O ("LetreroT2").transform.localPosition);
		Escena.Mover ('L');
		// Ayuda sets both tutorial counters to 0 and brings back their first texts and positions.
		Pulsar ("Ayuda");
		Assert.Equal (new[]{0, 0}, new[]{PlayerPrefs.GetInt ("_Tutorial1_ATMI_"), PlayerPrefs.GetInt ("_Tutorial2_ATMI_")});
		Assert.Equal (new[]{"Drag sideways to move the pair.", "This is your score screen."}, new[]{Texto ("TextoTutorial1"), Texto ("TextoTutorial2")});
		Cerca (new Vector3 (1.2f, 5.3f, -1), O ("LetreroT2").transform.localPosition);
		Cerca (new Vector3 (0, 0, -1.1f), O ("TutorialP1").transform.localPosition);
	}

	[Fact]
	public void CompartirYAbrirLaPaginaDeFacebook(){
		Cargar ();
		Assert.True (FB.IsInitialized);
		PlayerPrefs.SetInt ("_ATMI_Puntaje_", 1234);
		// Salida returns whatever is printed while the action runs; the share text carries the
		// stored best score of 1234.
		Assert.Contains ("I scored 1234 points", Salida (() => Pulsar ("Compartir")));
		Assert.Equal (1, PlayerPrefs.GetInt ("_ATMI_Logro1_"));
		string salida = Salida (() => Pulsar ("PaginaFacebook", 2));
		// Without a pause within the wait, the app link is tried first and the web page opens
		// after it.
		Assert.Contains ("OpenURL: fb://page/", salida);
		Assert.Contains ("OpenURL: http://www.facebook.com/", salida);
		Assert.Equal (1, PlayerPrefs.GetInt ("_ATMI_Logro0_"));
		// Leaving the app within the second means the app link opened: no web page then.
		salida = Salida (() => {
			Pulsar ("PaginaFacebook");
			EngineHost.Pause ();
			EngineHost.Resume ();
			EngineHost.Run (2);
		});
		Assert.DoesNotContain ("http://", salida);
		// A pause before the tap says nothing of this tap: with no app link the web page opens.
		EngineHost.Pause ();
		EngineHost.Resume ();
		Assert.Contains ("OpenURL: http://", Salida (() => Pulsar ("PaginaFacebook", 2)));
	}

	[Fact]
	public void LaTablaDeAmigosOrdenaResaltaCortaNombresYGuardaElMejorPuntaje(){
		Cargar ();
		FB.SetAccount ("Ana López", "Bartolomeo Rossi", "Carla Paz");
		FB.PostScoreAs ("Bartolomeo Rossi", 900);
		FB.PostScoreAs ("Carla Paz", 300);
		FB.PostScoreAs ("Ana López", 1200);
		PlayerPrefs.SetInt ("_ATMI_Puntaje_", 500);
		Pulsar ("BotonAmigos");
		Pulsar ("Conectar");
		// Names are cut to nine characters: "Bartolomeo Rossi" becomes "Bartolome", while "Ana
		// López" and "Carla Paz" are exactly nine and stay whole.
		Assert.Equal (new[]{"Ana López", "Bartolome", "Carla Paz"}, new[]{Texto ("NombreAmigo0"), Texto ("NombreAmigo1"), Texto ("NombreAmigo2")});
		Assert.Equal (new[]{"1200", "900", "300"}, new[]{Texto ("PuntajeAmigo0"), Texto ("PuntajeAmigo1"), Texto ("PuntajeAmigo2")});
		// The player's row is drawn blue and the other rows white; Barra sits at y = 3.6, level
		// with the top row.
		Assert.Equal (new[]{new Color (0, 0, 1), Color.white}, new[]{O ("NombreAmigo0").GetComponent<TextMesh> ().color, O ("NombreAmigo1").GetComponent<TextMesh> ().color});
		Cerca (new Vector3 (-0.25f, 3.6f, -0.2f), O ("Barra").transform.localPosition);
		// The higher online score of 1200 replaces the local best of 500.
		Assert.Equal (1200, PlayerPrefs.GetInt ("_ATMI_Puntaje_"));
		// More players than rows: the best seven are listed and the player, below them, takes the last row.
		string[] otros = { "Amigo1", "Amigo2", "Amigo3", "Amigo4", "Amigo5", "Amigo6", "Amigo7" };
		foreach (string otro in otros) {
			FB.PostScoreAs (otro, 2000);
		}
		FB.SetAccount ("Ana López", otros);
		Pulsar ("Conectar");
		// Row 5 holds Amigo6, and row 6, the last, shows the player under the first name only with
		// 1200.
		Assert.Equal (new[]{"Amigo6", "Ana", "1200"}, new[]{Texto ("NombreAmigo5"), Texto ("NombreAmigo6"), Texto ("PuntajeAmigo6")});
	}

	[Fact]
	public void ConLaListaVaciaElJugadorQuedaEnLaPrimeraFilaYSuMejorPuntajeSePublica(){
		Cargar ();
		FB.SetAccount ("Ana López");
		PlayerPrefs.SetInt ("_ATMI_Puntaje_", 500);
		Pulsar ("BotonAmigos");
		Pulsar ("Conectar");
		// On the first connect, the player's row shows the first name and the local best of 500;
		// after it, the second connect lists the full name with 500.
		Assert.Equal (new[]{"Ana", "500"}, new[]{Texto ("NombreAmigo0"), Texto ("PuntajeAmigo0")});
		Pulsar ("Conectar");
		Assert.Equal (new[]{"Ana López", "500"}, new[]{Texto ("NombreAmigo0"), Texto ("PuntajeAmigo0")});
	}

	[Fact]
	public void LosBotonesLlevanDeUnaPantallaAOtra(){
		Cargar ();
		Pulsar ("Jugar", 1);
		Cerca (Escena.PosicionJuego, O ("Camara").transform.position);
		Assert.Equal (2, Time.timeScale);
		Pulsar ("Menu", 1);
		Cerca (Escena.PosicionMenu, O ("Camara").transform.position);
		Assert.Equal (0.8f, Time.timeScale);
		Pulsar ("BotonElementos");
		Cerca (new Vector3 (-9.8f, 5, -6), O ("Personajes(Clone)").transform.position);
		Assert.Equal ("Hydrogen", Texto ("NombreCarta"));
		Pulsar ("RegresarPersonajes");
		Assert.Null (O ("Personajes(Clone)"));
		Pulsar ("Comprar");
		Pulsar ("No");
		Assert.Null (O ("MenuComprar(Clone)"));
		// Salir prints "Quit" to the host output.
		Assert.Contains ("Quit", Salida (() => Pulsar ("Salir")));
	}
}
