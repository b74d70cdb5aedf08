using UnityEngine;

/// <summary>
/// Shows the current proton count.
/// </summary>
public class CargarProtones : MonoBehaviour {

	public GameObject protones;

	void Start () { //Actualizar los protones si se cambian de escena
		ActualizarProtones ();
	}

	public void ActualizarProtones() { //Función que actualiza el valor en pantalla de los protones
		// A smaller font is used once the count reaches 4 digits.
		if(PlayerPrefs.GetInt ("_Protones_ATMI_")>999) {
			protones.GetComponent<TextMesh>().fontSize = 35;
		}
		protones.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("_Protones_ATMI_")+"";
	}
}
