/*
 * When clicked, plays a sound unless the effects setting is nonzero, runs the "Boton" animation,
 * and only after it ends resets both tutorial counters in PlayerPrefs to 0 and moves the tutorial
 * signs back into view with their starting sprites, so the tutorials can run again.
 */
using UnityEngine;
using System.Collections;

public class Ayuda : MonoBehaviour {

	public Sprite tutorialIzquierda;
	public Sprite tutorialArriba;

	void OnMouseDown () { //Reinicia los tutoriales.
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		StartCoroutine (reiniciarTutoriales ());
	}

	IEnumerator reiniciarTutoriales() {
		//La acción empieza ya que se cumplió la condición
		GetComponent<Animation>().Play("Boton");
		yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length);

		//Actualizar datos en PlayerPrefs
		PlayerPrefs.SetInt ("_Tutorial1_ATMI_", 0);
		PlayerPrefs.SetInt ("_Tutorial2_ATMI_", 0);
		PlayerPrefs.Save();

		GameObject tutorial1 = GameObject.Find ("Drag");
		tutorial1.GetComponent<Tutorial1>().cargarTexto();
		
		tutorial1 = GameObject.Find ("TutorialP1");
		tutorial1.transform.localPosition = new Vector3(0f,0f,-1.1f);
		
		tutorial1 = GameObject.Find ("LetreroT1");
		tutorial1.transform.localPosition = new Vector3(0.1f,7f,0f);
		tutorial1.GetComponent<SpriteRenderer>().sprite = tutorialArriba;
		
		tutorial1 = GameObject.Find ("Swipe");
		tutorial1.transform.localPosition = new Vector3(0.1f,9.5f,0f);
		tutorial1.transform.localScale = new Vector3(.4f,.4f,1f);
		
		// Tutorial2.cargarTexto reads _Tutorial2_ATMI_, set to 0 above, and loads text only while
		// it is below 3, so the sign shows the first tutorial text.
		GameObject tutorial2 = GameObject.Find ("LetreroT2");
		tutorial2.GetComponent<Tutorial2>().cargarTexto();
		tutorial2.transform.localPosition = new Vector3(1.2f,5.3f,-1f);
		tutorial2.GetComponent<SpriteRenderer>().sprite = tutorialIzquierda;
	}

}
