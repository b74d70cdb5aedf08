/*
 * Keeps a running score, seeded from a saved string, and animates its text counting up to each new
 * total over 50 frames.
 */
using UnityEngine;

public class AumentarPuntaje : MonoBehaviour {

    private int puntajeActual;

    private bool contabilizarPuntaje;
    private float puntajePorCuadro;
    private int cuadro;
	
    void Start()
    {
        if (PlayerPrefs.GetString("_ATMI_PuntajeTemporal_") != string.Empty)
        {
            puntajeActual = int.Parse(PlayerPrefs.GetString("_ATMI_PuntajeTemporal_"));
        }
    }

    public void CambiarPuntaje (int puntaje)
    {
        if (puntaje > 0)
        {
            // Example: a total of 100 plus 50 gives 1 per frame, so frame 1 shows 100 + 1 = 101
            // and frame 50 shows 150.
            puntajePorCuadro = puntaje / 50.0f;
            contabilizarPuntaje = true;
            puntajeActual += puntaje;
        }
    }

	void Update () {

        if (contabilizarPuntaje)
        {
            cuadro++;
            GetComponent<TextMesh>().text = ((int)(puntajeActual - puntajePorCuadro * 50) + Mathf.RoundToInt(puntajePorCuadro * cuadro)).ToString();
            if (cuadro == 50)
            {
                // The final frame writes the exact total, dropping any rounding error.
                GetComponent<TextMesh>().text = puntajeActual.ToString();
                contabilizarPuntaje = false;
                cuadro = 0;
            }            
        }	
	}
}
