/*
 * Runs a five-step tutorial whose progress lives in the PlayerPrefs key _Tutorial1_ATMI_, counting
 * from 0 to 5 when finished. Awake hides the panel if the tutorial is finished and otherwise
 * restarts it at step 0. Steps advance through nextTutorial, which is called by a five-second
 * timer started on click or by other scripts. Gestures also advance it: a horizontal drag moves 0
 * to 1, a tap without a drag moves 1 to 2, and a downward release moves 2 to 3. Each advance
 * reloads the localized text and swaps the icons and the sign sprite.
 */
using UnityEngine;
using System.Collections;
using System.Xml.XPath;


public class Tutorial1 : MonoBehaviour {
	
	/// <summary>
	/// Local position the Tutorial panel is moved to whenever the tutorial ends or was already
	/// completed.
	/// </summary>
	Vector3 posicionAtras = new Vector3(0,0,-40);
	public GameObject Letrero;
	private int idioma;
	public GameObject[] iconos;
	public Sprite[] listaLetreros;
	private bool ActivadorTutorial;
	private bool rutinaActiva;
	private Vector3 curPosition;
	private bool drag;
	public GameObject Tutorial;

	/// <summary>
	/// Picks the Tutorial1 XML entry for the stored step and indexes it by language; at step 5 or
	/// above the text is left as it is.
	/// </summary>
	public void cargarTexto(){
		idioma = PlayerPrefs.GetInt ("_Idioma_ATMI_");
		int numeroTutorial = PlayerPrefs.GetInt ("_Tutorial1_ATMI_");
		if(numeroTutorial < 5){
			Tutorial.GetComponentInChildren<TextMesh>().text = XML_parser.obtenerInformacionNodo (new int[]{numeroTutorial}, "Tutorial1")[idioma];
		}
	}

	//Cargar tutorial 1, para comprobar que no se ha pasado
	void Awake () {
		idioma = PlayerPrefs.GetInt ("_Idioma_ATMI_");
		if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") >= 5) {
			//Si ya estaba cargado, entonces el letrero volverse a su posicion inicial
			Tutorial.transform.localPosition = posicionAtras;
		} else {
			// Unfinished progress is reset here, so an interrupted tutorial starts again from step
			// 0.
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 0);
			cargarTexto();
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// A second click while the loop runs only clears ActivadorTutorial, so the pending five-second
	/// tick skips its advance.
	/// </summary>
	IEnumerator RutinaQuitarTutorial1(){
		if (!rutinaActiva) {
			rutinaActiva = true;
			// Allows at most five timed advances; setting i to 10 ends the loop once nextTutorial
			// reports the end.
			for(int i=0; i<5; i++){
				ActivadorTutorial = true;
				yield return new WaitForSeconds(5);
				if(ActivadorTutorial){
					if(!this.nextTutorial()){
						i = 10;
					}
				}
			}
		} else {
			ActivadorTutorial = false;
		}
	}

	/// <summary>
	/// Advances the stored step by one and updates the display, returning false once step 4
	/// finishes the tutorial or it is already past that. For example, step 2 becomes 3, hides
	/// iconos[2] and returns true.
	/// </summary>
	public bool nextTutorial(){
		if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 0) {
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 1);
			PlayerPrefs.Save();
			cargarTexto();
			iconos[0].transform.localScale = new Vector3(0,0,1);
			iconos[1].transform.localScale = new Vector3(0.4f,0.4f,1);
			iconos[1].GetComponent<Animation>().Play("Tap"); // Reproduce la animación Tap
			Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[0];

		} else if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 1) {
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 2);
			PlayerPrefs.Save();
			cargarTexto();
			iconos[1].transform.localScale = new Vector3(0,0,1);
			iconos[1].GetComponent<Animation>().Stop(); // detiene la animación Tap
			iconos[2].transform.localScale = new Vector3(0.6f,0.5f,1);
			Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[1];
			Letrero.transform.Translate(new Vector3(0,-3,0));
		} else if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 2) {
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 3);
			PlayerPrefs.Save();
			cargarTexto();
			iconos[2].transform.localScale = new Vector3(0,0,1);
			Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[2];
			
		} else if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 3) {
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 4);
			PlayerPrefs.Save();
			cargarTexto();
			Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[3];
			
		}	else if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 4) {
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 5);
			PlayerPrefs.Save();
			Tutorial.transform.localPosition = posicionAtras;
			return false;
		} else {
			Tutorial.transform.localPosition = posicionAtras;
			return false;
		}
		return true;
	}

	void OnMouseDown()
	{	
		// Metodo para actualizar e iniciar la posicion donde se agarro el objeto
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		// Start point that later drag and release distances are measured from.
		curPosition = Camera.main.ScreenToWorldPoint(mousePosition);
		StartCoroutine(RutinaQuitarTutorial1());
	}

	//Cuando arrastra un objeto
	void OnMouseDrag()
	{	
		//Actualiza la posición del mouse o en movil del dedo
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 posicionMundo = Camera.main.ScreenToWorldPoint(mousePosition);
		// Horizontal movement of more than half a unit counts as a drag. For example, a press at x
		// 1.0 and a pointer at 1.7 give resX -0.7. curPosition is then moved, so OnMouseUp
		// measures from the last moved point.
		float resX = curPosition.x - posicionMundo.x;
		
		if(resX > 0.5f || resX < -0.5f){
			drag = true;
			if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 0) {
				PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 1);
				cargarTexto();
				
				iconos[0].transform.localScale = new Vector3(0,0,1);
				iconos[1].transform.localScale = new Vector3(0.4f,0.4f,1);
				iconos[1].GetComponent<Animation>().Play("Tap");
				Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[0];
			}
			curPosition = posicionMundo;
		}
	}

	//Al levantar el mouse se resetea todo
	void OnMouseUp()
	{	
		Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 posicionMundo = Camera.main.ScreenToWorldPoint(mousePosition);
		// A positive resY means the pointer ended lower; for example, going from 2.0 to 1.2 gives
		// 0.8.
		float resY = curPosition.y - posicionMundo.y;

		// A downward move of more than half a unit at release completes step 2.
		if(resY > 0.5f && PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 2){
			PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 3);
			cargarTexto();
			
			iconos[2].transform.localScale = new Vector3(0,0,1);
			Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[2];
		}

		// The step-2 check runs first, so one release cannot advance both 1 to 2 and 2 to 3. After
		// a drag, the flag is only cleared for the next press.
		if(!drag){
			if (PlayerPrefs.GetInt ("_Tutorial1_ATMI_") == 1) {
				PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 2);
				cargarTexto();
				
				iconos[1].GetComponent<Animation>().Stop();
				iconos[1].transform.localScale = new Vector3(0,0,1);
				iconos[2].transform.localScale = new Vector3(0.6f,0.5f,1);
				Letrero.GetComponent<SpriteRenderer>().sprite = listaLetreros[1];
				Letrero.transform.Translate(new Vector3(0,-3,0));
			}
		}else{
			drag = false;
		}
	}
}
