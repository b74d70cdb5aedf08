using UnityEngine;

/// <summary>
/// Arrow button that moves the card to the next or previous character.
/// </summary>
public class MoverCarta : MonoBehaviour {

	//Objeto por definir en el inspector
	public GameObject Carta;
	public bool derecha;


	void OnMouseDown () { //Mover la carta y al mismo tiempo actualizar el número
		int cantidadPersonajes = PlayerPrefs.GetInt ("_PersonajesDes_ATMI_");
		int numeroCarta = Carta.GetComponent<CargarCarta>().getNumeroActual();

		numeroCarta = derecha?numeroCarta+1:numeroCarta-1; //Incremento con condiciones verificadas

		//Mantendrá el número entre 1 y cantidadPersonajes
		numeroCarta = numeroCarta>cantidadPersonajes?1:numeroCarta<1?cantidadPersonajes:numeroCarta;
		Carta.GetComponent<CargarCarta>().derecha = derecha;
		Carta.GetComponent<CargarCarta>().CargarCartaNumero(numeroCarta, true);
	}
}
