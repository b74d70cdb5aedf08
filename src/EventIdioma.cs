using UnityEngine;

public class EventIdioma : MonoBehaviour {

	public string xmlName; // This attribute is used to select the right file .xml

	protected void Start(){
		CambioIdioma();		//Parse the .xml and set the right language in the GameObject Text.
	}

	public void CambioIdioma(){
		int idioma = PlayerPrefs.GetInt ("_Idioma_ATMI_");
		// Takes node 1 of the named XML; the language value is used as the index into it.
		GetComponent<TextMesh> ().text = XML_parser.ObtenerListaNodo (1,xmlName) [idioma];
	}
}
