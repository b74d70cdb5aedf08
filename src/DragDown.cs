/*
 * Drives the falling pair of pieces `ficha1` and `ficha2`. A horizontal drag shifts both pieces
 * one column, a tap rotates the pair through offset tables indexed by `direccion`, and a downward
 * swipe turns on gravity and starts `RutinaDeBajada`, which spawns the next pair. `accionando`
 * blocks new input while a coroutine moves the pieces. `moviendo` stops the release that ends a
 * drag from also rotating. `Start` rebuilds a 40-cell board saved in PlayerPrefs, using the same
 * cell walk that `Pausa` uses to save it, and `OnApplicationPause` stores the current pair.
 */
using UnityEngine;
using System.Collections;

public class DragDown : MonoBehaviour {

	public GameObject ficha1;
	public GameObject ficha2;
	public GameObject distribucion;
	public GameObject collissionAdviser;
	public GameObject puntajeActual;
	public GameObject primerPersonaje;
	public GameObject segundoPersonaje;
	public GameObject tutorial3;
	/// <summary>
	/// Selects the row of `movimientosFicha1` and `movimientosFicha2` that the next rotation uses;
	/// `Rotar` advances it 0→1→2→3→0.
	/// </summary>
	private int direccion;
	/// <summary>
	/// Per-step offsets; `Rotar` applies one entry five times, so direction 0 moves `ficha2` by
	/// (1,-1,0) in total and leaves `ficha1` where it is.
	/// </summary>
	private Vector3 [] movimientosFicha1;
	private Vector3 [] movimientosFicha2;
	/// <summary>
	/// Exclusive upper bound for the random index into `particulas`, ranging from 1 to 7.
	/// </summary>
	private int desbloqueado;
	private string [] particulas = {"Electron","Foton","Pion","Gluon","Neutrino","Graviton","Boson"};
	public GameObject logros;
	/*
	 * 0 -> Arriba
	 * 1 -> Derecha
	 * 2 -> Abajo
	 * 3 -> Izquierda
	 */

	Vector3 curPosition;
	/// <summary>
	/// True while a move, rotation or drop runs; all three mouse handlers ignore input while it is
	/// set.
	/// </summary>
	bool accionando;
	/// <summary>
	/// Set by `Desplazar` so that the release ending a drag does not also rotate the pair.
	/// </summary>
	bool moviendo;
	/// <summary>
	/// `RutinaDeBajada` sets this and then polls until it is false again; no shown code clears it.
	/// </summary>
	public bool procesando;

	public void resetDireccion(){
		direccion = 0;
	}

	/// <summary>
	/// Reads `ficha1`, which `RutinaDeBajada` nulls while it waits for the next pair, so nothing is
	/// stored during that wait.
	/// </summary>
	void OnApplicationPause(bool paused){
		if (paused) {
			if (this.ficha1 != null) {
				// A piece's prefab name is kept only when `ficha1` has atomic number 0 and is a
				// particle, so that `Start` can recreate that prefab.
				if (this.ficha1.GetComponent<Colision> ().numeroAtomico == 0 && this.ficha1.GetComponent<Colision> ().esParticula) {
					PlayerPrefs.SetString ("_ATMI_Ficha1Name_", this.ficha1.name );
					PlayerPrefs.SetString ("_ATMI_Ficha2Name_", this.ficha2.name );
				} else {
					// Empty names tell `Start` to keep the scene's pieces and only restore their
					// numbers.
					PlayerPrefs.SetString ("_ATMI_Ficha1Name_", string.Empty);
					PlayerPrefs.SetString ("_ATMI_Ficha2Name_", string.Empty);
				}
				PlayerPrefs.SetInt ("_ATMI_Ficha1_", this.ficha1.GetComponent<Colision> ().numeroAtomico);
				PlayerPrefs.SetInt ("_ATMI_Ficha2_", this.ficha2.GetComponent<Colision> ().numeroAtomico);
			}
		}
	}

	void Start () {
		movimientosFicha1 = new Vector3[4];
		movimientosFicha2 = new Vector3[4];
		movimientosFicha1 [0] = new Vector3(0,0,0);
		movimientosFicha1 [1] = new Vector3(0,0.2f,0);
		movimientosFicha1 [2] = new Vector3(0,-0.2f,0);
		movimientosFicha1 [3] = new Vector3(0,0,0);
		movimientosFicha2 [0] = new Vector3(0.2f,-0.2f,0);
		movimientosFicha2 [1] = new Vector3(-0.2f,0,0);
		movimientosFicha2 [2] = new Vector3(-0.2f,0,0);
		movimientosFicha2 [3] = new Vector3(0.2f,0.2f,0);
		// A missing key reads as 0.
		int puntajeMaximo = PlayerPrefs.GetInt ("_ATMI_Puntaje_");
		// One unlock per 300 points, capped at 6. For example, 750 gives 2, so `desbloqueado` is
		// 3; 1800 or more gives 7, which is the length of `particulas`.
		int adicional = puntajeMaximo >= 1800 ? 6 : puntajeMaximo / 300;
		this.desbloqueado = 1 + adicional;
		if (puntajeMaximo < 1800) {
			if (PlayerPrefs.GetInt ("_ATMI_Logro2_") == 0) {
				PlayerPrefs.SetInt ("_ATMI_Logro2_", 1);
				PlayerPrefs.SetInt ("_Protones_ATMI_", PlayerPrefs.GetInt ("_Protones_ATMI_") + 1);
				PlayerPrefs.Save();
			}
		}

		// A non-empty saved board means the last session was paused mid-game.
		if (PlayerPrefs.GetString ("_ATMI_RecorridoPausado_") != string.Empty) {
			Vector3 posicionFicha = new Vector3 (-2f, 0.5f, 0);
			// `","[0]` is the comma char; the trailing comma in the saved string leaves an extra
			// empty entry, which the loop never reads.
			string[] recorridoPausado = PlayerPrefs.GetString ("_ATMI_RecorridoPausado_").Split (","[0]);
			string[] recorridoPausado2 = PlayerPrefs.GetString ("_ATMI_RecorridoPausado2_").Split (","[0]);
			// Holds the highest restored atomic number, with a minimum of 1, and passes it to
			// `NuevaCombinacion`.
			int mayor = 1;
			// Walks 8 rows of 5 cells. x runs −2,−1,0,1,2, and then at x==2 the step (−4,1,0)
			// wraps to x −2 one unit higher, so cell 5 is (−2,1.5). This order must match the save
			// loop in `Pausa`.
			for (int i = 0; i < 40; i++) {
                Vector3 posicionVector;
                // "n" marks an empty cell; every other entry goes to `int.Parse` and must be an
                // integer.
                if (recorridoPausado [i] != "n") {
					GameObject fichaGuardada = this.InstancearGameObject ("ficha");
					fichaGuardada.GetComponent<Colision> ().colissionAnalyzer = this.collissionAdviser;
					// The second string holds "T" or "F" per cell for `esSimbolo`.
					bool esSimbolo = recorridoPausado2 [i] == "T";
					fichaGuardada.GetComponent<Colision> ().esSimbolo = esSimbolo;
					fichaGuardada.GetComponent<Rigidbody> ().useGravity = true;
					fichaGuardada.GetComponent<Colision> ().numeroAtomico = int.Parse(recorridoPausado [i]);
					fichaGuardada.GetComponent<ActualizarApariencia> ().Actualizar (int.Parse(recorridoPausado [i]),esSimbolo);
					if (int.Parse(recorridoPausado [i]) > mayor) {
						mayor = int.Parse(recorridoPausado [i]);
					}
					fichaGuardada.transform.localPosition = posicionFicha;
				}
				posicionVector = posicionFicha.x == 2 ? new Vector3(-4,1,0) : new Vector3 (1,0,0);
				posicionFicha += posicionVector;
			}
			string puntajeAnterior = PlayerPrefs.GetString ("_ATMI_PuntajeTemporal_");
			this.puntajeActual.GetComponent<TextMesh> ().text = puntajeAnterior;
			this.distribucion.GetComponent<Distribucion> ().NuevaCombinacion (mayor, int.Parse (puntajeAnterior));
			// Restores a saved particle pair. `Split` at "(" strips the "(Clone)" suffix that
			// `Instantiate` adds to names, so "Foton(Clone)" loads "Foton".
			if (PlayerPrefs.GetInt ("_ATMI_Ficha1_") == 0 && PlayerPrefs.GetString ("_ATMI_Ficha1Name_") != string.Empty) {
				Destroy (this.ficha1.gameObject);
				Destroy (this.ficha2.gameObject);
				this.ficha1 = this.InstancearGameObject (PlayerPrefs.GetString ("_ATMI_Ficha1Name_").Split("("[0])[0]);
				this.ficha2 = this.InstancearGameObject (PlayerPrefs.GetString ("_ATMI_Ficha2Name_").Split("("[0])[0]);
				// These are the same spawn heights that `RutinaDeBajada` uses.
				this.ficha1.transform.position = new Vector3 (0, 9, 0);
				this.ficha2.transform.position = new Vector3 (0, 10, 0);
				this.ficha1.GetComponent<Colision> ().colissionAnalyzer = this.collissionAdviser;
				this.ficha2.GetComponent<Colision> ().colissionAnalyzer = this.collissionAdviser;
			} else {
				this.ficha1.GetComponent<Colision> ().numeroAtomico = PlayerPrefs.GetInt ("_ATMI_Ficha1_");
				this.ficha1.GetComponent<ActualizarApariencia> ().Actualizar (PlayerPrefs.GetInt ("_ATMI_Ficha1_"), false);
				this.ficha2.GetComponent<Colision> ().numeroAtomico = PlayerPrefs.GetInt ("_ATMI_Ficha2_");
				this.ficha2.GetComponent<ActualizarApariencia> ().Actualizar (PlayerPrefs.GetInt ("_ATMI_Ficha2_"), false);
			}
			this.direccion = 0;
			this.accionando = false;
			// These numbers name the textures under Resources/Personajes.
			int personaje1 = PlayerPrefs.GetInt ("_ATMI_Ficha1Sig_");
			int personaje2 = PlayerPrefs.GetInt ("_ATMI_Ficha2Sig_");
			Texture nuevoPersonaje = (Texture)Resources.Load ("Personajes/" + personaje1);
			this.primerPersonaje.GetComponent<Renderer> ().material.mainTexture = nuevoPersonaje;
			nuevoPersonaje = (Texture)Resources.Load ("Personajes/" + personaje2);
			this.segundoPersonaje.GetComponent<Renderer> ().material.mainTexture = nuevoPersonaje;
			this.primerPersonaje.GetComponent<Colision> ().numeroAtomico = personaje1;
			this.segundoPersonaje.GetComponent<Colision> ().numeroAtomico = personaje2;
			// Clears the save so that a later launch does not restore the same board again.
			PlayerPrefs.SetString ("_ATMI_RecorridoPausado_", string.Empty);
			PlayerPrefs.SetString ("_ATMI_RecorridoPausado2_", string.Empty);
			PlayerPrefs.SetString ("_ATMI_PuntajeTemporal_", string.Empty);
			PlayerPrefs.Save ();
		}

	}

	/// <summary>
	/// Records the press point in world space; drag and swipe distances are measured from it.
	/// </summary>
	void OnMouseDown()
	{
		if (!accionando) {
			Vector3 mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
			curPosition = Camera.main.ScreenToWorldPoint (mousePos);
		}
	}


	void OnMouseDrag()
	{
		if (!accionando) {
			Vector3 mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
			Vector3 posicionMundo = Camera.main.ScreenToWorldPoint (mousePos);
			// This is positive when the pointer moved left. Each branch needs both pieces within
			// ±1.5 so that the pair stays inside columns −2..2.
			float X = curPosition.x - posicionMundo.x;
			if (X > 0.5f) {
				if (ficha2.transform.position.x >= -1.5 && ficha1.transform.position.x >= -1.5) {
					StartCoroutine (Desplazar (false, posicionMundo));
				}
			} else if (X < -0.5f) {
				if (ficha2.transform.position.x <= 1.5f && ficha1.transform.position.x <= 1.5f) {
					StartCoroutine (Desplazar (true, posicionMundo));
				}
			}
		}
	}

	/// <summary>
	/// `Y` is positive when the release point lies below the press point; more than 0.4 counts as a
	/// drop swipe, and otherwise a release with no drag rotates.
	/// </summary>
	void OnMouseUp()
	{
		if (!accionando) {
			Vector3 mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
			Vector3 posicionMundo = Camera.main.ScreenToWorldPoint (mousePos);
			float Y = curPosition.y - posicionMundo.y;
			if (Y > 0.4f) {
				this.accionando = true;
                this.ficha1.GetComponent<Rigidbody> ().useGravity = true;
                this.ficha2.GetComponent<Rigidbody> ().useGravity = true;
				StartCoroutine (RutinaDeBajada ());
			} else if(!moviendo){
				this.accionando = true;
				StartCoroutine (Rotar());
			}
			this.moviendo = false;
		}
	}

	/// <summary>
	/// Two 0.5 steps, one per frame, move the pair one column. `izq` true translates toward +x.
	/// Resetting `curPosition` lets a continued drag move another column once the pointer travels a
	/// further 0.5.
	/// </summary>
	IEnumerator Desplazar(bool izq, Vector3 posicionActual)
	{
		this.accionando = true;
		this.moviendo = true;
		for (int i = 0; i < 2; i++) {
			this.ficha1.transform.Translate(new Vector3(izq ? 0.5f : -0.5f,0,0));
			this.ficha2.transform.Translate(new Vector3(izq ? 0.5f : -0.5f,0,0));
			yield return new WaitForSeconds(0);
		}
		this.curPosition = posicionActual;
		this.accionando = false;
	}

	IEnumerator Rotar(){
		// If `ficha1` sits near the right edge in direction 0, where `ficha2` would move +1 in x,
		// the pair is pushed 1 left first; direction 2, near the left edge, pushes it 1 right.
		bool limiteSuperior = ficha1.transform.position.x > 1.0f && direccion == 0;
		bool limiteInferior = ficha1.transform.position.x < -1.0f && direccion == 2;
		BoxCollider col1 = this.ficha1.GetComponent<BoxCollider> ();
		BoxCollider col2 = this.ficha2.GetComponent<BoxCollider> ();
		// Colliders are off during the five steps so that the intermediate positions trigger no
		// collisions.
		col1.enabled = false;
		col2.enabled = false;
		for (int i = 0; i < 5; i++) {
			if (limiteSuperior) {
				this.ficha1.transform.Translate (new Vector3 (-0.2f, 0, 0));
				this.ficha2.transform.Translate (new Vector3 (-0.2f, 0, 0));
			}
			if (limiteInferior) {
				this.ficha1.transform.Translate (new Vector3 (0.2f, 0, 0));
				this.ficha2.transform.Translate (new Vector3 (0.2f, 0, 0));
			}
			this.ficha1.transform.Translate (movimientosFicha1 [direccion]);
			this.ficha2.transform.Translate (movimientosFicha2 [direccion]);
			yield return new WaitForSeconds (0.001f);
		}
		col1.enabled = true;
		col2.enabled = true;
		this.direccion = direccion == 3 ? 0 : direccion + 1;
		this.accionando = false;
	}

	/// <summary>
	/// Hides the hint after 5 seconds by scaling it to zero.
	/// </summary>
	IEnumerator RutinaQuitarTutorial3(){
		yield return new WaitForSeconds (5);
		this.tutorial3.transform.localScale = new Vector3 (0f,0f,0f);
	}


	IEnumerator RutinaDeBajada(){
		// The score text must hold an integer.
		int puntaje = int.Parse(puntajeActual.GetComponent<TextMesh>().text);
		if (!this.logros.GetComponent<DesVanecer> ().Desvanecido) {
			this.logros.GetComponent<Animation> ().Play ("DesAparecer");
			this.logros.GetComponent<DesVanecer> ().Desvanecido = true;
		}
		// Unlocks never go down. For example, with a score of 900 and `desbloqueado` 2, the result
		// is max(3,1)=3, so `desbloqueado` becomes 4.
		int adicional = puntaje >= 1800 ? 6 : puntaje/300 > this.desbloqueado - 1 ? puntaje/300 : this.desbloqueado - 1;
		this.desbloqueado = 1 + adicional;
		// With both references null, input and pause saving no longer touch the pieces that were
		// dropped.
		ficha1 = null;
		ficha2 = null;
		procesando = true;
		while (procesando) {
			yield return new WaitForSeconds (0.5f);
		}
		procesando = true;
		string nombreFicha = "Ficha";
		// A particle pair comes with a 5% chance once the score exceeds 200. Its index is the
		// smaller of two uniform draws, which favours early entries; with `desbloqueado` 3, index
		// 0 has probability 5/9.
		int numero = Random.Range(0,100);
		bool activo = puntaje > 200;
		if (numero < 5 && activo) {
			// With `primero` true, only hint 1 or hint 3 can be chosen here, which matters because
			// the pieces are still null at this point.
			QuitarTutorial3 (numero, false, true, false);
			int numeroAleatorio1 = Random.Range (0, this.desbloqueado);
			int numeroAleatorio2 = Random.Range (0, this.desbloqueado);
			numeroAleatorio2 = numeroAleatorio1 < numeroAleatorio2 ? numeroAleatorio1 : numeroAleatorio2;
			nombreFicha = this.particulas [numeroAleatorio2];
		}
		ficha1 = this.InstancearGameObject (nombreFicha);
		ficha2 = this.InstancearGameObject (nombreFicha);
		// Has a one-in-five chance when active, and is passed to `NuevosPersonajes` only for
		// normal pieces.
		bool elementoAFicha = Random.Range(0,5) == 0 && activo;
		if (nombreFicha == "Ficha") {
			this.distribucion.GetComponent<Distribucion> ().NuevosPersonajes (ficha1, ficha2, elementoAFicha);
		}
		ficha1.GetComponent<Colision>().colissionAnalyzer = this.collissionAdviser;
		ficha2.GetComponent<Colision>().colissionAnalyzer = this.collissionAdviser;
		ficha1.transform.position = new Vector3 (0, 9, 0);
		ficha2.transform.position = new Vector3 (0, 10, 0);
		QuitarTutorial3 (numero, elementoAFicha, false, nombreFicha == "Ficha");
		direccion = 0;
		this.accionando = false;
	}

	void QuitarTutorial3(int numero, bool elementoAFicha, bool primero, bool esFicha){
		// With `primero` true, short-circuiting skips `isSuperForce`, so `ficha1` and `ficha2` are
		// not read while they are null.
		bool superFuerza = !primero && (isSuperForce(ficha1) || isSuperForce(ficha2));
		bool esFichaNueva = esFicha && !primero;
		// Hints 1 to 4 are tried in that order, and each one shows at most once, tracked by its
		// own `_Tuto3_` key; 0 means none is shown.
		int idTutorial = (checkSave(1) && primero) ? 1 :
		    checkSave(2) && esFichaNueva && superFuerza ? 2 : 
		    collissionAdviser.GetComponent<Revisar>().losingWarning && checkSave(3) ? 3 :
            (elementoAFicha && checkSave(4) && esFichaNueva && !superFuerza) ? 4 : 0;
        if (idTutorial > 0) {
            // Hint 3 uses the downward sprite and sits at y −6; the other hints sit at y 0.
            tutorial3.GetComponentInChildren<SpriteRenderer>().sprite = InstancearSprite(idTutorial == 3 ? "TutorialAbajo" : "TutorialArriba");
            this.tutorial3.transform.localScale = new Vector3 (1f,1f,1f);
            this.tutorial3.transform.localPosition = new Vector3 (0f,idTutorial == 3 ? -6f : 0f,0f);
            this.StartCoroutine (RutinaQuitarTutorial3 ());
            PlayerPrefs.SetInt ("_Tuto3_" + idTutorial + "_ATMI_", 1);
            PlayerPrefs.Save ();
            int idioma = PlayerPrefs.GetInt ("_Idioma_ATMI_");
            // The node index is `idTutorial` − 1, and the returned array is indexed by the saved
            // language.
            string[] texto = XML_parser.obtenerInformacionNodo(new int[]{idTutorial - 1},"Tutorial3");
            this.tutorial3.GetComponentInChildren<TextMesh> ().text = texto[idioma];
		}
		 
	}


	/// <summary>
	/// True while that hint has not yet been shown, because a missing key reads as 0.
	/// </summary>
	private bool checkSave(int i){
        return PlayerPrefs.GetInt ("_Tuto3_" + i + "_ATMI_") == 0;
	}

    private bool isSuperForce(GameObject fichaG){
        // Atomic number 0 is treated as a super-force piece.
        return fichaG.GetComponent<Colision>().numeroAtomico == 0;
    }

	private GameObject InstancearGameObject(string nombre){
		return Instantiate (Resources.Load ("Prefabs/" + nombre, typeof(GameObject))) as GameObject;
	}

    private Sprite InstancearSprite(string nombre){
        return Instantiate (Resources.Load ("Tutoriales/" + nombre, typeof(Sprite))) as Sprite;
    }
}
