using UnityEngine;

/// <summary>
/// Opens the character screen showing the card for this element.
/// </summary>
public class SimboloATarjeta : MonoBehaviour {
	public int numeroElemento; // numero atomico del elemento

	void OnMouseDown(){ // Al presionar el botón
		GameObject pantalla = InstancearGameObject ("Pantallas/Personajes");
		pantalla.GetComponentInChildren<CargarCarta>().CargarCartaNumero(numeroElemento, false);
	}

	private GameObject InstancearGameObject(string nombre){ //Metodo para instanciar un Prefab
		return Instantiate(Resources.Load("Prefabs/" + nombre,typeof(GameObject)))as GameObject;
	}
}
