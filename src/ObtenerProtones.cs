using UnityEngine;
using System.Collections;

/// <summary>
/// Store button whose indice from 0 to 4 buys one proton pack.
/// </summary>
public class ObtenerProtones : MonoBehaviour {
	
	private GameObject protonesTienda; //Objeto del texto de la cantidad de protones de la tienda
	private GameObject tienda; //Objeto de la tienda
	public int indice; //Indice el cual utiliza para comprar
	
	void Start () { //Iniciarlizar el objeto con el respectivo tag.
		protonesTienda = GameObject.Find("TextoProtonesTienda");
		// The store script is found on the object tagged MainCamera.
		tienda = GameObject.FindGameObjectWithTag("MainCamera");
	}	
	void OnMouseDown () { //Compra el objeto comprable (de la clase Tienda) con el número "indice" 
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		StartCoroutine (Comprar ());
	}
	
	IEnumerator Comprar() { //Compra la carta en una corrutina (funciona)
		//La acción empieza ya que se cumplió la condición
		GetComponent<Animation>().Play("Boton");
		// The purchase runs once the press animation has finished.
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length+.1f); 
		
		if(indice == 0) { //Comparación del índice la lista de comprables
			tienda.GetComponent<Tienda>().Buy10Protons();
		} else if(indice == 1) {
			tienda.GetComponent<Tienda>().Buy50Protons();
		} else if(indice == 2) {
			tienda.GetComponent<Tienda>().Buy100Protons();
		} else if(indice == 3) {
			tienda.GetComponent<Tienda>().Buy300Protons();
		} else if(indice == 4) {
			tienda.GetComponent<Tienda>().Buy500Protons();
		}
		protonesTienda.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("_Protones_ATMI_")+"";
	}
}
