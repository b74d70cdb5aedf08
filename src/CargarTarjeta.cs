using UnityEngine;

/// <summary>
/// Fills an element card's texts and images for elements 1 to 20.
/// </summary>
public class CargarTarjeta : MonoBehaviour {

	//Objetos por definir en el inspector
	public GameObject numeroProtonico;
	public GameObject nombreElemento;
	public GameObject grupo;
	public GameObject tipo;
	public GameObject personaje;
	public GameObject simbolo;
	public GameObject descripcion;

	//Variables estáticas
	private readonly string[] SIMBOLOS = new string[] {
		"H" ,	"He" ,	"Li", 	"Be", 	"B",
		"C",	"N",	"O",	"F",	"Ne",
		"Na",	"Mg",	"Al",	"Si",	"P",
		"S",	"Cl",	"Ar",	"K",	"Ca" };
	private readonly string[] GRUPOS = new string[] {
		"1",	"18",	"1",	"2",	"13",
		"14",	"15",	"16",	"17",	"18",
		"1",	"2",	"13",	"14",	"15",
		"16",	"17",	"18",	"1",	"2" };

	public void cambiarGraficos(int elemento) { //Cambiar los graficos de las cartas

		//Idioma, 0 = Ingles, 1 = Español
		int idioma = PlayerPrefs.GetInt("_Idioma_ATMI_");
		numeroProtonico.GetComponent<TextMesh>().text = ""+elemento; //Coloca el número del elemento

		// Elements start at 1 while the arrays and XML nodes start at 0, so element 6 uses index
		// 5.
		int[] indice = new int[]{elemento-1}; //Obtiene los datos de la XML del número del elemento
		nombreElemento.GetComponent<TextMesh>().text = XML_parser.
			obtenerInformacionNodo(indice,"nombresElementos")[idioma];
		// Only 20 entries exist, so an element above 20 goes past the end of the array.
		grupo.GetComponent<TextMesh>().text = (idioma==0?"Group : ":"Grupo : ")+GRUPOS[elemento-1];
		tipo.GetComponent<TextMesh>().text = XML_parser.
			obtenerInformacionNodo(indice,"TipoPersonajes")[idioma];
		personaje.GetComponent<SpriteRenderer>().sprite = Texture2DtoSprite(""+elemento);
		simbolo.GetComponent<SpriteRenderer>().sprite =
			InstancearSprite (SIMBOLOS [elemento - 1]);
		descripcion.GetComponent<TextMesh>().text = XML_parser.
			obtenerInformacionNodo(indice,"DescripcionPersonajes")[idioma];
	}

	private Sprite InstancearSprite(string nombre) { //Instancea la imagen con el nombre dado
		return Instantiate(Resources.Load("Símbolos/"+nombre,typeof(Sprite))) as Sprite;
	}

	private Sprite Texture2DtoSprite(string nombre) { //Carga el sprite con ese nombre
		Texture2D tex = (Texture2D) Resources.Load ("Personajes/" + nombre);
		Rect rec = new Rect (0, 0, tex.width, tex.height);
		// This first sprite is thrown away; only the second, at 10 pixels per unit, is used.
		Sprite.Create (tex, rec, new Vector2 (0, 0), 1); //"Caché" de la imagen
		return Sprite.Create (tex, rec, new Vector2 (0, 0), 10);
	}
}
