// Stand-in for the local notification plugin: nothing reaches a device; each scheduled
// notification is kept by id (a later one with the same id replaces it) and logged.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

	public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		scheduled[id] = title + ": " + message + ", in " + delay + " s, then every " + timeout + " s";
		Debug.Log("Notification " + id + " scheduled: " + scheduled[id]);
	}
}
