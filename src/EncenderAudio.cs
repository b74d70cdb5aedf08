/*
 * Plays this object's audio at start unless `_ATMI_Musica_` is nonzero.
 */
using UnityEngine;

public class EncenderAudio : MonoBehaviour {
		void Start () {
			if (PlayerPrefs.GetInt("_ATMI_Musica_") == 0) {
				this.GetComponent<AudioSource> ().Play ();
			}
		}
}
