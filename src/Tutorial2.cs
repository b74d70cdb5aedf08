using UnityEngine;
using System.Collections;

/// <summary>
/// Second tutorial: three signs shown one after another, tracked by the "_Tutorial2_ATMI_" counter
/// from 0 to 3.
/// </summary>
public class Tutorial2 : MonoBehaviour {

	private Vector3 posicionAtras = new Vector3(0f,0f,-40f); //Posición atrás del tutorial
	public Sprite[] listaLetreros; //Lista de letreros para cargar entre el arranque.
	public GameObject padre; //El padre (Quien se destruye)
	private bool ActivadorTutorial; //Activa o desactiva la corrutina
	private int idioma; //Idioma elegido por el usuario
	public bool enableScript = true; //Activa o desactiva el script (por default lo activa)

	void OnMouseDown () {//Destruye el tutorial
		QuitarTutorial2();
	}

	public void cargarTexto() { //Cambiar el texto del Tutorial2 al actual de PlayerPrefs
		idioma = PlayerPrefs.GetInt("_Idioma_ATMI_");
		int numeroTutorial = PlayerPrefs.GetInt("_Tutorial2_ATMI_");
		// Step 3 means the tutorial is finished and has no text, so the index would run past the
		// text nodes.
		if(numeroTutorial < 3) {
			this.GetComponentInChildren<TextMesh>().text = XML_parser.obtenerInformacionNodo(
				new int[] {numeroTutorial}, "Tutorial2")[idioma];
		}
	}

	void Start() {
		idioma = PlayerPrefs.GetInt("_Idioma_ATMI_");
		cargarTexto ();
	}

	/// <summary>
	/// Moves to the next sign every 3 seconds, at most 5 times; a tap in the meantime makes the
	/// tick skip its step.
	/// </summary>
	IEnumerator RutinaQuitarTutorial2() {
		int cantidadRutina = 0;
		while(cantidadRutina < 5) {
			ActivadorTutorial = true;
			yield return new WaitForSeconds(3f);

			if(ActivadorTutorial) {
				if(!QuitarTutorial2()) {
					// Setting the counter to 10 ends the loop once the tutorial is done.
					cantidadRutina = 10;
				}
			}
			cantidadRutina++;
		}
	}

	private bool QuitarTutorial2() { //Cambia el tutorial o desactiva (retorna falso)
		// Clearing the flag keeps the pending tick from advancing a second time after a tap.
		ActivadorTutorial = false;
		int valorIncremento = PlayerPrefs.GetInt("_Tutorial2_ATMI_")+1;
		// From step 2 onward the tutorial is hidden and stored as finished (3).
		if (valorIncremento >= 3) {
			this.transform.localPosition = posicionAtras;
			PlayerPrefs.SetInt("_Tutorial2_ATMI_", 3);
			PlayerPrefs.Save ();
			return false;
		}

		PlayerPrefs.SetInt("_Tutorial2_ATMI_",PlayerPrefs.GetInt("_Tutorial2_ATMI_")+1);
		PlayerPrefs.Save ();
		cargarTexto ();
		// valorIncremento is 1 or 2 here, so listaLetreros needs at least 3 entries.
		this.GetComponent<SpriteRenderer>().sprite = listaLetreros [valorIncremento];
		if (valorIncremento == 1) {
			this.transform.localPosition = new Vector3(-1f,5.3f,-1f);
		} else {
			this.transform.localPosition = new Vector3(-1f,11.5f,-1f);
		}
		return true;
	}

	public void InicioArranque() {
		// A finished or disabled tutorial stays hidden; otherwise it starts again from step 0.
		if(PlayerPrefs.GetInt("_Tutorial2_ATMI_")>=3 || !enableScript) {
			this.transform.localPosition = posicionAtras;
		} else {
			PlayerPrefs.SetInt("_Tutorial2_ATMI_",0);
			PlayerPrefs.Save();
			cargarTexto ();
			StartCoroutine (RutinaQuitarTutorial2 ());
		}
	}

}
