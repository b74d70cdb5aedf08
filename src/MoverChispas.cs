using UnityEngine;
using System.Collections;

public class MoverChispas : MonoBehaviour {


	public GameObject objetoAMover;
	public GameObject objetoDondeSeMueve;

	public void correrPosicion(){
		this.StartCoroutine (mover ());
	}


	IEnumerator mover(){
		// Moves a tenth of the remaining world distance per step, so the motion eases in; the loop
		// ends when the world positions are equal.
		while (objetoDondeSeMueve.transform.position != objetoAMover.transform.position) {
			float aLaDerecha = (this.objetoDondeSeMueve.transform.position.x - this.objetoAMover.transform.position.x) / 10;
			float arriba = (this.objetoDondeSeMueve.transform.position.y - this.objetoAMover.transform.position.y) / 10;
			this.objetoAMover.transform.Translate (new Vector3(aLaDerecha,arriba,0), Space.World);
			yield return new WaitForSeconds (0.001f);
		}
	}


}
