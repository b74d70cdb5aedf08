using UnityEngine;
using System.Collections;

public class IrPantallaCorrer : MonoBehaviour {
	public string nombre;

	void OnMouseDown(){
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource>().Play();
		}
		StartCoroutine(CambiarPantalla());
	}

	IEnumerator CambiarPantalla(){
		GetComponent<Animation>().Play("Boton");
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length);
		GameObject pantalla = InstancearGameObject ("Pantallas/" + nombre);
		// Every screen opens at this fixed world position.
		pantalla.transform.position = new Vector3 (-9.8f, 5, -6.0f);
		if(nombre == "Personajes"){
			// The character screen opens on element 1.
			pantalla.GetComponentInChildren<CargarCarta>().CargarCartaNumero(1, false);
		}
	}

	//Metodo para crear objetos desde carpeta del resource, devuelve lo creado.
	private GameObject InstancearGameObject(string nombre){
		//Utilizando el metodo Load es necesario indicar el tipo que cargara.
		//Al final toca utilizar Instantiate para crearlo y dentro de el colocar como el objeto Resource cargado vuelve a ser objeto
		return Instantiate(Resources.Load("Prefabs/" + nombre,typeof(GameObject)))as GameObject;
	}
}
