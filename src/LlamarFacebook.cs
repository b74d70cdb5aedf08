using UnityEngine;
using System.Collections;

public class LlamarFacebook : MonoBehaviour {

    public GameObject facebookManagement;
    public string funcion;

    private bool leftApp;

	private void OnMouseDown()
    {
        // Effects are on when the pref reads 0, which is also what an unset key returns.
        if (PlayerPrefs.GetInt("_ATMI_Efectos_") == 0)
        {
            GetComponent<AudioSource>().Play();
        }
        StartCoroutine(FacebookEvent());
    }

    private IEnumerator FacebookEvent ()
    {
        GetComponent<Animation>().Play("Boton");

        // Waits 0.1 s past the press animation so the action starts after it has finished.
        yield return new WaitForSeconds(GetComponent<Animation>()["Boton"].length + 0.1f);

        if (funcion == "Share")
        {
            FBShare.ShareBrag();
            PlayerPrefs.SetInt("_ATMI_Logro1_", 1);
        }
        else
        {
            StartCoroutine(OpenFacebookPage());
        }
    }

    private IEnumerator OpenFacebookPage ()
    {
        leftApp = false;
        Application.OpenURL("fb://page/100000000000001");
        yield return new WaitForSeconds(1f);
        // A pause within the second means the app link opened. Otherwise the web page opens
        // instead. The flag is cleared before the link, so a pause before the tap does not count.
        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL("http://www.facebook.com/100000000000001");
        }
        PlayerPrefs.SetInt("_ATMI_Logro0_", 1);
    }

    private void OnApplicationPause()
    {
        leftApp = true;
    }
}
