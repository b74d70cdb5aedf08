using UnityEngine;
using System.Xml;

/// <summary>
/// Reads the game's texts from the XML files under Resources/XML. Each text node has one child per
/// language: English at [0] and Spanish at [1].
/// </summary>
public static class XML_parser {

	/// <summary>
	/// Follows the indexes from the root, one child per step, and returns the texts of that node's
	/// children.
	/// </summary>
	public static string[] obtenerInformacionNodo(int[] indices, string nombreXml){
		XmlNode nodo = CargarRaiz (nombreXml);
		foreach (int indice in indices) {
			nodo = nodo.SelectNodes ("*") [indice];
		}
		return Textos (nodo.SelectNodes ("*"));
	}

	/// <summary>
	/// Returns the texts of every node at that depth below the root; depth 1 is the root's children.
	/// </summary>
	public static string[] ObtenerListaNodo(int profundidad, string nombreXml){
		string ruta = "*";
		for (int i = 1; i < profundidad; i++) {
			ruta += "/*";
		}
		return Textos (CargarRaiz (nombreXml).SelectNodes (ruta));
	}

	private static XmlNode CargarRaiz(string nombreXml){
		TextAsset archivo = Resources.Load ("XML/" + nombreXml, typeof(TextAsset)) as TextAsset;
		XmlDocument documento = new XmlDocument ();
		documento.LoadXml (archivo.text);
		return documento.DocumentElement;
	}

	private static string[] Textos(XmlNodeList nodos){
		string[] textos = new string[nodos.Count];
		for (int i = 0; i < nodos.Count; i++) {
			textos [i] = nodos [i].InnerText.Trim ();
		}
		return textos;
	}
}
