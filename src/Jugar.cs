/*
 * Acts as a start button. A click plays a sound if effects are on and waits out the Boton
 * animation. It then doubles the time scale and moves the game camera to posicionFinal.
 */
using UnityEngine;
using System.Collections;

public class Jugar : MonoBehaviour {
	
	public Vector3 posicionFinal;
	
	public GameObject camaraJuego;
	
	void Start () {
		Time.timeScale = 1;
	}
	
	void OnMouseDown(){
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource>().Play();
		}
		StartCoroutine(cambiarDeEscena());
	}
	
	IEnumerator cambiarDeEscena(){
		GetComponent<Animation>().Play("Boton");
		//Esperar que se termine la animación
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length + 0.1f);
		// Cargar Juego
		Time.timeScale = 2;
		camaraJuego.transform.position = posicionFinal;
	}
}
