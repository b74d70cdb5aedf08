/*
 * Runs combination progress: it tracks the highest element reached, grants one-time achievements
 * and proton rewards in PlayerPrefs, shows achievement and element-symbol sprites, and deals
 * characters. NuevosPersonajes moves the two waiting characters onto the pieces in play and deals
 * new random ones, whose range grows with maximoNumero. Achievement keys, reward sprites and
 * symbol art are all derived from numbers, so the offsets below must stay in step.
 */
using UnityEngine;
using System.Collections;

public class Distribucion : MonoBehaviour {

    /// <summary>
    /// Highest element combined this session; Start resets it to 1, and it bounds the numbers
    /// dealt.
    /// </summary>
    public int maximoNumero;
    public GameObject primerPersonaje;
    public GameObject segundoPersonaje;
    public GameObject simbolo;
    public GameObject simboloAnt;
    public GameObject logro;
    private readonly string[] ELEMENTOS = {"H", "He", "Li", "Be", "B",
										"C", "N", "O", "F", "Ne", "Na", "Mg", "Al",
										"Si", "P", "S", "Cl", "Ar", "K", "Ca"};

    private void Start()
    {
        // The first start grants achievement 9, one proton and one unlocked character.
        if (PlayerPrefs.GetInt("_ATMI_Logro9_") == 0)
        {
            PlayerPrefs.SetInt("_ATMI_Logro9_", 1);
            PlayerPrefs.SetInt("_Protones_ATMI_", PlayerPrefs.GetInt("_Protones_ATMI_") + 1);
            PlayerPrefs.SetInt("_PersonajesDes_ATMI_", 1);
            PlayerPrefs.Save();
        }
        maximoNumero = 1;
    }

    public void NuevaCombinacion (int numeroCombinacion, int puntaje) {
        
        //NUEVA COMBINACION
        if (numeroCombinacion > maximoNumero)
        {
            //Actualizando logro
            string key = "_ATMI_Logro" + (numeroCombinacion + 8).ToString() + "_";
            // Example for a new best of 4: key _ATMI_Logro12_, 4 / 2 = 2 protons, sprite D13; each
            // key pays only once.
            if (PlayerPrefs.GetInt(key) == 0)
            {
                int protones = numeroCombinacion / 2;
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.SetInt("_Protones_ATMI_", PlayerPrefs.GetInt("_Protones_ATMI_") + protones);
                PlayerPrefs.SetInt("_PersonajesDes_ATMI_", numeroCombinacion);
                PlayerPrefs.Save();
                Sprite spriteLogro = Object.Instantiate(Resources.Load("Logros/Des/D" + (numeroCombinacion + 9).ToString(), typeof(Sprite))) as Sprite;
                logro.GetComponent<SpriteRenderer>().sprite = spriteLogro;
                logro.GetComponent<DesVanecer>().Desvanecido = false;
                logro.GetComponent<Animation>().Play("Aparecer");
                // Only this branch schedules the automatic hide after four seconds.
                StartCoroutine(rutinaLogro());
            }

            maximoNumero = numeroCombinacion;
            // Raises the saved unlock count to the new best when it is lower.
            if (PlayerPrefs.GetInt("_PersonajesDes_ATMI_") <= maximoNumero)
            {
                PlayerPrefs.SetInt("_PersonajesDes_ATMI_", maximoNumero);
            }
            // ELEMENTOS starts at H, so index n-2 is element n-1 and index n-1 is element n; for
            // n=4 that gives Li, then Be.
            int idxAntecesor = (numeroCombinacion - 2 < 0 ? 0 : numeroCombinacion - 2);
            simboloAnt.GetComponent<SpriteRenderer>().sprite = Resources.Load("Símbolos/" + ELEMENTOS[idxAntecesor], typeof(Sprite)) as Sprite;
            simbolo.GetComponent<SpriteRenderer>().sprite = Resources.Load("Símbolos/" + ELEMENTOS[idxAntecesor + 1], typeof(Sprite)) as Sprite;
            simbolo.GetComponent<Animation>().Play("NuevoElemento");
            simbolo.GetComponent<SimboloATarjeta>().numeroElemento = numeroCombinacion;
            simboloAnt.GetComponent<SimboloATarjeta>().numeroElemento = numeroCombinacion - 1;
        }
        else
        {
            //ACTUALIZANDO LOGRO
            int recompensa = puntaje >= 1800 ? 6 : puntaje / 300;
            // A score of 950 gives 950 / 300 = 3: key _ATMI_Logro5_, 4 protons, sprite D6; 1800 or
            // more caps at 6, so keys run from Logro2 to Logro8.
            string key = "_ATMI_Logro" + (recompensa + 2).ToString() + "_";
            if (PlayerPrefs.GetInt(key) == 0)
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.SetInt("_Protones_ATMI_", PlayerPrefs.GetInt("_Protones_ATMI_") + (recompensa + 1));
                PlayerPrefs.Save();
                Sprite spriteLogro = Object.Instantiate(Resources.Load("Logros/Des/D" + (recompensa + 3).ToString(), typeof(Sprite))) as Sprite;
                logro.GetComponent<SpriteRenderer>().sprite = spriteLogro;
                logro.GetComponent<DesVanecer>().Desvanecido = false;
                logro.GetComponent<Animation>().Play("Aparecer");
            }           
        }       
	}

    IEnumerator rutinaLogro()
    {
        yield return new WaitForSeconds(4f);
        // Skips hiding when something else has already set Desvanecido.
        if (!logro.GetComponent<DesVanecer>().Desvanecido)
        {
            logro.GetComponent<DesVanecer>().Desvanecido = true;
            logro.GetComponent<Animation>().Play("DesAparecer");
        }
    }

    public void NuevosPersonajes (GameObject personaje1, GameObject personaje2, bool turno)
    {
        // With turno, Random.Range(0, 10) makes the second character show its symbol about one
        // time in ten.
        bool esElemento = turno && 0 == Random.Range(0, 10);
        // The waiting characters' numbers are copied onto the pieces before new ones are drawn, so
        // this order must hold.
        personaje1.GetComponent<ActualizarApariencia>().Actualizar(primerPersonaje.GetComponent<Colision>().numeroAtomico, turno);
        personaje2.GetComponent<ActualizarApariencia>().Actualizar(segundoPersonaje.GetComponent<Colision>().numeroAtomico, esElemento);
        personaje1.GetComponent<Colision>().numeroAtomico = primerPersonaje.GetComponent<Colision>().numeroAtomico;
        personaje1.GetComponent<Colision>().esSimbolo = turno;
        personaje2.GetComponent<Colision>().numeroAtomico = segundoPersonaje.GetComponent<Colision>().numeroAtomico;
        personaje2.GetComponent<Colision>().esSimbolo = esElemento;

        int numeroAleatorio1 = CalculoAleatorio();
        int numeroAleatorio2 = CalculoAleatorio();
        Texture texturaPersonaje = (Texture)Resources.Load("Personajes/" + numeroAleatorio1);
        primerPersonaje.GetComponent<Renderer>().material.mainTexture = texturaPersonaje;
        texturaPersonaje = (Texture)Resources.Load("Personajes/" + numeroAleatorio2);
        segundoPersonaje.GetComponent<Renderer>().material.mainTexture = texturaPersonaje;

        primerPersonaje.GetComponent<Colision>().numeroAtomico = numeroAleatorio1;
        segundoPersonaje.GetComponent<Colision>().numeroAtomico = numeroAleatorio2;
    }

    private int CalculoAleatorio()
    {
        string key = "_ATMI_Logro29_";
        // Passing element 10 grants achievement 29 once, with five protons.
        if (PlayerPrefs.GetInt(key) == 0 && maximoNumero > 10)
        {
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.SetInt("_Protones_ATMI_", PlayerPrefs.GetInt("_Protones_ATMI_") + 5);
            PlayerPrefs.Save();
        }

        // The integer range excludes its upper bound: a best of 3 deals 1 to 3, while above 10 it
        // deals 0 to the best, where 0 is the non-element entry in ActualizarApariencia.
        return Random.Range((maximoNumero > 10) ? 0 : 1, maximoNumero + 1);
    }
}
