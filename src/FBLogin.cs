using System;
using System.Linq;
using Facebook.Unity;

/// <summary>
/// Facebook login: read permissions first, publish permission afterwards. Each callback runs once
/// the SDK answers, whether the login succeeded or not.
/// </summary>
public static class FBLogin {

	public static bool HavePublishActions {
		get { return FB.IsLoggedIn && FB.Permissions.Contains ("publish_actions"); }
	}

	public static void PromptForLogin(Action alTerminar){
		FB.LogIn (new string[]{"public_profile", "user_friends"}, delegate(bool exito) {
			alTerminar ();
		});
	}

	public static void PromptForPublish(Action alTerminar){
		FB.LogIn (new string[]{"publish_actions"}, delegate(bool exito) {
			alTerminar ();
		});
	}
}
