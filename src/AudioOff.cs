using UnityEngine;

public class AudioOff : MonoBehaviour {

	public Sprite encendido;
	public Sprite apagado;
	public string salvado; // variable para buscar en memoria y cambiar

	protected void Start(){
		// A stored value of 0 means on.
		bool efecto = PlayerPrefs.GetInt(salvado) == 0;
		this.GetComponent<SpriteRenderer> ().sprite = efecto ? encendido : apagado; // Mostrar la imagen correspondiente
	}

	protected void OnMouseDown(){
		// A press on the effects toggle while effects are off still plays the click, since this
		// press turns them on.
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0 || (salvado == "_ATMI_Efectos_" && PlayerPrefs.GetInt ("_ATMI_Efectos_") == 1)) {
			GetComponent<AudioSource>().Play();
		}
		GetComponent<Animation> ().Play ("Boton");
		bool efecto = PlayerPrefs.GetInt(salvado) == 0;
		PlayerPrefs.SetInt (salvado, efecto? 1: 0); //Guardar en memoria el cambio del Sprite
		PlayerPrefs.Save ();
		this.GetComponent<SpriteRenderer> ().sprite =  efecto ? apagado: encendido;
	}
}
