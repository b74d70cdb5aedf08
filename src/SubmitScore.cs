using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Facebook high score table: shows friends' scores and highlights the player.
/// </summary>
public class SubmitScore : MonoBehaviour {

	public GameObject[] nombres; //Lista de los personajes de la tabla de puntuaciones
	public GameObject[] puntajes; //Lista de los puntajes de la tabla de puntuaciones
	public GameObject puntaje; //Objeto que marca el puntaje actual del jugador
	public GameObject barra; //Objeto que marca el cuadro del puntaje del jugador
	public GameObject padre; //Pantalla padre

	void OnMouseDown () {
		if (PlayerPrefs.GetInt ("_ATMI_Efectos_") == 0) {
			GetComponent<AudioSource> ().Play();
		}
		GetComponent<Animation>().Play("Boton");
		// Login, then reading scores, then publish permission; the table reloads only once
		// publishing is allowed.
		FBLogin.PromptForLogin(
			delegate { //Se loguea
				FBGraph.GetScores(); //Se obtienen los puntajes
				FBGraph.GetPlayerInfo(); //Se obtiene la información del jugador
				FBLogin.PromptForPublish(
					delegate { //Carga los puntajes de la tabla ya actualizados.
						if(FBLogin.HavePublishActions) {
							cargaDeDatos();
						}
					});
		});
	}

	void Start () { //Carga la tabla de puntajes
		cargaDeDatos();
	}
	
	void Update () {
		//Función que ejecuta el "boton atras" (solo funciona en Android)
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Destroy(padre);
		}
	}

	private void cargaDeDatos() { //Carga los datos de la tabla dependiendo los puntajes del jugador.
		// Without a login the table is left as it is.
		if(!Facebook.Unity.FB.IsLoggedIn) //Solo cuando se loguea
			return;

		List<object> friendsList = GameStateManager.Scores; //Obtiene la lista de los amigos con puntajes
		int scoreActual = GameStateManager.Score; //Obtiene las puntuaciones
		string nombreActual = GameStateManager.Username; //Obtiene el nombre
		
		// The higher of the stored and online scores wins: a higher online score is saved, a lower
		// one is replaced by posting the stored best.
		if(scoreActual > PlayerPrefs.GetInt("_ATMI_Puntaje_")) { //Asignar el nuevo puntaje más alto
			PlayerPrefs.SetInt("_ATMI_Puntaje_",scoreActual);
			PlayerPrefs.Save();
		} else if(scoreActual < PlayerPrefs.GetInt("_ATMI_Puntaje_")) { //Perdió el puntaje actual
			//Enviar puntaje actual
			FBShare.PostScore(PlayerPrefs.GetInt("_ATMI_Puntaje_"), null);
			scoreActual = PlayerPrefs.GetInt("_ATMI_Puntaje_"); 
		}
		
		int contador = 0;
		bool jugadorEnTabla = false;
		string nombreAmigo;
		Color colorEscogido = new Color (0f,0f,1f); //Color azul la letra del puntaje y el nombre
		if(friendsList != null) { //Se comprueba que no esté nula la lista.
			// Each entry holds "user" with "name" and a "score"; rows are filled in order, and
			// entries past the last row are not shown.
			foreach (object obj in friendsList) {
				if (contador == nombres.Length)
					break;
				nombreAmigo = ((Dictionary<string, object>)
				                  ((Dictionary<string, object>)
				 obj)["user"])["name"].ToString();
				
				//Se pintan en blanco
				puntajes[contador].GetComponent<TextMesh>().color = Color.white;
				nombres[contador].GetComponent<TextMesh>().color = Color.white;
				
				//Si coincide el nombre con el Actual
				if(nombreActual == nombreAmigo.Split(new char[]{' '})[0]){
					jugadorEnTabla = true;
					// The bar goes up 0.8 per row from the bottom; row 0 sits at -1.2+4.8 = 3.6.
					barra.transform.localPosition = new Vector3(-0.25f,-1.2f+0.8f*(6-contador),-0.2f);
					puntajes[contador].GetComponent<TextMesh>().color = colorEscogido;
					nombres[contador].GetComponent<TextMesh>().color = colorEscogido;
				}
				
				//Asigna los textMesh
				puntajes[contador].GetComponent<TextMesh>().text = ((Dictionary<string, object>)
				                                                      obj)["score"].ToString();
				// Names are cut to 9 characters to fit the table.
				nombres[contador].GetComponent<TextMesh>().text = nombreAmigo.Length > 9 ? nombreAmigo.Substring(0,9) : nombreAmigo;
				contador++;
			}
		}
		
		// contador now points at the last filled row, and the player's score goes there when
		// missing; an empty list puts the player on the first row.
		contador = contador > 0 ? contador - 1 : 0;
		Debug.Log(contador);
		//En caso de que no se encuentre en la tabla
		if(!jugadorEnTabla) {
			puntajes[contador].GetComponent<TextMesh>().text = scoreActual+"";
			nombres[contador].GetComponent<TextMesh>().text = nombreActual;

			puntajes[contador].GetComponent<TextMesh>().color = colorEscogido;
			nombres[contador].GetComponent<TextMesh>().color = colorEscogido;
		}
	}
}
