using UnityEngine;

/// <summary>
/// Arrows that cycle through the 7 particles.
/// </summary>
public class MoverParticula : MonoBehaviour {

	public GameObject probar; //Objeto que programa el arranque de física respectivo.
	public bool izquierda;

	void OnMouseDown () {
		int actual = probar.GetComponent<Animar>().getArranque ();
		if (izquierda) {
			// Steps of 3 wrap between 0 and 18, one per particle.
			probar.GetComponent<Animar>().setArranque(actual==0?18:actual-3); //Mueve el catalogo entre las partículas a la izquierda
		} else {
			probar.GetComponent<Animar>().setArranque(actual==18?0:actual+3); //Mueve el catalogo entre las partículas a la derecha
		}
	}
}
