using UnityEngine;

public class nextTutorial : MonoBehaviour {

	public GameObject tutorial;

	//Al presionar se avanza al siguiente paso del tutorial
	void OnMouseDown(){
		// Manual advance; the return value is ignored.
		tutorial.GetComponent<Tutorial1>().nextTutorial();
	}
}
