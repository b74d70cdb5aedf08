/*
 * Clicking plays a sound when the effects setting is 0 and opens the purchase menu.
 */
using UnityEngine;

public class Comprar : MonoBehaviour {
	void OnMouseDown () {
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		Instantiate(Resources.Load("Prefabs/Pantallas/MenuComprar",typeof(GameObject)));
	}
}
