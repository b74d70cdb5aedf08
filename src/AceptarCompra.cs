using UnityEngine;

/// <summary>
/// Confirms a particle purchase: charges the protons and replaces both current pieces with the
/// chosen particle.
/// </summary>
public class AceptarCompra : MonoBehaviour {

	private string[] particulas = new string[]{"Electron","Foton","Pion","Gluon","Neutrino","Graviton","Boson"};
	/// <summary>
	/// Prices line up with particulas by index; both have 7 entries.
	/// </summary>
	private int[] costo = new int[]{10,19,27,34,40,45,49};
	private GameObject dragDown;
	private GameObject collisionAdviser;
	private GameObject animar;
	public GameObject textoComprar;
	public GameObject No;

	void Start () {
		dragDown = GameObject.Find ("Drag"); //Objeto para obtener los drags
		collisionAdviser = GameObject.Find ("Score"); //Objeto de puntuación
		animar = GameObject.Find ("Anim"); //Obtener el objeto de animación física
	}

	void OnMouseDown () { //Función para comprar
		// The start value moves in steps of 3 from 0 to 18, so dividing by 3 gives 0 to 6; for
		// example 9 gives index 3, Gluon for 34.
		int indiceParticula = animar.GetComponent<Animar>().getArranque()/3;
		if(costo[indiceParticula]>PlayerPrefs.GetInt ("_Protones_ATMI_")) { //Compara si todavía cuenta con el dinero respectivo
			cambiarTexto("2"); //Error, falta de dinero
		} else { //Entonces, procede a comprar una nueva fiisica
			DragDown controlDrag = dragDown.GetComponent<DragDown>();
			GameObject ficha1 = controlDrag.ficha1;
			GameObject ficha2 = controlDrag.ficha2;
			// When the piece already is a particle, no purchase happens and no protons are taken.
			bool esParticula = ficha1.GetComponent<Colision>().esParticula;
			
			if(!esParticula) { //No es una partícula elemental
				// The charge is saved before the pieces are replaced.
				PlayerPrefs.SetInt("_Protones_ATMI_", PlayerPrefs.GetInt("_Protones_ATMI_")-costo[indiceParticula]);
				PlayerPrefs.Save (); //Se gasta los protones correspondientes
				
				Destroy(ficha1.gameObject);
				Destroy(ficha2.gameObject);
				ficha1 = InstancearGameObject(particulas[indiceParticula]);
				ficha2 = InstancearGameObject(particulas[indiceParticula]);
				ficha1.transform.position = new Vector3(0f,9f,0f);
				ficha2.transform.position = new Vector3(0f,10f,0f);
				
				controlDrag.ficha1 = ficha1;
				controlDrag.ficha2 = ficha2;
				// The new pieces must get the score object to report their collisions.
				ficha1.GetComponent<Colision>().colissionAnalyzer = collisionAdviser;
				ficha2.GetComponent<Colision>().colissionAnalyzer = collisionAdviser;
				controlDrag.resetDireccion();
				// A paused game is resumed so the new pieces can fall.
				if(GameObject.Find("Botón Pausa").GetComponent<Pausa>().getPausado()) {
					GameObject.Find("Botón Pausa").GetComponent<Pausa>().JugadorPerdio(false, false);
				}
				// These clones are removed by name; only the first match of each is destroyed.
				Destroy(GameObject.Find("Puntaje(Clone)")); //Destruyendo objetos residuales
				Destroy(GameObject.Find("Comprar(Clone)"));
				Destroy(GameObject.Find("MenuComprar(Clone)"));
			} else { //No se debe comprar, no se puede comprar un electrón
				cambiarTexto("3"); //Error, no se puede comprar un electrón
			}
		}
	}
	
	private void cambiarTexto(string numero) { //Cambia el texto de la sección de comprar física 

		textoComprar.GetComponent<EventIdioma>().xmlName = "ComprarParticula"+numero;
		textoComprar.GetComponent<EventIdioma>().CambioIdioma();
		// Moving the buttons by 4 on z takes them out of view while the message is shown.
		this.transform.Translate (new Vector3 (0f, 0f, 4f));
		No.transform.Translate (new Vector3(0f,0f,4f));
	}

	private GameObject InstancearGameObject(string nombre) { //Instancea un gameObject con cierto nombre
		return Instantiate(Resources.Load("Prefabs/"+nombre,typeof(GameObject))) as GameObject;
	}
}
