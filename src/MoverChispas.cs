using UnityEngine;
using System.Collections;

public class MoverChispas : MonoBehaviour {


	public GameObject objetoAMover;
	public GameObject objetoDondeSeMueve;

	public void correrPosicion(){
		this.StartCoroutine (mover ());
	}


	IEnumerator mover(){
		// Moves a tenth of the remaining local distance per step, so the motion eases in; the loop
		// ends only when world positions become exactly equal.
		while (objetoDondeSeMueve.transform.position != objetoAMover.transform.position) {
			float aLaDerecha = (this.objetoDondeSeMueve.transform.localPosition.x - this.objetoAMover.transform.localPosition.x) / 10;
			float arriba = (this.objetoDondeSeMueve.transform.localPosition.y - this.objetoAMover.transform.localPosition.y) / 10;
			this.objetoAMover.transform.Translate (new Vector3(aLaDerecha,arriba,0));
			yield return new WaitForSeconds (0.001f);
		}
	}


}
