using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as play/ does (a fresh engine world, "Splash", then "main") and drives
// it through play/'s commands; no test may leave an exception printed.
public partial class GameTests : IDisposable
{
	public GameTests() { Host.Start(); }
	public void Dispose() { Assert.Empty(Engine.errors); }

	static void Do(params string[] lines) { foreach (string line in lines) Host.Do(line); }
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static string Text(string name) => Find<Text>(name).text;
	static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	static Rigidbody Car => GameObject.FindWithTag("car").GetComponent<Rigidbody>();
	static Drive Drive => Car.GetComponent<Drive>();
	static float Speed => Car.velocity.magnitude;

	// From the garage through the countdown into the race, in the given mode.
	static void Race(int mode = 1)
	{
		PlayerPrefs.SetInt("PlayerMode", mode);
		Do("click SelectCar.getPlayHit", "wait 3.2");
	}

	static GameObject Put(GameObject original, float x, float z) => Object.Instantiate(original, new Vector3(x, 6, z), Quaternion.identity);

	[Fact]
	public void Job14_SoundManagerIsKeptAndEngineFollowsSpeed()
	{
		BGSound sound = Find<BGSound>("forSound");
		Do("click SelectCar.getPlayHit", "wait 3.2", "hold up", "wait 2");
		Assert.Same(sound, Find<BGSound>("forSound"));
		Assert.Single(Object.FindObjectsOfType(typeof(BGSound)));
		float speed = GameObject.FindWithTag("car").GetComponent<Rigidbody>().velocity.magnitude;
		Assert.InRange(sound.CurentSpeed, 150, speed);
		Assert.True(sound.LowAcc.isPlaying && sound.HighDicc.isPlaying);
		Assert.Equal(1, sound.LowAcc.dopplerLevel);
		Assert.Equal(sound.CurentSpeed / 600 * 5, sound.LowDicc.pitch, 0.02);
		Assert.Equal(sound.CurentSpeed / 600, sound.HighAcc.volume, 0.01);
		Assert.Equal(1 - sound.CurentSpeed / 600, sound.HighDicc.volume, 0.01);
		Assert.Equal(0.9f, sound.LowAcc.volume);
		Do("click Drive.pushAlert");
		Assert.False(sound.LowAcc.isPlaying);
		Assert.Equal(0, sound.LowAcc.dopplerLevel);
	}
}
