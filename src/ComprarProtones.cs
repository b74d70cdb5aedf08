using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the proton store and tells the back button which screen to close.
/// </summary>
public class ComprarProtones : MonoBehaviour {

public GameObject atras; //Obtener el objeto atras.
	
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
		
		// The prefab path comes from this object's own name.
		GameObject pantalla = InstancearGameObject ("Pantallas/"+name); //Carga el gameObject
		// Without this the back button would destroy its fixed object, not the store.
		atras.GetComponent<RegresarPausa2>().DestruirCargado = pantalla;
	}
	
	private GameObject InstancearGameObject(string nombre) { //Instancea el gameObject con el nombre dado
		return Instantiate(Resources.Load("Prefabs/"+nombre,typeof(GameObject))) as GameObject;
	}
}
