using UnityEngine;
using System.Collections;

public class Salir : MonoBehaviour {

	void OnMouseDown(){
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource>().Play();
		}
		StartCoroutine(cambiarDeEscena());
	}
	
	//Salir del juego
	IEnumerator cambiarDeEscena(){
		GetComponent<Animation>().Play("Boton");
		//Esperar que se termine la animación
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length + 0.1f);
		// Cerrar la aplicación
		Application.Quit();
	}
}
