using UnityEngine;

public class Tutorial3 : MonoBehaviour{

	//Al presionar en la ficha siguiente se lleva a cabo este tutorial
	void OnMouseDown(){
		this.cambiarTamano ();
	}

	/// <summary>
	/// Scale zero hides the object while keeping it in the scene.
	/// </summary>
	void cambiarTamano (){
		transform.localScale = new Vector3 (0, 0, 0);
	}
}
