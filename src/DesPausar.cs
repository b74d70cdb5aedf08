using UnityEngine;
using System.Collections;

/// <summary>
/// Closes the pause screen, either by resuming the game or by only closing a loaded screen on top
/// of it.
/// </summary>
public class DesPausar : MonoBehaviour {

	public GameObject Pausa; //Objeto de la pausa actual
	public GameObject Destruir; //Objeto que se quiere destuir
	public GameObject DestruirCarga; //Objeto de cargar que se quiere destruir

	void OnMouseDown () { //Reanuda el juegi actual.
		RegresarPausaAccion ();
	}
	
	void Update () {
		//Función que ejecuta el "boton atras" (solo funciona en Android)
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			RegresarPausaAccion();
		}
	}

	void RegresarPausaAccion () {
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		StartCoroutine (regresarJuego ());
	}
	
	IEnumerator regresarJuego() {
		//La acción empieza ya que se cumplió la condición
		GetComponent<Animation>().Play("Boton");
		// The extra 0.1 seconds lets the press animation end before the object is destroyed.
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length+.1f); 
		
		// With no loaded screen open, the game resumes and the pause screen is removed; otherwise
		// only the loaded screen goes.
		if(DestruirCarga == null) { //Se verifica si hay un objeto destruir
			Pausa.GetComponent<Pausa>().JugadorPerdio(false, false); 
			Destroy (Destruir); 
		} else {
			Destroy (DestruirCarga); 
		}
	}
}
