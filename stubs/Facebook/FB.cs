// Stand-in for the Facebook SDK and its service (namespace Facebook.Unity): an in-memory service
// with one account that the host (the example or a test) sets. It calls no network. Login succeeds
// only when an account is set, else it is cancelled; posted scores are stored and the score lists
// are built from them; a share or an app event is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public static class FB
	{
		private static string account;
		private static string[] friends = new string[0];
		private static readonly HashSet<string> granted = new HashSet<string>();
		private static readonly Dictionary<string, int> posted = new Dictionary<string, int>();

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static IEnumerable<string> Permissions { get { return granted; } }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		/// <summary>Logs in asking for those permissions; the callback gets whether it succeeded.</summary>
		public static void LogIn(IEnumerable<string> permissions, Action<bool> callback)
		{
			IsLoggedIn = account != null;
			if (IsLoggedIn) granted.UnionWith(permissions);
			callback(IsLoggedIn);
		}

		public static void LogAppEvent(string eventName) { Console.WriteLine("Facebook app event: " + eventName); }

		public static void ShareLink(string url, string title, string description)
		{
			Console.WriteLine("Facebook share: " + title + " - " + description + " (" + url + ")");
		}

		/// <summary>
		/// The graph: "/me", "/me/friends", "/me/invitable_friends", "/app/scores" and "/me/scores";
		/// with form data, "/me/scores" posts {"score"}. Errors come back under "error".
		/// </summary>
		public static void API(string path, Dictionary<string, string> form, Action<Dictionary<string, object>> callback)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			IEnumerable<string> players = friends.Where(posted.ContainsKey);
			if (!IsLoggedIn) result["error"] = "not logged in";
			else if (form != null && path == "/me/scores" && granted.Contains("publish_actions"))
			{
				posted[account] = int.Parse(form["score"]);
				result["success"] = true;
			}
			else if (form != null) result["error"] = "cannot post to " + path;
			else if (path == "/me") result["first_name"] = account.Split(' ')[0];
			else if (path == "/me/friends") result["data"] = Users(players);
			else if (path == "/me/invitable_friends") result["data"] = Users(friends.Except(players));
			else if (path == "/app/scores") result["data"] = Scores(players.Append(account));
			else if (path == "/me/scores") result["data"] = Scores(new[] { account });
			else result["error"] = "unknown path " + path;
			if (callback != null) callback(result);
		}

		private static List<object> Users(IEnumerable<string> names)
		{
			return names.Select(n => (object)new Dictionary<string, object> { { "name", n } }).ToList();
		}

		private static List<object> Scores(IEnumerable<string> names)
		{
			return names.Where(posted.ContainsKey).OrderByDescending(n => posted[n])
				.Select(n => (object)new Dictionary<string, object> { { "user", new Dictionary<string, object> { { "name", n } } }, { "score", posted[n] } })
				.ToList();
		}

		/// <summary>Host side: the player's account (full name) and friends; logs out.</summary>
		public static void SetAccount(string fullName, params string[] friendNames)
		{
			account = fullName;
			friends = friendNames;
			IsLoggedIn = false;
			granted.Clear();
		}

		/// <summary>Host side: another user of the app (a friend) posts a score.</summary>
		public static void PostScoreAs(string fullName, int score) { posted[fullName] = score; }

		internal static void Reset()
		{
			SetAccount(null);
			posted.Clear();
			IsInitialized = false;
		}
	}
}
