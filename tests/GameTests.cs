using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as play/ does (a fresh engine world, "Splash", then "main") and drives
// it through play/'s commands; no test may leave an exception printed.
public class GameTests : IDisposable
{
	public GameTests() { Host.Start(); }
	public void Dispose() { Assert.Empty(Engine.errors); }

	static void Do(params string[] lines) { foreach (string line in lines) Host.Do(line); }
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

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
