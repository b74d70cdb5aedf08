using UnityEngine;
using Billing;

/// <summary>
/// Proton store on the camera object: each pack asks the app store for its product and adds the
/// protons only when the store answers that the purchase was paid.
/// </summary>
public class Tienda : MonoBehaviour {

	public void Buy10Protons(){
		Comprar ("protones_10", 10);
	}

	public void Buy50Protons(){
		Comprar ("protones_50", 50);
	}

	public void Buy100Protons(){
		Comprar ("protones_100", 100);
	}

	public void Buy300Protons(){
		Comprar ("protones_300", 300);
	}

	public void Buy500Protons(){
		Comprar ("protones_500", 500);
	}

	private void Comprar(string producto, int protones){
		AppStore.Purchase (producto, delegate(bool pagado) {
			if (pagado) {
				PlayerPrefs.SetInt ("_Protones_ATMI_", PlayerPrefs.GetInt ("_Protones_ATMI_") + protones);
				PlayerPrefs.Save ();
			}
		});
	}
}
