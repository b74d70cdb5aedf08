/*
 * Destroys colliders named Ficha or Ficha(Clone) within 0.2 units of each offset from this object.
 */
using UnityEngine;

public class LlamadoALaDestruccion : MonoBehaviour {

	public Vector3 [] objetosVisuales;

	public void DestruccionMasiva(){
		for (int i = 0; i < objetosVisuales.Length; i++) {
			Collider[] detectado = Physics.OverlapSphere (this.transform.position + objetosVisuales [i], 0.2f);
			for (int j = 0; j < detectado.Length; j++) {
				if (detectado [j].name == "Ficha" || detectado [j].name == "Ficha(Clone)") {
					Destroy (detectado [j].gameObject);
				}
			}
		}
	}
}
