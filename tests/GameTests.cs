/*
 * Tests the game from start to finish by running host commands and then checking objects, prefs
 * and text. The constructor builds a fresh world for each test, and Dispose fails the test if the
 * engine logged any error. Helpers find components by object name, read private fields by
 * reflection, and capture console output by swapping Console.Out. PlayerPrefs, Input, the
 * leaderboard scores and HttpClient.DefaultProxy are static, so tests run one at a time and set
 * the prefs they depend on before acting. Job07 puts the proxy it changes back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as play/ does (a fresh engine world, "Splash", then "main") and drives
// it through play/'s commands; no test may leave an exception printed.
public partial class GameTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so Host.Start runs before every test and no scene
	/// or object carries over from the previous one.
	/// </summary>
	public GameTests() { Host.Start(); }
	/// <summary>
	/// Runs after every test, whether it passed or failed, so an error the engine recorded fails
	/// the test even when all its asserts held.
	/// </summary>
	public void Dispose() { Assert.Empty(Engine.errors); }

	static void Do(params string[] lines) { foreach (string line in lines) Host.Do(line); }
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static string Text(string name) => Find<Text>(name).text;
	/// <summary>
	/// Searches only the runtime type for an instance field of any visibility. If nothing matches
	/// it returns null, and Field then throws. A private field declared on a base class is not
	/// found.
	/// </summary>
	static FieldInfo Member(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	static T Field<T>(object o, string name) => (T)Member(o, name).GetValue(o);
	/// <summary>
	/// These look the object up by name on every read, so after a scene load they return whichever
	/// object now has that name.
	/// </summary>
	static SelectCar Garage => Find<SelectCar>("SelectCar");
	static BGSound Sound => Find<BGSound>("forSound");
	static GoogleMobileAdsDemoScript Ads => Find<GoogleMobileAdsDemoScript>("forADD");

	// What the game prints while the commands run.
	static string Output(params string[] lines)
	{
		// The old writer is restored in finally, so a command that throws cannot leave later tests
		// writing into this buffer.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Do(lines); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
	/// <summary>
	/// Looked up on every read, because reloading the race replaces the car.
	/// </summary>
	static Rigidbody Car => GameObject.FindWithTag("car").GetComponent<Rigidbody>();
	static Drive Drive => Car.GetComponent<Drive>();
	/// <summary>
	/// The length of the whole velocity, so sideways motion counts too.
	/// </summary>
	static float Speed => Car.velocity.magnitude;

	// From the garage through the countdown into the race, in the given mode.
	static void Race(int mode = 1)
	{
		// The mode is stored before the click so the race starts in it. Waiting 3.2 s outlasts the
		// three-second countdown that Job15 times.
		PlayerPrefs.SetInt("PlayerMode", mode);
		Do("click SelectCar.getPlayHit", "wait 3.2");
	}

	/// <summary>
	/// y = 6 is the height at which these tests place the player car and anything meant to meet it.
	/// </summary>
	static GameObject Put(GameObject original, float x, float z) => Object.Instantiate(original, new Vector3(x, 6, z), Quaternion.identity);

	// Each unlock opens the shop's dialog at its price, and the back button closes it.
	static void OpenAndClose(Canvas dialog, string back, float[] prices, params string[] unlocks)
	{
		// prices[i] is the price expected for unlocks[i], so the two arrays must line up. Each
		// dialog must be closed before the next unlock is clicked.
		for (int i = 0; i < unlocks.Length; i++)
		{
			Do("click SelectCar.unlock" + unlocks[i]);
			Assert.True(dialog.enabled);
			Assert.Equal(prices[i], Garage.cutPrice);
			Do("click SelectCar." + back);
			Assert.False(dialog.enabled);
		}
	}

	[Fact]
	public void Job01_GarageOpensWithMenuMusicFiguresAndCarZero()
	{
		// 1234.6 shows as "1235" and 99.4 as "99". Setting c2 to 1 marks yellow as bought, so its
		// lock stays hidden.
		PlayerPrefs.SetFloat("highScore", 1234.6f);
		PlayerPrefs.SetFloat("TotalMoney", 99.4f);
		PlayerPrefs.SetInt("c2", 1);
		// The race music is started first, so the reload of main can be seen to replace it with
		// the menu music.
		Sound.playAreaPlay();
		Do("click SelectCar.getRightHit", "load main");
		Assert.True(Sound.sound1.isPlaying && !Sound.playarea.isPlaying);
		Assert.Equal("1235", Text("fullscore"));
		Assert.Equal("99", Text("fullMoney"));
		Assert.Equal(new[] { true, false, false, false, false }, Garage.GOList.Select(c => c.active));
		Assert.Equal(0, PlayerPrefs.GetInt("carSelected111"));
		Assert.False(Garage.yellowColorUnlock.enabled || Garage.lock1.enabled);
		Assert.True(Garage.redColorUnlock.enabled);
		Assert.Contains("heloo", LocalNotification.scheduled[3]);
		Assert.True(Ads.banner);
	}

	[Fact]
	public void Job02_BrowsingWrapsAtBothEndsShowingTheLockOfACarNotBought()
	{
		// Pressing left on car 0 wraps to car 4. That car is not bought, so its lock and price
		// show. Pressing right on 4 wraps back to 0.
		Do("click SelectCar.getLeftHit");
		Assert.True(Garage.GOList[4].active && Garage.lock4.enabled && Garage.carprice4.enabled);
		Assert.Single(Garage.GOList, c => c.active);
		Assert.Equal(4, PlayerPrefs.GetInt("carSelected111"));
		Assert.True(Sound.BTSound.isPlaying);
		Do("click SelectCar.getRightHit");
		Assert.True(Garage.GOList[0].active && !Garage.lock4.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("carSelected111"));
		// Car 1 is marked as bought before the key press, so its lock stays hidden. A held right
		// arrow does the same as the right button.
		PlayerPrefs.SetInt("unlockedCar1", 1);
		Do("hold right", "release right");
		Assert.True(Garage.GOList[1].active && !Garage.lock1.enabled);
		Assert.Single(Garage.GOList, c => c.active);
	}

	[Fact]
	public void Job03_ColourShopChargesOnlyWhenTheCoinsSuffice()
	{
		OpenAndClose(Garage.alert, "noBack", new float[] { 1000, 1200, 1500, 1800, 2100 }, "Red", "Yellow", "Lightgreen", "Pink", "Sky");
		// 1500 covers yellow at 1200 and leaves 300. Sky costs 2100, so its confirm closes the
		// dialog and changes neither the money nor c5.
		PlayerPrefs.SetFloat("TotalMoney", 1500);
		Do("click SelectCar.unlockYellow", "click SelectCar.yescutMoney");
		Assert.Equal(300, PlayerPrefs.GetFloat("TotalMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("c2"));
		Assert.False(Garage.yellowColorUnlock.enabled || Garage.alert.enabled);
		Do("click SelectCar.unlockSky", "click SelectCar.yescutMoney");
		Assert.Equal(300, PlayerPrefs.GetFloat("TotalMoney"));
		Assert.Equal(0, PlayerPrefs.GetInt("c5"));
		Assert.True(Garage.skyColorUnlock.enabled && !Garage.alert.enabled);
	}

	[Fact]
	public void Job04_CarShopUnlocksACarOnlyWhenTheCoinsSuffice()
	{
		OpenAndClose(Garage.alert1, "noBackCar", new float[] { 2000, 3000, 4000, 4500 }, "FirstCar", "SecondCar", "ThirdCar", "ForthCar");
		// 5000 minus 3000 for the second car leaves 2000. That is below the 4500 for the fourth
		// car, so the fourth car stays locked.
		PlayerPrefs.SetFloat("TotalMoney", 5000);
		Do("click SelectCar.getRightHit", "click SelectCar.getRightHit");
		Assert.True(Garage.lock2.enabled);
		Do("click SelectCar.unlockSecondCar", "click SelectCar.yesCutCarMoney");
		Assert.Equal(2000, PlayerPrefs.GetFloat("TotalMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedCar2"));
		Assert.False(Garage.lock2.enabled || Garage.carprice2.enabled || Garage.alert1.enabled);
		Do("click SelectCar.unlockForthCar", "click SelectCar.yesCutCarMoney");
		Assert.Equal(2000, PlayerPrefs.GetFloat("TotalMoney"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedCar4"));
		Assert.False(Garage.alert1.enabled);
	}

	[Fact]
	public void Job05_PlayStartsTheRaceExceptOnALockedCar()
	{
		// Car 1 is not bought, so play keeps the garage open. Back on car 0, play loads the race
		// and shows an interstitial ad.
		Do("click SelectCar.getRightHit", "click SelectCar.getPlayHit");
		Assert.Equal("main", Application.loadedLevelName);
		Do("click SelectCar.getLeftHit", "click SelectCar.getPlayHit");
		Assert.Equal("PlayArea", Application.loadedLevelName);
		Assert.Equal("1", Car.gameObject.name);
		Assert.Equal("interstitial", Ads.shown[^1]);
	}

	[Fact]
	public void Job06_ShowcaseCarSpinsAndTurnsByDragging()
	{
		GameObject car = Garage.GOList[0];
		float yaw = car.transform.eulerAngles.y;
		Do("wait 0.1");
		Assert.Equal(yaw + 5, car.transform.eulerAngles.y, 0.01);
		// The idle spin turns the car 5 degrees in 0.1 s, and a touch stops it. Dragging 100 px
		// right turns the car back 1.8 degrees, and dragging on to 50 brings it to the starting
		// yaw. Releasing lets the spin resume.
		Do("touch began 100 100");
		yaw = car.transform.eulerAngles.y;
		Assert.False(car.GetComponent<carRotation>().rotate);
		Do("touch moved 200 100");
		Assert.Equal(yaw - 1.8f, car.transform.eulerAngles.y, 0.01);
		Do("touch moved 50 100");
		Assert.Equal(yaw, car.transform.eulerAngles.y, 0.01);
		Do("touch ended 50 100", "wait 0.1");
		Assert.True(car.GetComponent<carRotation>().rotate);
		Assert.Equal(yaw + 6, car.transform.eulerAngles.y, 0.01);
	}

	[Fact]
	public void Job07_FreeCoinsNeedTheInternet()
	{
		Race();
		Do("click Drive.pushAlert", "click Drive.OnGarageClick");
		freecoin coins = Find<freecoin>("freecoin");
		// The first listener only reserves a free port and is stopped at once. A proxy pointing at
		// that port refuses every connection, so each request made during the first click fails.
		var closed = new TcpListener(IPAddress.Loopback, 0);
		var server = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		server.Start();
		var nowhere = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
		closed.Stop();
		IWebProxy proxy = HttpClient.DefaultProxy;
		try
		{
			// The request builds a new HttpClient each time, so changing the default proxy affects
			// the next click.
			HttpClient.DefaultProxy = nowhere;
			Do("click freecoin.ppp");
			Assert.True(coins.nointernet.enabled);
			Assert.Equal(0, PlayerPrefs.GetFloat("TotalMoney"));
			Do("click freecoin.okok");
			Assert.False(coins.nointernet.enabled);
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
			// The fake proxy skips the request headers up to the blank line and answers 200 with
			// an empty body. server.Stop in finally makes AcceptTcpClient throw, which ends this
			// loop.
			Task.Run(() =>
			{
				while (true)
				{
					using TcpClient client = server.AcceptTcpClient();
					using var reader = new StreamReader(client.GetStream());
					while (reader.ReadLine() != "") { }
					client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
				}
			});
			// Together the two clicks are expected to add 100 coins and show a rewarded video. The
			// button stays disabled until 10 s have passed.
			Do("click freecoin.ppp", "click freecoin.ppp");
			Assert.Equal(100, PlayerPrefs.GetFloat("TotalMoney"));
			Assert.Equal("rewarded video", Ads.shown[^1]);
			Assert.False(coins.nointernet.enabled || coins.coinnn.interactable);
			Do("wait 10");
			Assert.True(coins.coinnn.interactable);
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
			server.Stop();
		}
	}

	[Fact]
	public void Job08_LeaderboardGetsTheWholeHighScore()
	{
		// 321.7 reaches the board as 321, so the score is cut down, not rounded.
		PlayerPrefs.SetFloat("highScore", 321.7f);
		string output = Output("click PostScore.OnScoreSubmit", "click PostScore.OnShowAchievement", "click PostScore.OnShowLeaderBoard");
		Assert.Equal(321, GameCenterPlatform.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Contains("achievements screen", output);
		Assert.Contains("leaderboard screen", output);
	}

	[Fact]
	public void Job09_PrivacyPolicyOpensItsAddress()
	{
		Assert.Contains("Open URL: http://privacy.example/Games_Privacy_policy.php", Output("click SelectCar.PrivacyPolicyClick"));
	}

	[Fact]
	public void Job10_ButtonScalesByTheSmallerRatioOfItsParent()
	{
		BTScale button = Find<BTScale>("BT_Play");
		Assert.Equal(360, button.GetComponent<RectTransform>().sizeDelta.x, 0.01);
		Assert.Equal(144, button.GetComponent<RectTransform>().sizeDelta.y, 0.01);
		// With the parent at 1032 by 1200, the button is expected to be 200 wide after a short
		// wait.
		button.parentsize.sizeDelta = new Vector2(1032, 1200);
		Do("wait 0.02");
		Assert.Equal(200, button.GetComponent<RectTransform>().sizeDelta.x, 0.01);
	}

	[Fact]
	public void Job11_CarChooseShowsTheBannerAndMovesOn()
	{
		// Two banner requests have been made by the time main shows. NextScene stores control = 1.
		Assert.Equal(2, Ads.shown.Count(ad => ad == "banner"));
		Do("click CarChoose.NextScene");
		Assert.Equal("LOCATION", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("control"));
		Do("load main", "click CarChoose.PrevScene");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void Job12_ModeMenuSavesTheModeAndLoadsTheRace()
	{
		Do("load LOCATION");
		// Clearing the flag shows that the banner comes back between 0.4 s and 0.6 s after
		// LOCATION loads.
		Ads.banner = false;
		Do("wait 0.4");
		Assert.False(Ads.banner);
		Do("wait 0.2");
		Assert.True(Ads.banner);
		string[] modes = { "OneWay", "TwoWay", "Traffic" };
		for (int i = 0; i < 3; i++)
		{
			// The modes are saved as 1, 2 and 3 in this order.
			Do("load LOCATION", "click ModeScript." + modes[i] + "Click");
			Assert.Equal(i + 1, PlayerPrefs.GetInt("PlayerMode"));
			Assert.Equal("PlayArea", Application.loadedLevelName);
		}
		Do("load LOCATION", "click ModeScript.BackClick");
		Assert.Equal("main", Application.loadedLevelName);
		Assert.True(Sound.BTSound.isPlaying);
	}

	[Fact]
	public void Job13_LoadingLoadsTheRaceWithMusic()
	{
		// The music is stopped first to show that the loading scene starts it. Two frames are
		// enough to reach PlayArea.
		Sound.bgStop();
		SceneManager.LoadScene("loading");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("PlayArea", Application.loadedLevelName);
		Assert.True(Sound.sound1.isPlaying);
	}

	[Fact]
	public void Job14_SoundManagerIsKeptAndEngineFollowsSpeed()
	{
		BGSound sound = Find<BGSound>("forSound");
		Do("click SelectCar.getPlayHit", "wait 3.2", "hold up", "wait 2");
		Assert.Same(sound, Find<BGSound>("forSound"));
		Assert.Single(Object.FindObjectsOfType(typeof(BGSound)));
		float speed = GameObject.FindWithTag("car").GetComponent<Rigidbody>().velocity.magnitude;
		// After 2 s on the gas, CurentSpeed is expected between 150 and the car's speed. The
		// engine pitch and volumes follow it over 600. For example, at 300 HighAcc and HighDicc
		// each play at volume 0.5.
		Assert.InRange(sound.CurentSpeed, 150, speed);
		Assert.True(sound.LowAcc.isPlaying && sound.HighDicc.isPlaying);
		Assert.Equal(1, sound.LowAcc.dopplerLevel);
		Assert.Equal(sound.CurentSpeed / 600 * 5, sound.LowDicc.pitch, 0.02);
		Assert.Equal(sound.CurentSpeed / 600, sound.HighAcc.volume, 0.01);
		Assert.Equal(1 - sound.CurentSpeed / 600, sound.HighDicc.volume, 0.01);
		Assert.Equal(0.9f, sound.LowAcc.volume);
		// Pausing stops the engine sound and sets its doppler level to 0.
		Do("click Drive.pushAlert");
		Assert.False(sound.LowAcc.isPlaying);
		Assert.Equal(0, sound.LowAcc.dopplerLevel);
	}
}
