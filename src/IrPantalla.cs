using UnityEngine;
using System.Collections;

/// <summary>
/// Button that opens the screen prefab named by nombre.
/// </summary>
public class IrPantalla : MonoBehaviour {

	public string nombre;
	public int numero;
	
	void OnMouseDown () { //Ir a las diferentes pantallas externas
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		StartCoroutine (CambiarPantalla ());
	}
	
	IEnumerator CambiarPantalla() {
		//La acción empieza ya que se cumplió la condición
		GetComponent<Animation>().Play("Boton");
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length); 
		
		GameObject pantalla = InstancearGameObject ("Pantallas/"+nombre); //Carga el gameObject
		// The character screen needs a starting card, so numero picks which element card it shows
		// first.
		if(nombre == "Personajes") {
			pantalla.GetComponentInChildren<CargarCarta>().CargarCartaNumero(numero, false);
		}
	}
	
	private GameObject InstancearGameObject(string nombre) { //Instancea el gameObject con el nombre dado
		// The prefab must exist under Resources/Prefabs, otherwise Instantiate gets null.
		return Instantiate(Resources.Load("Prefabs/"+nombre,typeof(GameObject))) as GameObject;
	}
}
