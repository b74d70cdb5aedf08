/*
 * Clicking this object destroys the GameObject assigned to objeto.
 */
using UnityEngine;

public class Destruir : MonoBehaviour {

	public GameObject objeto;

	void OnMouseDown(){
		Destroy (objeto);
	}
}
