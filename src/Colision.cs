/*
 * Reports hard landings to a Revisar object: plain pieces report false at once when vertical
 * relative speed exceeds 3, while particles first play their implosion animation and report true
 * 0.1 s before it ends. Nothing is reported when no analyzer is set.
 */
using UnityEngine;
using System.Collections;

public class Colision : MonoBehaviour {

    public string nombreAnimacion;
	/// <summary>
	/// Distribucion reads and rewrites this to track which element the piece holds.
	/// </summary>
	public int numeroAtomico;
    public GameObject colissionAnalyzer;
    public bool esParticula;
    public bool esSimbolo;

    void OnCollisionEnter(Collision collision)
    {
        if (!esParticula)
        {
            if (collision.relativeVelocity.y > 3f)
            {
                if (colissionAnalyzer != null)
                {
                    colissionAnalyzer.GetComponent<Revisar>().OcurrioUnaColision(false);
                }
            }
        }
        else
        {
            if (collision.relativeVelocity.y > 3f)
            {
                StartCoroutine(AnimacionImplosion());
            }
        }                  
    }

    IEnumerator AnimacionImplosion()
    {
        GetComponent<Animation>().Play(nombreAnimacion);

        yield return new WaitForSeconds(GetComponent<Animation>()[nombreAnimacion].length - 0.1f);

        if (colissionAnalyzer != null)
        {
            colissionAnalyzer.GetComponent<Revisar>().OcurrioUnaColision(true);
        }
    }
}
