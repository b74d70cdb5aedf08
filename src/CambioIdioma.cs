using UnityEngine;
using System.Collections;

/// <summary>
/// Language button: 0 is English, 1 is Spanish; it shows the flag for the current language.
/// </summary>
public class CambioIdioma : MonoBehaviour {
	public Sprite espanol;
	public Sprite ingles;
	// Use this for initialization
	void Start () {
		int idioma = PlayerPrefs.GetInt ("_Idioma_ATMI_");
		GetComponent<SpriteRenderer> ().sprite = idioma == 0 ? ingles : espanol;
	}

	void OnMouseDown(){
		//Sonido
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource>().Play();
		}
		StartCoroutine(CambiarIdioma());
	}

	// Rutina para cambiar los idiomas
	IEnumerator CambiarIdioma(){
		//Cambiar el idioma
		int idioma = PlayerPrefs.GetInt ("_Idioma_ATMI_");
		idioma = idioma == 0 ? 1 : 0; // Si el idioma esta en Ingles lo cambia a espanol y viceversa.
		GetComponent<Animation>().Play ("Boton");
		// Waits for the press animation before swapping the sprite and texts.
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length);
		GetComponent<SpriteRenderer>().sprite = idioma == 0 ? ingles : espanol; // Si el idioma esta en Ingles se muestra la bandera de espanol para cambiar y viceversa.
		//Buscar todos los textos
		GameObject[] listaTextos = GameObject.FindGameObjectsWithTag("TextoC");

		//Guardar idioma
		PlayerPrefs.SetInt ("_Idioma_ATMI_", idioma);
		PlayerPrefs.Save ();

		//Decirles que el idioma se cambio
		foreach(GameObject texto in listaTextos){
			// Every object tagged "TextoC" must have an EventIdioma component.
			texto.GetComponent<EventIdioma>().CambioIdioma();
		}

		// Tutorial texts are reloaded only when those objects exist in the scene.
		if(GameObject.Find("Drag") != null){ // Aplica los idiomas para el primer tutorial
			GameObject.Find("Drag").GetComponent<Tutorial1>().cargarTexto();
		}
		if(GameObject.Find("LetreroT2") != null){// Aplica los idiomas para el segundo tutorial
			GameObject.Find("LetreroT2").GetComponent<Tutorial2>().cargarTexto();
		}
	}
}
