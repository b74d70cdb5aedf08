using UnityEngine;
using System.Collections;

/// <summary>
/// Closes a loaded screen when one is set, otherwise the fixed one.
/// </summary>
public class RegresarPausa2 : MonoBehaviour {

	public GameObject Destruir; //Objeto para expliciar manualmente (desde el inspector)
	public GameObject DestruirCargado; //Objeto para elegir desde el inspector.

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
		// Unlike the other back buttons, this one waits with no extra margin.
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length); 
		
		if(DestruirCargado != null) { //Llama al objeto manual o desde el Inspector.
			Destroy (DestruirCargado); 
		} else {
			Destroy (Destruir); 
		}
	}
}
