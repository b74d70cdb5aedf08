using UnityEngine;

public class CargarLogos : MonoBehaviour {

	public GameObject[] logros;
	//Desbloqueado
	public Sprite unLock;
	public Sprite Lock;

	/// <summary>
	/// Saved value 1 in "_ATMI_Logro&lt;i&gt;_" unlocks achievement i; the order of the logros
	/// array sets i.
	/// </summary>
	void Start (){
		//Para cada logro, se observa si el logro es verdadero, se pone en la propiedad y se cambia el Sprite
		for(int i=0; i < logros.Length; i++){
			int logro = PlayerPrefs.GetInt("_ATMI_Logro"+i+"_");
			if(logro == 1){
				logros[i].GetComponent<SpriteRenderer>().sprite = unLock;
				logros[i].GetComponent<VerLogros>().unlock = true;
			}

		}
	}
}
