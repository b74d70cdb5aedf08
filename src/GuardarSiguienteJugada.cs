using UnityEngine;

public class GuardarSiguienteJugada : MonoBehaviour {

	//referencia de las dos fichas en la escena
	public GameObject jugadaSiguiente1;
	public GameObject jugadaSiguiente2;

	/// <summary>
	/// Saves the next two tiles when the app goes to the background; PlayerPrefs.Save is not called
	/// here.
	/// </summary>
	void OnApplicationPause(bool paused){
		if (paused) {
			//Guardar la info de las fichas para que cuando este en segundo plano no se pierda y tenga donde recuperar la información
			//Necesario para el maximo puntaje y debido al estado del juego.
			PlayerPrefs.SetInt ("_ATMI_Ficha1Sig_", jugadaSiguiente1.GetComponent<Colision> ().numeroAtomico);
			// Stored as atomic numbers.
			PlayerPrefs.SetInt ("_ATMI_Ficha2Sig_", jugadaSiguiente2.GetComponent<Colision> ().numeroAtomico);
		}
	}
}
