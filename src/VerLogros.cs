using UnityEngine;
using System.Collections;

public class VerLogros : MonoBehaviour {
	//Propiedad para asignar la textura
	public bool unlock = false; //Lock and unlock
	private int numeroLogro;

	//Textura del letrero
	private Sprite texturaSimbolo;
	private GameObject labelLogro;

	void Start () {
		//Numero de logro
		numeroLogro = (int)((transform.localPosition.x+2.5f)/1.5f + Mathf.Abs(transform.localPosition.y -1)/1.5f*5)+1;
	}

	void OnMouseDown(){
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource>().Play();
		}
		StartCoroutine(RutinaMostrarLogro());
	}

	IEnumerator RutinaMostrarLogro(){
		GetComponent<Animation> ().Play ("Boton");
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length);

		// The sprite is loaded on the first press only, so unlocking later has no effect until the
		// scene reloads.
		if (texturaSimbolo == null) {
			//Buscar el label
			labelLogro = GameObject.Find("LabelLogros");
			//Vector texturas
			//Es lo mismo controlar unlock con un if y dos variables texturaSimboloL1 y texturaSimboloL2
			texturaSimbolo = Resources.Load("Logros/" + (unlock?"Des/D":"Blo/B") + numeroLogro,typeof(Sprite)) as Sprite;
		}

		//Colocar textura
		labelLogro.GetComponent<SpriteRenderer>().sprite = texturaSimbolo;
	}
}
