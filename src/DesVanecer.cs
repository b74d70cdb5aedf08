/*
 * On click, sets Desvanecido and plays the DesAparecer animation.
 */
using UnityEngine;

public class DesVanecer : MonoBehaviour {
	public bool Desvanecido = true;
	void OnMouseDown (){
		Desvanecido = true;
		GetComponent<Animation>().Play("DesAparecer");
	}

}
