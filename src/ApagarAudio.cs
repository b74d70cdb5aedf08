/*
 * Clicking stops the audio source when the saved music setting is 1 and plays it otherwise,
 * without changing that setting.
 */
using UnityEngine;

public class ApagarAudio : MonoBehaviour {

    public GameObject fuenteDeAudio;

    private void OnMouseDown()
    {
        if (PlayerPrefs.GetInt("_ATMI_Musica_") == 1)
        {
            fuenteDeAudio.GetComponent<AudioSource>().Stop();
        }
        else
        {
            fuenteDeAudio.GetComponent<AudioSource>().Play();
        }      
    }
}
