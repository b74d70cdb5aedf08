/*
 * Handles pausing and the end of a game. Tapping this object, an application pause, or a loss
 * calls `JugadorPerdio`, which toggles `pausado` and `timeScale` and shows or clears the score
 * screen. On an application pause it saves the 40-cell board and score to PlayerPrefs for
 * `DragDown.Start`, but only when no save exists yet and the game has not ended. It also
 * initialises the Facebook SDK and, once logged in, requests graph data.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class Pausa : MonoBehaviour {

	public GameObject puntajeAhora;
	bool pausado;
	public GameObject camara;
	public GameObject figuras;
	/// <summary>
	/// Set when the player loses; afterwards `JugadorPerdioCo` and board saving do nothing.
	/// </summary>
	bool flagEnd;

	public bool getPausado(){
		return this.pausado;
	}

	public Vector3 posicionFinal;

	void Awake()
	{
		if (!FB.IsInitialized) {
			FB.Init (this.InitCallback,null,null);
		}
	}

	void OnApplicationPause(bool paused){
		if (!paused) {
			if (FB.IsInitialized) {
				FBAppEvents.LaunchEvent ();
			} else {
				FB.Init (this.InitCallback,null,null);
			}
		}
		// Also pauses on resume when a saved board exists and the game is not already paused.
		if ((paused && !pausado) || (PlayerPrefs.GetString ("_ATMI_RecorridoPausado_") != string.Empty && !pausado)) {
			JugadorPerdio (false, false);
		}
		if (paused && PlayerPrefs.GetString ("_ATMI_RecorridoPausado_") == string.Empty && !flagEnd) {
			Vector3 posicionFicha = new Vector3 (-2f, 0.5f, 0);
			string recorridoPausado = string.Empty;
			string recorridoPausado2 = string.Empty;
			for (int i = 0; i < 40; i++) {
				// Reads the first collider found at each cell centre; an empty cell saves as "n"
				// with "F".
				Collider[] detectado = Physics.OverlapSphere (posicionFicha, 0.1f);
				if (detectado.Length > 0) {
					recorridoPausado = recorridoPausado + detectado [0].GetComponent<Colision> ().numeroAtomico.ToString () + ",";
					recorridoPausado2 = recorridoPausado2 + (detectado [0].GetComponent<Colision> ().esSimbolo ? "T" : "F") + ",";
				} else {
					recorridoPausado = recorridoPausado + "n" + ",";
					recorridoPausado2 = recorridoPausado2 + "F" + ",";
				}
				// Uses the same 5-wide cell walk as `DragDown.Start`, so the string indices line
				// up.
				Vector3 posicionVector = posicionFicha.x == 2 ? new Vector3(-4,1,0) : new Vector3 (1,0,0);
				posicionFicha += posicionVector;
			}
			PlayerPrefs.SetString ("_ATMI_RecorridoPausado_", recorridoPausado);
			PlayerPrefs.SetString ("_ATMI_RecorridoPausado2_", recorridoPausado2);
			PlayerPrefs.SetString ("_ATMI_PuntajeTemporal_", this.puntajeAhora.GetComponent<TextMesh> ().text);
			PlayerPrefs.Save ();
		}
	}

	private void InitCallback()
	{
		FBAppEvents.LaunchEvent ();
		if (FB.IsLoggedIn) {
			OnLoginComplete ();
		}
	}

	private void OnLoginComplete()
	{
		Debug.Log ("OnLoginComplete");
		if (!FB.IsLoggedIn) {
			return;
		}
		FBGraph.GetPlayerInfo ();
		FBGraph.GetFriends ();
		FBGraph.GetInvitableFriends ();
		FBGraph.GetScores ();
	}
		
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("_ATMI_Efectos_") == 0) {
			this.GetComponent<AudioSource> ().Play ();
		}
		this.JugadorPerdio (false, true);
	}

	void Update () {
		// Escape moves the camera to `posicionFinal` and sets `timeScale` to 0.8, but only while
		// not paused.
		if (Input.GetKeyDown (KeyCode.Escape) && !this.pausado) {
			this.camara.transform.position = posicionFinal;
			Time.timeScale = 0.8f;
		} 
	}

	public void JugadorPerdio(bool perdio, bool animar){
		this.StartCoroutine (JugadorPerdioCo (perdio, animar));
	}

	IEnumerator JugadorPerdioCo(bool perdio,bool animar) {
		if (!flagEnd) {
			// On a loss, the save is cleared and the next-character values are reset to 1.
			// Colision is removed from every Respawn-tagged object before the staggered fade so
			// that the pieces stop reacting.
			if (perdio) {
				PlayerPrefs.SetString ("_ATMI_RecorridoPausado_", string.Empty);
				PlayerPrefs.SetString ("_ATMI_RecorridoPausado2_", string.Empty);
				PlayerPrefs.SetString ("_ATMI_PuntajeTemporal_", string.Empty);
				PlayerPrefs.SetInt ("_ATMI_Ficha1Sig_",1);
				PlayerPrefs.SetInt ("_ATMI_Ficha2Sig_",1);
				PlayerPrefs.Save ();
				this.flagEnd = true;
				GameObject [] listaFichas = GameObject.FindGameObjectsWithTag ("Respawn");
				foreach (GameObject ficha in listaFichas) {
					Destroy (ficha.GetComponent<Colision> ());
				}
				foreach (GameObject ficha in listaFichas) {
					ficha.GetComponent<Animation>().Play("Desvanecer");
					yield return new WaitForSeconds (0.01f);
				}

				yield return new WaitForSeconds (1);
			}
			// Pausing sets `timeScale` to 1.0 and resuming sets 2.0; the wait below runs in scaled
			// time.
			Time.timeScale = !this.pausado ? 1.0f : 2.0f;
			this.pausado = !this.pausado;
			if (animar) {
				this.GetComponent<Animation> ().Play ("Boton");
			}
			// Waits the length of the Boton clip even when `animar` is false.
			yield return new WaitForSeconds (this.GetComponent<Animation> () ["Boton"].length); 
			if (!this.pausado) {
				PlayerPrefs.SetString ("_ATMI_RecorridoPausado_", string.Empty);
				PlayerPrefs.SetString ("_ATMI_RecorridoPausado2_", string.Empty);
				PlayerPrefs.SetString ("_ATMI_PuntajeTemporal_", string.Empty);
				PlayerPrefs.SetInt ("_ATMI_Ficha1Sig_",1);
				PlayerPrefs.SetInt ("_ATMI_Ficha2Sig_",1);
				PlayerPrefs.Save ();
			} else {
				// Wires the score screen's `DesPausar` back to this object and its `ApagarAudio`
				// to the camera.
				GameObject pantallaPausa = 
							this.InstancearGameObject("Pantallas/Puntaje");
				if (perdio) {
					GameObject.Find("Tutorial2").GetComponentInChildren<Tutorial2>().enableScript = false;
				}
				GameObject.Find("Tutorial2").GetComponentInChildren<Tutorial2>().InicioArranque();
				pantallaPausa.GetComponentInChildren<DesPausar> ().Pausa = this.gameObject;
				pantallaPausa.GetComponentInChildren<ApagarAudio> ().fuenteDeAudio = this.camara;
			}
			if (perdio) {
				// After a loss the back button is removed, and Play Again gets `Repetir` in place
				// of its `IrPantalla`.
				Destroy (GameObject.Find ("Go Back Button").gameObject);
				GameObject.Find ("Play Again Button").GetComponent<IrPantalla> ().enabled = false;
				GameObject.Find ("Play Again Button").AddComponent<Repetir> ();
			}
		}
	}

	private GameObject InstancearGameObject(string nombre){
		return Instantiate (Resources.Load ("Prefabs/" + nombre, typeof(GameObject))) as GameObject;
	}
}
