using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one element card and switches cards by swipe, keeping the number between 1 and the
/// unlocked count.
/// </summary>
public class CargarCarta : MonoBehaviour {

	private int numeroActual = 1; //Número del personaje actual
	/// <summary>
	/// Blocks new card changes while an animation runs, so card swaps never overlap.
	/// </summary>
	private bool bloqueoActividad = false;
	private Vector3 curPosition; //Posición donde se presionó la carta
	public bool derecha; //Dirección en la que se mueve la carta

	public int getNumeroActual() { //Getter del número del personaje
		return numeroActual;
	}

	public void CargarCartaNumero (int numero, bool anima) { //Cargar la carta con o sin animación
		if(!bloqueoActividad) {
			StartCoroutine (animacionCarta (numero, anima));
		}
	}

	IEnumerator animacionCarta (int numero, bool anima) { //Animaciones de cartas
		bloqueoActividad = true;
		if(anima) {
			string tipoAnimacion = derecha?"IzquierdaCarta":"DerechaCarta";
			GetComponent<Animation>().Play(tipoAnimacion);
			// The graphics are swapped at 0.4 seconds, halfway through the slide, and input
			// unlocks at 1.3 seconds.
			yield return new WaitForSeconds(0.4f);

			GetComponent<CargarTarjeta>().cambiarGraficos(numero);

			yield return new WaitForSeconds(0.9f);
		} else {
			GetComponent<CargarTarjeta>().cambiarGraficos(numero);
		}

		// The number is stored only at the end, so a swipe during the animation still sees the old
		// card.
		numeroActual = numero;
		bloqueoActividad = false;
	}

	void OnMouseUp () { //Cambia de carta según el deslizamiento
		if(!bloqueoActividad) {
			Vector3 posicionPantalla = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 posicionMundo = Camera.main.ScreenToWorldPoint(posicionPantalla);
			float diferencia = curPosition.x - posicionMundo.x;
			int cantidadPersonajes = PlayerPrefs.GetInt ("_PersonajesDes_ATMI_");
			// A drag over 0.5 world units picks a card. Moving right goes to the previous card and
			// left to the next, wrapping at both ends; with 5 unlocked, 1 goes back to 5.
			if(diferencia < -0.5f) {
				numeroActual = numeroActual-1;
				numeroActual = numeroActual<1?cantidadPersonajes:numeroActual;
				derecha = false;
				CargarCartaNumero(numeroActual, true);
			} else if(diferencia > 0.5f) {
				numeroActual = numeroActual+1;
				numeroActual = numeroActual>cantidadPersonajes?1:numeroActual;
				derecha = true;
				CargarCartaNumero(numeroActual, true);
			}
		}
	}

	void OnMouseDown () { //Guarda la posición donde se presionó
		if(!bloqueoActividad) {
			Vector3 posicionPantalla = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
			curPosition = Camera.main.ScreenToWorldPoint(posicionPantalla);
		}
	}
}
