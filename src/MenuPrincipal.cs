using UnityEngine;
using System.Collections;

/// <summary>
/// Button that moves the camera back to the main menu position.
/// </summary>
public class MenuPrincipal : MonoBehaviour {

	private GameObject camara; //Camara del juego
	public Vector3 posicionFinal; //Posición a la que se quiere mover la cámara

	void OnMouseDown () {//Ir pantalla principal del juego
		camara = GameObject.Find ("Camara");
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		StartCoroutine (RegresarMenuPrincipal ());
	}

	IEnumerator RegresarMenuPrincipal () {
		//La acción empieza ya que se cumplió la condición
		GetComponent<Animation>().Play("Boton");
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length+.1f); 
		
		camara.transform.position = posicionFinal; //Cambia de posición a la cámara
		// 0.8 is the menu's time scale and overrides whatever speed was set before.
		Time.timeScale = 0.8f; //Resetea la velocidad del tiempo para que los letreros se muevan más rápido.
	}
}
