using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Checks the board after a tile lands: finds groups of three or more equal tiles, merges them into
/// the next element, chains combos, and detects game over.
/// </summary>
public class Revisar : MonoBehaviour
{
	//Variables
	public bool colision;
	public GameObject distribucion;
	public GameObject puntaje;
	public GameObject camara;
	public GameObject dragAndDrop;
	public GameObject pausa;

	//Lista puntos combinados
	private ArrayList listaDePosiciones;
	/// <summary>
	/// Visited marks for one flood fill, indexed [row, column]; recreated for every starting cell
	/// so each scan is independent.
	/// </summary>
	private int[,] matrizCheck;
	/// <summary>
	/// Count of tiles with atomic number 0 joined to the current group; they ride along but do not
	/// count toward the three needed.
	/// </summary>
	private int superFuerzas;

	public bool losingWarning = false;

	//Metodo publico al cual se llama en el momento que detiene el objeto
	public void OcurrioUnaColision (bool esParticula)
	{
		//Sonido

		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			// Source 5 is played for a particle and source 3 for a normal tile; the AudioSource
			// order on this object must match.
			GetComponents<AudioSource> ()[esParticula ? 5 : 3].Play ();
		}

		if (esParticula) {
			camara.GetComponent<Animation>().Play("Agitar2");
		}

		//Cuando no se haya realizado una colision, inicia el metodo que trabaja de manera paralela al juego.
		//La propiedad colision se usa para controlar que se realice está revisión de manera secuencial
		if (!colision) {
			// Set before starting the coroutine so further collisions during the scan do not start
			// a second overlapping check.
			colision = true;
			StartCoroutine(ColisionRevisar());
		}
	}

	/// <summary>
	/// Scans 50 cells, 5 columns by 10 rows, left to right and bottom to top, starting at x = -2, y
	/// = 0.5.
	/// </summary>
	IEnumerator ColisionRevisar(){
		//Se crea un vector de corrimiento en 1 - m (posicion izquierda)
		Vector3 vectorCorrimiento = new Vector3(-2, 0.5f, 0);

		//Se espera un segundo para asegurar que se detenga la caida
		yield return new WaitForSeconds(1);

		bool perdio = false;
		// Starts at 1 and rises after each pass that removed something, so chained merges score
		// and sound larger.
		int combo = 1;
		int puntos = 0;
		bool seEliminoAlgo = false;
		ArrayList listaActualizar = new ArrayList();

		// i maps to cells row by row: i = 0..4 is row y = 0.5, so i > 39 is the top row (y = 8.5)
		// and i > 29 the three rows from y = 6.5.
		for(int i=0; i<50; i++){
			//Se controla que haya un objeto en la posición actual
			Collider[] hitColliders = Physics.OverlapSphere(vectorCorrimiento, 0.1f);

			//Se verifica que sea un objeto, no el piso.
			bool esParticula = false;
			if(hitColliders.Length > 0){

				// A falling tile still in the top row after the wait means the stack reached the
				// top; this is only final if no later merge clears it.
				if(i > 39 && hitColliders[0].gameObject.GetComponent<Rigidbody>().useGravity){
					perdio = true;
				}
				if(i > 29 && hitColliders[0].gameObject.GetComponent<Rigidbody>().useGravity){
					losingWarning = true;
				}

				// Turning gravity off and on again keeps the value true; only tiles that already
				// had gravity are touched.
				if(hitColliders[0].gameObject.GetComponent<Rigidbody>().useGravity){
					hitColliders[0].gameObject.GetComponent<Rigidbody>().useGravity = false;
					hitColliders[0].gameObject.GetComponent<Rigidbody>().useGravity = true;
				}

				//Se obtiene el numero atomico del objeto en esa posición
				int numeroAtomicoPar = hitColliders[0].gameObject.GetComponent<Colision>().numeroAtomico;

				if(hitColliders[0].gameObject.GetComponent<Colision>().esParticula)esParticula = true;

				//Se hace el recorrido recursivo a partir de esa posición y con el numero atomico para encontrar combinaciones de 3 o más
				listaDePosiciones = new ArrayList();
				// Sized 11 by 5 although the fill only writes rows below 10.
				matrizCheck = new int[11,5];
				superFuerzas = 0;
				// Tiles numbered 0 start no search of their own; they are only picked up next to a
				// matching group.
				if(numeroAtomicoPar != 0)RecorridoRecursivo(0, vectorCorrimiento.x, vectorCorrimiento.y, numeroAtomicoPar );

				//Combinación encontrada 3 o más, quiere decir que al menos tendra el nodo 0 y 2 nodos más
				int cantidadDeFichas = listaDePosiciones.Count;

				// Only same-element tiles count: three equal tiles plus any number of 0-tiles
				// merge, two equal tiles plus a 0-tile do not.
				if(cantidadDeFichas - superFuerzas >= 3){
					//Reproducir animacion de chispas de desintregracion para cada nodo, se ponen las otras animaciones de desvanescer
					for(int j = 1; j < cantidadDeFichas ; j++){
						((GameObject)listaDePosiciones[j]).GetComponent<Animation>().Play("Desvanecer");
						((GameObject)listaDePosiciones[j]).GetComponent<Rigidbody>().useGravity = false;
						((GameObject)listaDePosiciones[j]).GetComponent<BoxCollider>().enabled = false;
						GameObject chispas = Instantiate(Resources.Load("Prefabs/CombChispas", typeof(GameObject))) as GameObject;
						chispas.transform.position = ((GameObject)listaDePosiciones[j]).transform.position;
						// Sparks grow and change colour with the combo: normal size at 1, double
						// at 2, triple from 3 on.
						if(combo == 2){
							chispas.transform.localScale = new Vector3(2,2,0);
							SpriteRenderer[] chispasA = chispas.GetComponentsInChildren<SpriteRenderer>();
							foreach(SpriteRenderer imagen in chispasA){
								imagen.color = new Color(1F, 0.8980392F, 0.05882353F, 1);
							}
						}else if(combo > 2){
							chispas.transform.localScale = new Vector3(3,3,0);
							SpriteRenderer[] chispasA = chispas.GetComponentsInChildren<SpriteRenderer>();
							foreach(SpriteRenderer imagen in chispasA){
								imagen.color = new Color(0.43529412F, 0.92941177F, 1, 1);
							}
						}
						chispas.GetComponentInChildren<MoverChispas>().objetoDondeSeMueve = (GameObject)listaDePosiciones[0];
					}
					//Sacudir camara
					camara.GetComponent<Animation>().Play("Agitar");

					//cambiar el primer nodo para ponerlo en la combinación, se actualiza el elemento y se juntan otros nodos relacionados
					int fase = numeroAtomicoPar == 20 ? 0 : 1;
					((GameObject)listaDePosiciones[0]).GetComponent<ActualizarApariencia>().Actualizar(numeroAtomicoPar + fase, false);
					((GameObject)listaDePosiciones[0]).GetComponent<BoxCollider>().enabled = false;
					((GameObject)listaDePosiciones[0]).GetComponent<Rigidbody>().useGravity = false;
					((GameObject)listaDePosiciones[0]).GetComponent<Animation>().Play("Combinacion");
					((GameObject)listaDePosiciones[0]).GetComponent<Colision>().numeroAtomico += fase;
					// Kept frozen until the whole pass ends, then dropped again so it can fall and
					// form new groups.
					listaActualizar.Add(listaDePosiciones[0]);

					//Actualiza en la estructura y se eliminan los cuadros en la matriz de check
					int puntajeActual = int.Parse(puntaje.GetComponent<TextMesh>().text);
					// Reads the current score from the text mesh, so that text must always hold a
					// plain integer.
					distribucion.GetComponent<Distribucion>().NuevaCombinacion(numeroAtomicoPar + fase, puntajeActual);

					//Se actualizan los puntos
					puntos += combo * numeroAtomicoPar * cantidadDeFichas;
					seEliminoAlgo = true;
				}
			}

			//El algoritmo recorre toda la región de manera contralada, por lo tanto el evento de Caida seria el ultimo del recorrido (49)
			//Aqui ya encontramos por completo si se han realizado combinaciones y se esperan unos segundos antes de activar
			if(seEliminoAlgo && i == 49){

				combo++; // Se cambia el combo antes de la animación siguiente.

				if(combo >= 2 && PlayerPrefs.GetInt("_ATMI_Efectos_") == 0){
					//Actualiza el sonido
					GetComponents<AudioSource>()[4].Play();
				}

				//Reactivar caída de nodos que se juntaron en combinación
				for(int j=0; j<listaActualizar.Count; j++){
					((GameObject)listaActualizar[j]).GetComponent<BoxCollider>().enabled = true;
					((GameObject)listaActualizar[j]).GetComponent<Rigidbody>().useGravity = true;
				}
				listaActualizar.RemoveRange(0, listaActualizar.Count);

				//Si se elimino algo, empieza a buscar desde abajo hacia arriba y comienza en la posicion izq desde abajo
				vectorCorrimiento = new Vector3(-3, 0.5f, 0);

				//reinicia todo el recorrido, para evitar que el recorrido de los Resets siga, se pone -1
				i = -1;

				//Se espera un segundo para asegurar que se detenga la caida
				yield return new WaitForSeconds(1);

				//PAra la muerte
				seEliminoAlgo = false;
				// A pass that merged anything clears the loss flag, since the top row may have
				// emptied.
				perdio = false;
			}

			//Si es particula, reinicia todo
			if(esParticula){

				//Si se elimino algo, empieza a buscar desde abajo hacia arriba y comienza en la posicion izq desde abajo
				vectorCorrimiento = new Vector3(-3, 0.5f, 0);

				//reinicia todo el recorrido, para evitar que el recorrido de los Resets siga, se pone -1
				i = -1;

				//Se espera un segundo para asegurar que se detenga la caida
				yield return new WaitForSeconds(0.5f);

				//PAra la muerte
				esParticula = false;
				// A particle restarts the scan straight away from cell 0 and also clears any loss
				// found so far.
				perdio = false;
			}

			//Cuando el corrimiento este a la derecha, se debe devolver y caer una fila hacia abajo ((-4,0)(1,1))
			Vector3 vectorDeDesfase = vectorCorrimiento.x == 2 ? new Vector3(-4, 1, 0) : new Vector3(1, 0, 0);
			vectorCorrimiento += vectorDeDesfase;

		}

		// On game over colision and procesando stay true, so no further checks or moves start.
		if(perdio){ //Game Over
			//Revisa el puntaje maximo
			int puntosActuales = int.Parse( puntaje.GetComponent<TextMesh>().text);
			int puntajeMaximo = PlayerPrefs.GetInt("_ATMI_Puntaje_");

			// Awards one proton per thousand points, capped at 10: 7500 points give 7, 25000 give
			// 10.
			int pMiles = (puntosActuales/1000) > 10 ? 10 : (puntosActuales/1000);
			PlayerPrefs.SetInt ("_Protones_ATMI_", PlayerPrefs.GetInt ("_Protones_ATMI_") + pMiles);
			PlayerPrefs.Save ();

			if(puntosActuales > puntajeMaximo){
				PlayerPrefs.SetInt("_ATMI_Puntaje_", puntosActuales);
				PlayerPrefs.Save();
			}

			//Desvanece con alpha y despues acomoda la escena de perder
			pausa.GetComponent<Pausa>().JugadorPerdio(true, false);

			//Detener Sonido de espacio y poner otro
			if(PlayerPrefs.GetInt("_ATMI_Musica_") == 0){
				camara.GetComponents<AudioSource>()[0].Stop();
				camara.GetComponents<AudioSource>()[1].Play();
			}
		}else{ // Juego normal
			//Actualiza el sonido
			if(PlayerPrefs.GetInt("_ATMI_Efectos_") == 0){
				// combo counts one extra per merging pass, so 3 means two chained passes; a single
				// pass ends at 2 and plays no sound here.
				if(combo >= 5){
					GetComponents<AudioSource>()[2].Play();
				}else if(combo == 4){
					GetComponents<AudioSource>()[1].Play();
				}else if(combo == 3){
					GetComponents<AudioSource>()[0].Play();
				}
			}

			//Cambia el puntaje
			puntaje.GetComponent<AumentarPuntaje>().CambiarPuntaje(puntos);

			//Se termina la revisón de colosión
			colision = false;

			//Se hace el check que ya se procesa toda la informacion y el jugador puede seguir jugando
			dragAndDrop.GetComponent<DragDown>().procesando = false;
		}
	}

	//Metodo recursivo para comparar todos los nodos cercanos
	void RecorridoRecursivo(int cantidad, float x, float y, int numeroAtomico){

		//obtener si existe en la posición x y y un nuevo objeto, si existe
		Vector3 vectorCorrimiento = new Vector3(x, y, 0);
		Collider[] hitColliders = Physics.OverlapSphere(vectorCorrimiento, 0.1f);

		// Steps outside the board (x = -3, y = -0.5) are skipped: the int cast would make them -1.
		if(x+2 >= 0 && y-0.5 >= 0 && (int)(x+2) < 5 && (int)(y-0.5) < 10 && hitColliders.Length > 0 && matrizCheck[(int)(y-0.5), (int)(x+2)] == 0){
			matrizCheck[(int)(y-0.5), (int)(x+2)] = 1;
			//guardar en la estructura la posición y numero atomico de la pieza.
			int numeroAtomicoEncontrado = hitColliders[0].gameObject.GetComponent<Colision>().numeroAtomico;
			if(numeroAtomicoEncontrado == numeroAtomico){
				listaDePosiciones.Add(hitColliders[0].gameObject);

				//Recorrer ese nodo y ver si alrededor hay algún objeto, si existe repetir el proceso
				RecorridoRecursivo(cantidad+1, x, y+1, numeroAtomico);
				RecorridoRecursivo(cantidad+1, x, y-1, numeroAtomico);
				RecorridoRecursivo(cantidad+1, x+1, y, numeroAtomico);
				RecorridoRecursivo(cantidad+1, x-1, y, numeroAtomico);

			}else if(numeroAtomicoEncontrado == 0){
				// A 0-tile is added to the group but not expanded, so it cannot link two separate
				// groups.
				superFuerzas++;
				//superfuerza, no le afecta y al no ser igual no se recorre
				listaDePosiciones.Add(hitColliders[0].gameObject);
			}
		}
	}
}
