/*
 * Builds the scene "Infinite" and each prefab in code, then drives and reads a game through the
 * engine host. Registrar only registers the builders under scene and prefab paths, so it must run
 * before the scene is loaded or any of those paths is loaded. Infinite creates every object and
 * then links the components to one another through public fields, so several scripts share the
 * same camera, score text, preview objects and "Drag" object. Mover sends presses, drags and
 * releases to the object found by the name "Drag", and steps the engine after each one. Celda and
 * Tablero read the board back through physics overlap tests.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Builds in code what the engine would load from its assets: the game scene "Infinite" and the
/// prefabs under Resources/Prefabs, with just the components and fields the scripts use. It also
/// plays the player's moves on "Drag". The tests build their objects with it too.
/// </summary>
public static class Escena {

	/// <summary>
	/// The camera starts at PosicionMenu, and Pausa and MenuPrincipal send it back there. Jugar
	/// moves it to PosicionJuego, so the menu buttons sit near y 25 and the game sits near y 5.
	/// </summary>
	public static readonly Vector3 PosicionMenu = new Vector3 (0, 25, -10);
	public static readonly Vector3 PosicionJuego = new Vector3 (0, 5, -10);
	/// <summary>
	/// The index k into this array picks a particle's prefab name, its sprite path and its reach
	/// count. MenuComprar expects exactly seven names: 21 frames / 3 frames each = 7.
	/// </summary>
	private static readonly string[] Particulas = {"Electron","Foton","Pion","Gluon","Neutrino","Graviton","Boson"};
	// Cells each particle clears around where it lands: particle k takes the first AlcanceParticula[k].
	private static readonly int[,] Alcance = {{0,-1},{0,-2},{-1,0},{1,0},{-1,-1},{1,-1},{0,-3},{-2,0},{2,0},{-1,-2},{1,-2}};
	/// <summary>
	/// Entries must stay within the 11 rows of Alcance. For example, Pion (k = 2) takes 4 cells:
	/// (0,-1), (0,-2), (-1,0) and (1,0).
	/// </summary>
	private static readonly int[] AlcanceParticula = {1,2,4,6,7,9,11};

	public static void Registrar(){
		EngineHost.RegisterScene ("Infinite", Infinite);
		EngineHost.RegisterPrefab ("Prefabs/Ficha", Ficha);
		for (int i = 0; i < Particulas.Length; i++) {
			// A for loop shares one variable across all iterations. Without this copy, every
			// lambda would read i after the loop ended (7), and Particulas[7] would be out of
			// range.
			int k = i;
			EngineHost.RegisterPrefab ("Prefabs/" + Particulas [k], () => Particula (k));
		}
		EngineHost.RegisterPrefab ("Prefabs/CombChispas", Chispas);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/Puntaje", PantallaPuntaje);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/Reiniciar", PantallaReiniciar);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/MenuComprar", MenuComprar);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/Personajes", PantallaPersonajes);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/TiendaProtones", PantallaTienda);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/Logros", PantallaLogros);
		EngineHost.RegisterPrefab ("Prefabs/Pantallas/Amigos", PantallaAmigos);
	}

	// ---- The scene

	private static void Infinite(){
		// Tagging the camera MainCamera lets Unity's Camera.main return it.
		GameObject camara = Objeto ("Camara", null, 0, 0);
		camara.transform.position = PosicionMenu;
		camara.tag = "MainCamera";
		camara.AddComponent<Camera> ();
		camara.AddComponent<AudioSource> ();
		camara.AddComponent<AudioSource> ();
		camara.AddComponent<Animation> ();
		camara.AddComponent<Tienda> ();
		camara.AddComponent<EncenderAudio> ();

		// The parent sits at (3.5, 8), so the two previews sit at (3.5, 9) and (3.5, 8).
		// GuardarSiguienteJugada, Distribucion and DragDown all get these same two objects.
		GameObject siguientes = Objeto ("Siguientes", null, 3.5f, 8);
		GuardarSiguienteJugada guardar = siguientes.AddComponent<GuardarSiguienteJugada> ();
		guardar.jugadaSiguiente1 = Vista ("Siguiente1", siguientes, 1);
		guardar.jugadaSiguiente2 = Vista ("Siguiente2", siguientes, 0);

		GameObject logro = Imagen ("Logro", null, 0, 4, "Logros/Des/D1");
		logro.AddComponent<Animation> ();
		logro.AddComponent<DesVanecer> ();
		Distribucion distribucion = Objeto ("Distribucion", null, 0, 0).AddComponent<Distribucion> ();
		distribucion.primerPersonaje = guardar.jugadaSiguiente1;
		distribucion.segundoPersonaje = guardar.jugadaSiguiente2;
		// The two symbols sit at x 3.5, at y 5.5 and 4.5, just below the previews.
		distribucion.simbolo = Simbolo ("Simbolo", 5.5f);
		distribucion.simboloAnt = Simbolo ("SimboloAnterior", 4.5f);
		distribucion.logro = logro;

		// The program and Pausa read the score from this text, and Revisar gets it too. The
		// program finds it by the name "TextoPuntaje".
		GameObject puntaje = Texto ("TextoPuntaje", null, 0, 11, "0");
		puntaje.AddComponent<AumentarPuntaje> ();

		Pausa pausa = Boton<Pausa> (Objeto ("Botón Pausa", null, 2.5f, 10.5f));
		// Score carries six sounds and Revisar. Both tiles' Colision report to it, and DragDown
		// gets it as collissionAdviser.
		GameObject score = Objeto ("Score", null, 0, 0);
		for (int i = 0; i < 6; i++) {
			score.AddComponent<AudioSource> ();
		}
		Revisar revisar = score.AddComponent<Revisar> ();

		GameObject piso = Objeto ("Piso", null, 0, -0.5f);
		// The box is centred at y -0.5 and is 5 by 1. Its top is therefore y 0 and it spans x -2.5
		// to 2.5, which matches Tablero's five columns (x -2..2) and its rows from y 0 up.
		piso.AddComponent<BoxCollider> ().size = new Vector3 (5, 1, 1);
		// The first two tiles are built here directly rather than loaded. They stand one above the
		// other at (0, 9) and (0, 10).
		GameObject ficha1 = Ficha (), ficha2 = Ficha ();
		ficha1.transform.position = new Vector3 (0, 9, 0);
		ficha2.transform.position = new Vector3 (0, 10, 0);
		ficha1.GetComponent<Colision> ().colissionAnalyzer = score;
		ficha2.GetComponent<Colision> ().colissionAnalyzer = score;

		GameObject tutorial3 = Imagen ("Tutorial3", null, 0, 6, "Tutoriales/TutorialArriba");
		tutorial3.AddComponent<Tutorial3> ();
		// At zero scale the tutorial image shows nothing, whatever its sprite.
		tutorial3.transform.localScale = new Vector3 (0, 0, 0);
		Texto ("TextoTutorial3", tutorial3, 0, 0, "");

		GameObject tutorialP1 = Objeto ("TutorialP1", null, 0, 0);
		// The parent is at z -1.1, so each tutorial child is drawn nearer the camera (z -10) than
		// the board at z 0.
		tutorialP1.transform.localPosition = new Vector3 (0, 0, -1.1f);
		GameObject letreroT1 = Imagen ("LetreroT1", tutorialP1, 0.1f, 7, "Tutoriales/LetreroT1");
		Texto ("TextoTutorial1", letreroT1, 0, 0, "");
		GameObject tap = Imagen ("Tap", tutorialP1, 0, 5, "Tutoriales/Tap");
		tap.AddComponent<Animation> ();
		GameObject flecha = Imagen ("Flecha", null, 0, 7, "Tutoriales/Flecha");
		flecha.AddComponent<Animation> ();

		// Mover finds this object by the name "Drag" and presses at its position (0, 5). Renaming
		// it or moving it breaks the moves.
		GameObject drag = Objeto ("Drag", null, 0, 5);
		DragDown dragDown = drag.AddComponent<DragDown> ();
		dragDown.ficha1 = ficha1;
		dragDown.ficha2 = ficha2;
		dragDown.distribucion = distribucion.gameObject;
		dragDown.collissionAdviser = score;
		dragDown.puntajeActual = puntaje;
		dragDown.primerPersonaje = guardar.jugadaSiguiente1;
		dragDown.segundoPersonaje = guardar.jugadaSiguiente2;
		dragDown.tutorial3 = tutorial3;
		dragDown.logros = logro;
		Tutorial1 tutorial1 = drag.AddComponent<Tutorial1> ();
		tutorial1.Letrero = letreroT1;
		tutorial1.iconos = new GameObject[] {Imagen ("Arrastrar", tutorialP1, 0, 5, "Tutoriales/Arrastrar"), tap, Imagen ("Swipe", tutorialP1, 0.1f, 9.5f, "Tutoriales/Swipe")};
		tutorial1.listaLetreros = Sprites ("Tutoriales/Letrero", 4);
		tutorial1.Tutorial = tutorialP1;
		drag.AddComponent<DesvanecerFlecha> ().flecha = flecha;
		// The parent is at (0, 0, -1.1), so this button ends up at (2, 7, -1.1) in world space.
		Boton<nextTutorial> (Objeto ("SiguienteTutorial", tutorialP1, 2, 7)).tutorial = drag;

		// These links come after "Drag" is built, because revisar.dragAndDrop needs it.
		pausa.puntajeAhora = puntaje;
		pausa.camara = camara;
		pausa.posicionFinal = PosicionMenu;
		revisar.distribucion = distribucion.gameObject;
		revisar.puntaje = puntaje;
		revisar.camara = camara;
		revisar.dragAndDrop = drag;
		revisar.pausa = pausa.gameObject;

		GameObject padreT2 = Objeto ("Tutorial2", null, 0, 0);
		GameObject letreroT2 = Imagen ("LetreroT2", padreT2, 0, 0, "Tutoriales/LetreroT2");
		// At z -40 the sign lies behind the camera, which sits at z -10 looking towards +z, so it
		// is not in view.
		letreroT2.transform.localPosition = new Vector3 (0, 0, -40);
		Texto ("TextoTutorial2", letreroT2, 0, 0, "");
		Tutorial2 tutorial2 = letreroT2.AddComponent<Tutorial2> ();
		tutorial2.listaLetreros = Sprites ("Tutoriales/LetreroT2_", 3);
		tutorial2.padre = padreT2;

		Boton<Comprar> (Objeto ("Comprar", null, -2.5f, 10.5f));
		Boton<MenuPrincipal> (Objeto ("Menu", null, -1.5f, 10.5f)).posicionFinal = PosicionMenu;

		// The main menu, where the camera starts.
		Jugar jugar = Boton<Jugar> (Objeto ("Jugar", null, 0, 27));
		// The program clicks this object by the name "Jugar", which sends the camera from the menu
		// to the game height.
		jugar.posicionFinal = PosicionJuego;
		jugar.camaraJuego = camara;
		Boton<Salir> (Objeto ("Salir", null, 0, 20));
		IrPantalla personajes = Boton<IrPantalla> (Objeto ("BotonPersonajes", null, -2, 24));
		personajes.nombre = "Personajes";
		personajes.numero = 1;
		// This button and BotonPersonajes both name "Personajes". Only BotonPersonajes sets
		// numero, to 1.
		Boton<IrPantallaCorrer> (Objeto ("BotonElementos", null, -2, 23)).nombre = "Personajes";
		Boton<IrPantalla> (Objeto ("BotonLogros", null, -2, 22)).nombre = "Logros";
		Boton<IrPantalla> (Objeto ("BotonAmigos", null, -2, 21)).nombre = "Amigos";
		GameObject atras = Objeto ("Atras", null, 2, 19);
		Boton<RegresarPausa2> (atras);
		// The same "Atras" object serves as the back button and as the proton store's atras.
		Boton<ComprarProtones> (Objeto ("TiendaProtones", null, 2, 24)).atras = atras;
		CambioIdioma idioma = Boton<CambioIdioma> (Objeto ("Idioma", null, 2, 23));
		idioma.espanol = Sprite ("Menu/Espanol");
		idioma.ingles = Sprite ("Menu/Ingles");
		// Each switch gets its own saved key, and both share the on and off sprites.
		Interruptor ("Musica", null, 2, 22, "_ATMI_Musica_");
		Interruptor ("Efectos", null, 2, 21, "_ATMI_Efectos_");
		Ayuda ayuda = Boton<Ayuda> (Objeto ("Ayuda", null, 2, 20));
		ayuda.tutorialIzquierda = Sprite ("Tutoriales/TutorialIzquierda");
		ayuda.tutorialArriba = Sprite ("Tutoriales/TutorialArriba");
		Boton<LlamarFacebook> (Objeto ("Compartir", null, -1, 20)).funcion = "Share";
		Boton<LlamarFacebook> (Objeto ("PaginaFacebook", null, 1, 20)).funcion = "Pagina";
		GameObject protones = Texto ("Protones", null, 0, 29, "");
		// The text object is handed to its own script as the field to write into.
		protones.AddComponent<CargarProtones> ().protones = protones;
		Texto ("MejorPuntaje", null, 0, 28, "").AddComponent<CargarPuntos> ();
	}

	// ---- Prefabs

	private static GameObject Ficha(){
		// Every tile starts as atomic number 1 with the "H" symbol. Celda reads a tile's
		// Rigidbody, so each tile needs one, and the two tiles in Infinite come from here too.
		GameObject ficha = Objeto ("Ficha", null, 0, 0);
		ficha.tag = "Respawn";
		GameObject personaje = Objeto ("Personaje", ficha, 0, 0);
		personaje.AddComponent<Renderer> ();
		ficha.AddComponent<Colision> ().numeroAtomico = 1;
		ActualizarApariencia apariencia = ficha.AddComponent<ActualizarApariencia> ();
		apariencia.personaje = personaje;
		apariencia.simbolo = Imagen ("Simbolo", ficha, 0, 0, "Símbolos/H");
		ficha.AddComponent<Rigidbody> ();
		ficha.AddComponent<BoxCollider> ();
		ficha.AddComponent<Animation> ();
		return ficha;
	}

	/// <summary>
	/// k runs from 0 to 6. The reach is the first AlcanceParticula[k] rows of Alcance, turned into
	/// vectors with z 0. Electron (k = 0), for example, gets the single offset (0, -1, 0).
	/// </summary>
	private static GameObject Particula(int k){
		GameObject particula = Imagen (Particulas [k], null, 0, 0, "Particulas/" + Particulas [k]);
		Colision colision = particula.AddComponent<Colision> ();
		colision.esParticula = true;
		colision.nombreAnimacion = "Implosion";
		particula.AddComponent<Rigidbody> ();
		particula.AddComponent<BoxCollider> ();
		particula.AddComponent<Animation> ().AddClip ("Implosion", 0.5f, "DestruccionMasiva", "DestruirP");
		Vector3[] alcance = new Vector3[AlcanceParticula [k]];
		for (int i = 0; i < alcance.Length; i++) {
			alcance [i] = new Vector3 (Alcance [i, 0], Alcance [i, 1], 0);
		}
		particula.AddComponent<LlamadoALaDestruccion> ().objetosVisuales = alcance;
		// The particle is its own padre.
		particula.AddComponent<DestruirPadre> ().padre = particula;
		return particula;
	}

	private static GameObject Chispas(){
		GameObject chispas = Imagen ("CombChispas", null, 0, 0, "Efectos/Chispas");
		chispas.AddComponent<MoverChispas> ().objetoAMover = chispas;
		Animation animacion = chispas.AddComponent<Animation> ();
		animacion.AddClip ("Chispas", 0.3f, "correrPosicion");
		// Naming the clip makes "Chispas" the default clip.
		animacion.clip = "Chispas";
		return chispas;
	}

	/// <summary>
	/// The screen is placed at y 5, the height of the game camera.
	/// </summary>
	private static GameObject PantallaPuntaje(){
		GameObject pantalla = Objeto ("Puntaje", null, 0, 5);
		Boton<DesPausar> (Objeto ("Go Back Button", pantalla, -1, -2)).Destruir = pantalla;
		// FinDelJuego looks for an object with exactly this name, but it returns true only if that
		// object carries Repetir.
		Boton<IrPantalla> (Objeto ("Play Again Button", pantalla, 1, -2)).nombre = "Reiniciar";
		Interruptor ("Sonido", pantalla, 0, -3.5f, "_ATMI_Musica_").gameObject.AddComponent<ApagarAudio> ();
		Texto ("PuntajeMaximo", pantalla, 0, 1, "").AddComponent<CargarPuntos> ();
		return pantalla;
	}

	private static GameObject PantallaReiniciar(){
		GameObject pantalla = Objeto ("Reiniciar", null, 0, 5);
		// Only "Si" carries Repetir. "NoReiniciar" destroys this screen.
		Boton<Repetir> (Objeto ("Si", pantalla, -1, 0));
		Boton<RegresarPausa> (Objeto ("NoReiniciar", pantalla, 1, 0)).Destruir = pantalla;
		return pantalla;
	}

	private static GameObject MenuComprar(){
		GameObject menu = Objeto ("MenuComprar", null, 0, 5);
		GameObject particula = Imagen ("Particula", menu, 0, 1, "Particulas/Comprar");
		GameObject anim = Imagen ("Anim", menu, 0, 2, "Particulas/Electron");
		Animar animar = anim.AddComponent<Animar> ();
		animar.catalogoImagenes = new Sprite[21];
		for (int i = 0; i < 21; i++) {
			// Frame i shows particle i / 3, variant i % 3. For example, i = 7 loads
			// "Particulas/Pion1".
			animar.catalogoImagenes [i] = Sprite ("Particulas/" + Particulas [i / 3] + (i % 3));
		}
		animar.particulaComprar = Sprites ("Particulas/Comprar", 7);
		animar.ComprarParticula = particula;
		Boton<MoverParticula> (Objeto ("FlechaIzquierda", menu, -2, 2)).izquierda = true;
		Boton<MoverParticula> (Objeto ("FlechaDerecha", menu, 2, 2));
		// This loop runs after both arrows exist, so each one gets the same preview.
		foreach (MoverParticula flecha in menu.GetComponentsInChildren<MoverParticula> ()) {
			flecha.probar = anim;
		}
		// The message sits behind the buttons until AceptarCompra moves them away.
		GameObject texto = Texto ("TextoComprar", menu, 0, -1, "");
		texto.transform.localPosition = new Vector3 (0, -1, 1);
		// The tag is set here for any code that searches by it.
		texto.tag = "TextoC";
		texto.AddComponent<EventIdioma> ().xmlName = "ComprarParticula2";
		GameObject no = Objeto ("No", menu, 1, -1);
		Boton<Destruir> (no).objeto = menu;
		AceptarCompra aceptar = Boton<AceptarCompra> (Objeto ("Aceptar", menu, -1, -1));
		aceptar.textoComprar = texto;
		aceptar.No = no;
		return menu;
	}

	private static GameObject PantallaPersonajes(){
		GameObject pantalla = Objeto ("Personajes", null, 0, 5);
		GameObject carta = Objeto ("Carta", pantalla, 0, 0);
		carta.AddComponent<Animation> ();
		CargarTarjeta tarjeta = carta.AddComponent<CargarTarjeta> ();
		tarjeta.numeroProtonico = Texto ("NumeroCarta", carta, -1, 2, "");
		tarjeta.nombreElemento = Texto ("NombreCarta", carta, 0, 2, "");
		tarjeta.grupo = Texto ("GrupoCarta", carta, 1, 2, "");
		tarjeta.tipo = Texto ("TipoCarta", carta, 0, 1, "");
		tarjeta.descripcion = Texto ("DescripcionCarta", carta, 0, -2, "");
		tarjeta.personaje = Imagen ("PersonajeCarta", carta, 0, 0, "Personajes/1");
		tarjeta.simbolo = Imagen ("SimboloCarta", carta, 1, 1, "Símbolos/H");
		carta.AddComponent<CargarCarta> ();
		MoverCarta anterior = Boton<MoverCarta> (Objeto ("CartaAnterior", pantalla, -3, 0));
		MoverCarta siguiente = Boton<MoverCarta> (Objeto ("CartaSiguiente", pantalla, 3, 0));
		// Both arrows move the same card. Only the right-hand one sets derecha.
		anterior.Carta = siguiente.Carta = carta;
		siguiente.derecha = true;
		Boton<RegresarPausa> (Objeto ("RegresarPersonajes", pantalla, 0, -4)).Destruir = pantalla;
		return pantalla;
	}

	private static GameObject PantallaTienda(){
		GameObject tienda = Objeto ("TiendaProtones", null, 0, 25);
		for (int i = 0; i < 5; i++) {
			// The packs lie at x -2..2 with indice 0..4.
			Boton<ObtenerProtones> (Objeto ("Paquete" + i, tienda, i - 2, 0)).indice = i;
		}
		Texto ("TextoProtonesTienda", tienda, 0, 2, "");
		return tienda;
	}

	private static GameObject PantallaLogros(){
		GameObject pantalla = Objeto ("Logros", null, 0, 25);
		CargarLogos logos = pantalla.AddComponent<CargarLogos> ();
		logos.unLock = Sprite ("Logros/Desbloqueado");
		logos.Lock = Sprite ("Logros/Bloqueado");
		// Slot i sits where VerLogros reads its number as i + 1: five to a row, 1.5 apart.
		logos.logros = new GameObject[30];
		// For example, i = 7 gives x = -2.5 + 1.5 × 2 = 0.5 and y = 1 - 1.5 × 1 = -0.5. The sixth
		// row sits at y -6.5, above the back button at -8.
		for (int i = 0; i < 30; i++) {
			logos.logros [i] = Imagen ("Insignia" + i, pantalla, -2.5f + 1.5f * (i % 5), 1 - 1.5f * (i / 5), "Logros/Bloqueado");
			// Boton finds the badge's existing SpriteRenderer and adds no second one.
			Boton<VerLogros> (logos.logros [i]);
		}
		Imagen ("LabelLogros", pantalla, 0, 3, "Logros/Blo/B1");
		Boton<RegresarPausa> (Objeto ("RegresarLogros", pantalla, 0, -8)).Destruir = pantalla;
		return pantalla;
	}

	private static GameObject PantallaAmigos(){
		GameObject pantalla = Objeto ("Amigos", null, 0, 25);
		SubmitScore tabla = Boton<SubmitScore> (Objeto ("Conectar", pantalla, 0, -4));
		tabla.nombres = new GameObject[7];
		tabla.puntajes = new GameObject[7];
		// There are seven rows, from y 3.6 down in steps of 0.8, so row 6 sits at y -1.2.
		for (int i = 0; i < 7; i++) {
			tabla.nombres [i] = Texto ("NombreAmigo" + i, pantalla, -1, 3.6f - 0.8f * i, "");
			tabla.puntajes [i] = Texto ("PuntajeAmigo" + i, pantalla, 1, 3.6f - 0.8f * i, "");
		}
		// The bar starts at the first row's height.
		tabla.barra = Objeto ("Barra", pantalla, -0.25f, 3.6f);
		tabla.puntaje = Texto ("PuntajeJugador", pantalla, 0, -3, "");
		tabla.padre = pantalla;
		return pantalla;
	}

	// ---- Pieces

	private static GameObject Objeto(string nombre, GameObject padre, float x, float y){
		// Each object has no parent or the one given. Its z is 0 relative to that parent.
		GameObject objeto = new GameObject (nombre);
		if (padre != null) {
			objeto.transform.parent = padre.transform;
		}
		// The position is set after parenting, so x and y count from the parent. Set before
		// parenting, they would count from the world origin instead.
		objeto.transform.localPosition = new Vector3 (x, y, 0);
		return objeto;
	}

	private static GameObject Texto(string nombre, GameObject padre, float x, float y, string texto){
		GameObject objeto = Objeto (nombre, padre, x, y);
		objeto.AddComponent<TextMesh> ().text = texto;
		return objeto;
	}

	private static GameObject Imagen(string nombre, GameObject padre, float x, float y, string ruta){
		GameObject objeto = Objeto (nombre, padre, x, y);
		objeto.AddComponent<SpriteRenderer> ().sprite = Sprite (ruta);
		return objeto;
	}

	/// <summary>A button: its sound, its "Boton" press animation and its script.</summary>
	private static T Boton<T>(GameObject objeto) where T : MonoBehaviour, new(){
		// Objects built by Imagen already have a SpriteRenderer. This check keeps each object to
		// one renderer.
		if (objeto.GetComponent<SpriteRenderer> () == null) {
			objeto.AddComponent<SpriteRenderer> ();
		}
		objeto.AddComponent<AudioSource> ();
		objeto.AddComponent<Animation> ().AddClip ("Boton", 0.25f);
		// T is added last. Unity runs Awake inside AddComponent, so T's Awake finds the sound and
		// the animation already there.
		return objeto.AddComponent<T> ();
	}

	private static AudioOff Interruptor(string nombre, GameObject padre, float x, float y, string salvado){
		AudioOff interruptor = Boton<AudioOff> (Objeto (nombre, padre, x, y));
		interruptor.salvado = salvado;
		interruptor.encendido = Sprite ("Menu/Encendido");
		interruptor.apagado = Sprite ("Menu/Apagado");
		return interruptor;
	}

	/// <summary>A next-piece preview: the character's picture and its atomic number.</summary>
	private static GameObject Vista(string nombre, GameObject padre, float y){
		GameObject vista = Objeto (nombre, padre, 0, y);
		// A preview has a Renderer and an atomic number, but no collider, so Celda never finds
		// one.
		vista.AddComponent<Renderer> ();
		vista.AddComponent<Colision> ().numeroAtomico = 1;
		return vista;
	}

	private static GameObject Simbolo(string nombre, float y){
		GameObject simbolo = Imagen (nombre, null, 3.5f, y, "Símbolos/H");
		simbolo.AddComponent<Animation> ();
		simbolo.AddComponent<SimboloATarjeta> ().numeroElemento = 1;
		return simbolo;
	}

	private static Sprite Sprite(string ruta){
		// The as cast gives null for any asset that is not a Sprite.
		return Resources.Load (ruta, typeof(Sprite)) as Sprite;
	}

	private static Sprite[] Sprites(string ruta, int cantidad){
		Sprite[] sprites = new Sprite[cantidad];
		// The names are numbered from 0. For example, ("Tutoriales/Letrero", 4) loads Letrero0 to
		// Letrero3.
		for (int i = 0; i < cantidad; i++) {
			sprites [i] = Sprite (ruta + i);
		}
		return sprites;
	}

	// ---- The player

	/// <summary>
	/// One move on "Drag": L / R drag one column left / right, T taps (rotates), D swipes down and
	/// runs the engine until the next pair is ready or the game is over.
	/// </summary>
	public static void Mover(char jugada){
		GameObject drag = GameObject.Find ("Drag");
		// L gives -1, R gives 1, and T or any other letter gives 0. With 0, the press and release
		// below land on the same point, which makes a tap.
		float x = jugada == 'L' ? -1 : jugada == 'R' ? 1 : 0;
		EngineHost.Press (drag, 0, 5);
		if (jugada == 'D') {
			// Releasing one unit below the press point makes the swipe down.
			EngineHost.Release (0, 4);
			// DragDown's ficha1 is non-null again once the next pair is ready. The game-over test
			// ends the wait too, and 60 caps it.
			EngineHost.RunUntil (() => drag.GetComponent<DragDown> ().ficha1 != null || FinDelJuego (), 60);
			// Lets the score finish counting up.
			EngineHost.Step (60);
			return;
		}
		// The drag moves sideways at the press height before the release at the same point.
		EngineHost.Drag (x, 5);
		EngineHost.Step (6);
		EngineHost.Release (x, 5);
		EngineHost.Step (6);
	}

	/// <summary>After a game over, Play Again restarts the scene.</summary>
	public static bool FinDelJuego(){
		GameObject otraVez = GameObject.Find ("Play Again Button");
		// The result is true only when an object of that name exists and has Repetir.
		return otraVez != null && otraVez.GetComponent<Repetir> () != null;
	}

	/// <summary>The landed tile at a cell's centre: its atomic number, "*" for a particle, "." if none.</summary>
	public static string Celda(float x, float y){
		// The sphere's radius of 0.1 covers one cell's centre. Colliders without Colision, such as
		// the floor, are skipped.
		foreach (Collider c in Physics.OverlapSphere (new Vector3 (x, y, 0), 0.1f)) {
			Colision colision = c.GetComponent<Colision> ();
			// Only colliders with Colision get here, and this line reads their Rigidbody without a
			// null check. The first one whose gravity is on decides the cell.
			if (colision != null && c.GetComponent<Rigidbody> ().useGravity) {
				return colision.esParticula ? "*" : colision.numeroAtomico.ToString ();
			}
		}
		return ".";
	}

	/// <summary>The board, 5 columns by 10 rows, top row first.</summary>
	public static string Tablero(){
		StringBuilder tablero = new StringBuilder ();
		// Rows are read at y 9.5 down to 0.5 and columns at x -2..2. Each cell is padded to width
		// 3, so a row reads like "  .  1  *  .  .".
		for (int fila = 9; fila >= 0; fila--) {
			for (int x = -2; x <= 2; x++) {
				tablero.Append (Celda (x, fila + 0.5f).PadLeft (3));
			}
			tablero.AppendLine ();
		}
		return tablero.ToString ();
	}
}
