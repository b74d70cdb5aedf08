using UnityEngine;
using System.Collections;

/// <summary>
/// Back button or tap that closes the screen in Destruir after the press animation.
/// </summary>
public class RegresarPausa : MonoBehaviour {

	public GameObject Destruir; //Objeto que se quiere destruir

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
		// The extra 0.1 seconds lets the animation end before the object is removed.
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length+.1f); 
		
		Destroy (Destruir); 
	}
}
