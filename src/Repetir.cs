using UnityEngine;
using UnityEngine.SceneManagement;

public class Repetir : MonoBehaviour {
	void OnMouseDown () { //Vuelve a crear una nueva escena
		// Reloads the "Infinite" scene, which starts a new game.
		SceneManager.LoadScene ("Infinite");
	}
}
