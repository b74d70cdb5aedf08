/*
 * Calling DestruirP destroys the GameObject referenced by the padre field.
 */
using UnityEngine;

public class DestruirPadre : MonoBehaviour {

	public GameObject padre;
	
	public void DestruirP () {
		Destroy (padre.gameObject);
	}
}
