/*
 * Shows the saved highest score in this object's TextMesh on start.
 */
using UnityEngine;

public class CargarPuntos : MonoBehaviour {
	void Start () {
		this.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("_ATMI_Puntaje_").ToString();
	}
}
