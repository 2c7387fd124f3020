// Stand-in for Unity's UI, audio, animation, rendering, input, PlayerPrefs, Social and WWW:
// state only, nothing is drawn or heard. The host sets the input.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1, minDistance = 1, dopplerLevel = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public readonly List<int> played = new List<int>();
		public void Play(int stateNameHash) { played.Add(stateNameHash); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space, F }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static int touchCount => touches.Length;
		public static bool GetKey(KeyCode key) => held.ContainsKey(key);
		public static bool GetKey(string name) => GetKey(Key(name));
		public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int f) && f == Engine.frame;

		// The host holds and releases keys by name; a key held goes down in the next frame.
		public static void SetKey(string name, bool down)
		{
			if (!down) held.Remove(Key(name));
			else if (!held.ContainsKey(Key(name))) held[Key(name)] = Engine.frame + 1;
		}

		static KeyCode Key(string name) => name switch
		{
			"up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow, "left" => KeyCode.LeftArrow,
			"right" => KeyCode.RightArrow, "space" => KeyCode.Space, "f" => KeyCode.F,
			_ => throw new ArgumentException("no key " + name),
		};

		internal static void Clear() { held.Clear(); touches = new Touch[0]; acceleration = Vector3.zero; }
	}

	// Kept in memory; a missing key reads 0.
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object>();
		public static int GetInt(string key) => stored.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => stored.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) { stored[key] = value; }
		public static void SetFloat(string key, float value) { stored[key] = value; }
	}

	// Stand-in for the leaderboard service: a local user that is always signed in.
	public static class Social
	{
		public static ILocalUser localUser { get; } = new GameCenterPlatform();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!GameCenterPlatform.scores.TryGetValue(board, out long best) || score > best) GameCenterPlatform.scores[board] = score;
			Debug.Log("Leaderboard " + board + ": " + score + " reported");
			callback(true);
		}

		public static void ShowAchievementsUI() { Debug.Log("Opens the achievements screen"); }
		public static void ShowLeaderboardUI() { Debug.Log("Opens the leaderboard screen"); }
	}

	// A real HTTP GET through .NET's HttpClient (which honours HTTP_PROXY), done when it is made;
	// error is null on success, else the reason.
	public class WWW
	{
		public string error;

		public WWW(string url)
		{
			try
			{
				using var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				using var response = client.GetAsync(url).Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Button : Behaviour { public bool interactable = true; }

	public class RawImage : Behaviour
	{
		public Texture texture;
		public RectTransform rectTransform => transform as RectTransform;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static readonly EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(System.Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Stand-in for the platform's sign-in and leaderboards: the best score is kept per board.
	public class GameCenterPlatform : ILocalUser
	{
		public static readonly System.Collections.Generic.Dictionary<string, long> scores = new System.Collections.Generic.Dictionary<string, long>();
		public void Authenticate(System.Action<bool> callback) { callback(true); }
	}
}
