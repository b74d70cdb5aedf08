using UnityEngine;
using System.Collections;

/// <summary>
/// Cycles through three sprites of the chosen particle every 0.8 seconds.
/// </summary>
public class Animar : MonoBehaviour {

	public Sprite[] catalogoImagenes; //Catalogo de las imagenes que debe de mostrar.
	private int arranque; //Por cual sprite empieza para iniciar la física dependiento de cual sprite se use 
	public Sprite[] particulaComprar; //Catalogo de las imagenes que debe de mostrar en la pantalla de compra
	public GameObject ComprarParticula; //Objeto de la sección de compra
	private int arranqueInicial; //Para cargar la animación (toma distintas letras dependiendo su posición hasta ser la misma que la inicial)
	private int arranqueVariable; //Posición de la letra actual que mostrar en la animación
	
	public void setArranque (int arranque) { //Cambiar el arranque de la animación,
		this.arranque = arranque;
		// Each particle has 3 frames in a row, so start value / 3 is the particle's index.
		ComprarParticula.GetComponent<SpriteRenderer>().sprite = particulaComprar [arranque / 3];
		arranqueInicial = arranque;
		arranqueVariable = arranque;
	}
	public int getArranque () { //Obtener el arranque de la animación
		return arranque;
	}

	void Start() { //Empezar la corrutina (no se puede llamar a una corrutina en awake)
		StartCoroutine (animarFichas ());
	}
	
	IEnumerator animarFichas() {
		//Cargar los datos iniciales
		arranqueInicial = arranque;
		arranqueVariable = arranque;
		while (true) {
			yield return new WaitForSeconds(0.8f);

			//Verifica la posición actual para actualizarlo
			this.GetComponent<SpriteRenderer>().sprite = catalogoImagenes[arranqueVariable];
			// Shows frames start, start+1 and start+2, then goes back; for start 6 that is 6, 7,
			// 8, 6.
			arranqueVariable = (arranqueVariable-arranqueInicial == 2? arranqueInicial : arranqueVariable+1);
		}
	}
}
