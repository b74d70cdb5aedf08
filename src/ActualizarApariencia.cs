/*
 * Sets a character's texture and its element-symbol sprite for a given atomic number, choosing
 * between the symbol art and a character picture, and frees any texture it copied out of an atlas
 * on the previous call.
 */
using UnityEngine;

public class ActualizarApariencia : MonoBehaviour {

    public GameObject personaje;
    public GameObject simbolo;
    // Texture copied from an atlas by the last call; it is freed when the next call replaces it.
    private Texture2D texturaCopiada;

    /// <summary>
    /// The index equals the atomic number: 0 holds a non-element entry, 1 is H and 20 is Ca.
    /// </summary>
    private readonly string[] ELEMENTOS = { "Super", "H", "He", "Li", "Be", "B",
										"C", "N", "O", "F", "Ne", "Na", "Mg", "Al",
										"Si", "P", "S", "Cl", "Ar", "K", "Ca"};

    public void Actualizar (int numeroAtomico, bool turno)
    {
        Texture texturaPersonaje;
        Sprite simboloSprite = Resources.Load("Símbolos/" + ELEMENTOS[numeroAtomico], typeof(Sprite)) as Sprite;
        if (texturaCopiada != null)
            Destroy(texturaCopiada);
        texturaCopiada = null;
        // With turno and a real element, the character wears the symbol art; number 0 or turno
        // false loads the character picture instead.
        if (turno && numeroAtomico > 0)
        {
            texturaPersonaje = textureFromSprite(simboloSprite);
            // Only a copy differs from the atlas texture, so only copies are kept for later
            // destruction.
            if (texturaPersonaje != simboloSprite.texture)
                texturaCopiada = (Texture2D)texturaPersonaje;
        }
        else
        {
            texturaPersonaje = (Texture)Resources.Load("Personajes/" + numeroAtomico);
        }
               
        personaje.GetComponent<Renderer>().material.mainTexture = texturaPersonaje;
        simbolo.GetComponent<SpriteRenderer>().sprite = simboloSprite;
    }

    public static Texture2D textureFromSprite(Sprite sprite)
    {
        // Only the width is compared: a 64-wide sprite in a 256-wide atlas gets its region copied
        // into a new 64-wide texture.
        if (sprite.rect.width != sprite.texture.width)
        {
            Texture2D newTexture = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                         (int)sprite.textureRect.y,
                                                         (int)sprite.textureRect.width,
                                                         (int)sprite.textureRect.height);
            newTexture.SetPixels(newColors);
            newTexture.Apply();
            return newTexture;
        }
        else
            return sprite.texture;
    }

}
