// The host's side of the engine stand-in (not an engine API): what a player and the engine's
// loader would do. It registers scenes and prefabs, steps frames or runs for a time, presses,
// drags and releases an object at screen points, presses Escape, and pauses or resumes the app.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static IReadOnlyList<Exception> Errors { get { return Engine.errors; } }

		/// <summary>Back to an empty engine: no objects, scenes, prefabs or PlayerPrefs; services reset.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Facebook.Unity.FB.Reset();
			Billing.AppStore.answerPaid = false;
		}

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		/// <summary>A prefab for Resources.Load, e.g. "Prefabs/Ficha"; built once, outside the scene.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.prefabBuilders[path.ToLowerInvariant()] = build; }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		/// <summary>Runs frames for that many seconds of game time (scaled by Time.timeScale).</summary>
		public static void Run(float seconds)
		{
			double end = Engine.time + seconds;
			while (Engine.time < end) Engine.Frame();
		}

		/// <summary>Runs frames until done() holds or the game time runs out; returns done().</summary>
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			double end = Engine.time + seconds;
			while (!done() && Engine.time < end) Engine.Frame();
			return done();
		}

		/// <summary>Presses the object at a screen point; it gets OnMouseDown, then OnMouseDrag each frame while held.</summary>
		public static void Press(GameObject target, float x, float y)
		{
			Engine.pressed = target;
			Engine.mouseDown = true;
			Input.mousePosition = new Vector3(x, y, 0);
			Engine.Frame();
		}

		public static void Drag(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Engine.Frame();
		}

		public static void Release(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Engine.mouseUp = true;
			Engine.Frame();
		}

		public static void Click(GameObject target)
		{
			Press(target, 0, 0);
			Release(0, 0);
		}

		public static void PressEscape()
		{
			Input.escapeFrame = Engine.frame + 1;
			Engine.Frame();
		}

		public static void Pause() { Engine.SendToScene("OnApplicationPause", true); }

		public static void Resume() { Engine.SendToScene("OnApplicationPause", false); }
	}
}
