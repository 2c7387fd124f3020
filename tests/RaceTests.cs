/*
 * Tests the race scene by moving objects directly, holding keys and clicking the race buttons,
 * then checking positions, speeds, counts and texts after short waits. Many tests write
 * Car.position or velocity between waits, so each step starts from a known place and the game's
 * per-frame code reacts to it. The expected numbers come from the game's tuning. They are traced
 * with examples here, so a change in tuning shows up as a failure naming the figure that moved.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public partial class GameTests
{
	[Fact]
	public void Job15_CountdownInRealTimeThenTheRaceRunsWithTheSelectedCar()
	{
		// Car index 2 selects the third car. During the countdown timeScale is 0, so the car stays
		// at z 0 until the scale returns to 1 after about 3 s.
		PlayerPrefs.SetInt("carSelected111", 2);
		Do("load PlayArea");
		Cam cam = Find<Cam>("Main Camera");
		Assert.Equal(new[] { false, false, true, false, false }, new[] { cam.selectedCar1, cam.selectedCar2, cam.selectedCar3, cam.selectedCar4, cam.selectedCar5 }.Select(c => c.active));
		Assert.Equal(0, Time.timeScale);
		Do("wait 1.1");
		Assert.Equal("Number2", cam.TimerUse.texture.name);
		Do("wait 1");
		Assert.Equal("Number1", cam.TimerUse.texture.name);
		Assert.Equal(0, Car.position.z);
		Do("wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(cam.menu.enabled && !cam.TimerUse.enabled && Sound.LowAcc.isPlaying);
		// The tilt hint is expected about 1.8 s into the race and gone 0.3 s later.
		Do("wait 1.8");
		Assert.True(cam.tilt.enabled);
		Do("wait 0.3");
		Assert.False(cam.tilt.enabled);
		// The camera keeps the car's x and stays 30 behind it.
		Assert.Equal(Car.position.x, cam.transform.position.x);
		Assert.Equal(Car.position.z - 30, cam.transform.position.z, 0.01);
	}

	[Fact]
	public void SpeedLimitOfEachCarAndTheFloorOf100()
	{
		for (int car = 0; car < 5; car++)
		{
			// Velocity is forced to 1000 with the gas held, so the car is clipped to its limit of
			// 400 + 50 per index: 400 for car 0 up to 600 for car 4.
			PlayerPrefs.SetInt("carSelected111", car);
			Do("load PlayArea");
			Car.velocity = new Vector3(0, 0, 1000);
			Do("hold up");
			Assert.Equal(400 + 50 * car, Speed, 0.01);
			Do("release up");
		}
		// At 50 the car is lifted straight to 100. Braking from 150 for a whole second also stops
		// at 100.
		Car.velocity = new Vector3(0, 0, 50);
		Do("wait 0.02");
		Assert.Equal(100, Speed, 0.01);
		Car.velocity = new Vector3(0, 0, 150);
		Do("hold down", "wait 1");
		Assert.Equal(100, Speed, 0.01);
	}

	[Fact]
	public void BandClampPullsTheCarBackInsideAndCancelsTiltIntoTheRail()
	{
		Race();
		// The car is pulled from x = 240 back to 236.9 and from 70 up to 71.7. Tilting left for a
		// second then keeps it between 75 and 79.
		Car.position = new Vector3(240, 6, Car.position.z);
		Do("wait 0.02");
		Assert.Equal(236.9f, Car.position.x, 0.01);
		Car.position = new Vector3(70, 6, Car.position.z);
		Do("wait 0.02");
		Assert.Equal(71.7f, Car.position.x, 0.01);
		Do("tilt -1", "wait 1");
		Assert.InRange(Car.position.x, 75, 79);
	}

	[Fact]
	public void Job18_DistanceAndLiveScoreWithTheHighScoreSavedAsItIsPassed()
	{
		Race();
		Do("hold up", "wait 3");
		// distanceTravelled is read by reflection and is z / 2000. For example, z = 3000 shows as
		// "1.5 KM". The high score follows the live score while it is being beaten.
		float km = Field<float>(Drive, "distanceTravelled");
		Assert.Equal(Car.position.z / 2000, km, 0.001);
		Assert.Equal(km.ToString("0.0") + " KM", Text("dist_txtobj"));
		Assert.Equal("" + Drive.MyTotalScore, Text("score_txtobj"));
		Assert.Equal(Drive.MyTotalScore, PlayerPrefs.GetFloat("highScore"));
	}

	[Fact]
	public void ScoreFormulaAndTheHighScoreKeptWhenNotPassed()
	{
		Race();
		// With 10 coins, distance 1.5, 3 speed-ups, 2 overtakes and 1 hit, the score is expected
		// to be 185.
		Member(Drive, "CoinAmount").SetValue(Drive, 10L);
		Member(Drive, "MyDist").SetValue(Drive, 1.5f);
		Member(Drive, "SpeedUpCount").SetValue(Drive, 3f);
		Drive.overTake = 2;
		Drive.totalhit = 1;
		Do("wait 0.02");
		Assert.Equal(185, Drive.MyTotalScore);
		Assert.Equal(185, PlayerPrefs.GetFloat("highScore"));
		// A saved score of 1000, above the live 185, is left as it is.
		PlayerPrefs.SetFloat("highScore", 1000);
		Do("wait 0.02");
		Assert.Equal(1000, PlayerPrefs.GetFloat("highScore"));
	}

	[Fact]
	public void Job19_RoadPiecesLeapfrogAndPathKeepsTwoSections()
	{
		Race();
		// At z 5300 the first path section moves to 9920 and the second road piece sits at 4165.
		// At 10300 the second path moves to 14880, which is 4960 further. The third road piece is
		// at 8330, twice 4165. The first road piece is removed and the second stays.
		Car.position = new Vector3(150, 6, 5300);
		Do("wait 0.02");
		Assert.Equal(9920, Drive.PATH_1.transform.position.z);
		Assert.Equal(4165, GameObject.Find("RoadObj2(Clone)").transform.position.z);
		Car.position = new Vector3(150, 6, 10300);
		Do("wait 0.02");
		Assert.Equal(14880, Drive.PATH_2.transform.position.z);
		Assert.Equal(8330, GameObject.Find("RoadObj3(Clone)").transform.position.z);
		Assert.Null(GameObject.Find("RoadObj1(Clone)"));
		Assert.NotNull(GameObject.Find("RoadObj2(Clone)"));
	}

	[Fact]
	public void Job20_TrafficKeepsItsBandAndSpeedSlowsBehindAnotherAndIsRecycledAhead()
	{
		Race();
		// Five AutoEnemy cars start 600 to 1600 ahead. After a second they stay within x 91.9 to
		// 108.1. The first two move toward -z at 60 and 50, and the third moves with the player at
		// 80.
		GameObject[] traffic = GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.GetComponent<AutoEnemy>()).ToArray();
		Assert.Equal(5, traffic.Length);
		Assert.All(traffic, t => Assert.InRange(t.transform.position.z - Car.position.z, 600, 1600));
		Do("wait 1");
		Assert.All(traffic, t => Assert.InRange(t.transform.position.x, 91.9, 108.1));
		Assert.Equal(-60, GameObject.Find("car(Clone)").GetComponent<Rigidbody>().velocity.z, 0.25);
		Assert.Equal(-50, GameObject.Find("car2(Clone)").GetComponent<Rigidbody>().velocity.z, 0.25);
		Assert.Equal(80, GameObject.Find("car3(Clone)").GetComponent<Rigidbody>().velocity.z, 0.25);
		GameObject truck = GameObject.Find("car(Clone)");
		// A car placed 10 ahead of the truck slows it from 60 to 40.
		Put(Drive.blast1, truck.transform.position.x, truck.transform.position.z + 10).tag = "Enemy";
		Do("wait 0.02");
		Assert.Equal(40, truck.GetComponent<Rigidbody>().velocity.magnitude, 0.25);
		// A truck left 600 behind, or 1500 ahead, is moved back to 740 to 800 ahead of the player.
		truck.transform.position = new Vector3(100, 7.29f, Car.position.z - 600);
		Do("wait 0.02");
		Assert.InRange(truck.transform.position.z - Car.position.z, 740, 800);
		truck.transform.position = new Vector3(100, 7.29f, Car.position.z + 1500);
		Do("wait 0.02");
		Assert.InRange(truck.transform.position.z - Car.position.z, 740, 800);
	}

	[Fact]
	public void PoliceCarSpeedsUpBehindThePlayerAndStopsAtItsXOnceAhead()
	{
		Race();
		PoliceCar police = Find<PoliceCar>("PoliceCar");
		Do("wait 1");
		// Behind the player the police car reaches a speed of about 30. Once it is 20 ahead, it
		// stops and takes the player's x.
		Assert.InRange(police.CURRENT_SPEED, 28, 31);
		police.transform.position = new Vector3(100, 6, Car.position.z + 20);
		Do("wait 0.02");
		Assert.Equal(0, police.CURRENT_SPEED);
		Assert.InRange(police.GetComponent<Rigidbody>().velocity.magnitude, 0, 0.2f);
		Assert.Equal(Car.position.x, police.transform.position.x, 0.01);
	}

	[Fact]
	public void Job21_CoinRowsSpinAreCollectedAndRemovedBehind()
	{
		Race();
		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		// One row of five coins 15 apart, starting at z 400, all at one x. Each short wait turns
		// them by 10 degrees, and within 2 s a second row brings the count to ten.
		Assert.Equal(new float[] { 400, 415, 430, 445, 460 }, coins.Select(c => c.transform.position.z));
		Assert.Single(coins.Select(c => c.transform.position.x).Distinct());
		float spin = coins[0].transform.eulerAngles.y;
		Do("wait 0.02");
		Assert.Equal(spin + 10, coins[0].transform.eulerAngles.y, 0.01);
		Do("wait 2");
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Coin").Length);
		// Standing 6 behind a coin collects it. A coin passed by 41 and 30 to the side is removed,
		// while coins 3 and 4, still ahead, stay.
		Car.position = coins[0].transform.position - new Vector3(0, 0, 6);
		Do("wait 0.02");
		Assert.Equal("$ 1", Text("coin_txtobj"));
		Assert.True(Sound.coin.isPlaying);
		Assert.False(coins[0]);
		Car.position = coins[2].transform.position + new Vector3(30, 0, 41);
		Do("wait 0.02");
		Assert.False(coins[2]);
		Assert.True(coins[3] && coins[4]);
	}

	[Fact]
	public void Job22_AmmoPickupsAddShotsAndMissilesAndAreRemovedBehind()
	{
		Race();
		// The first ammo pickup sits at z 600, and a second one appears within 5 s. Touching a
		// pickup brings MyBullet to 4.
		GameObject cube = GameObject.FindWithTag("cube");
		Assert.Equal(600, cube.transform.position.z);
		Do("wait 5");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("cube").Length);
		Car.position = cube.transform.position + new Vector3(0, 3.4f, -8);
		Do("wait 0.02");
		Assert.Equal(4, Find<shoot>("spawmissile").MyBullet);
		Assert.True(Sound.coin.isPlaying);
		// A copy of the missile prefab, tagged "wall" and placed 10 ahead, is expected to leave
		// bulletss at 8.
		Put(Drive.missile_pref, Car.position.x, Car.position.z + 10).tag = "wall";
		Do("wait 0.1");
		Assert.Equal(8, Drive.bulletss);
		GameObject second = GameObject.FindWithTag("cube");
		Car.position = second.transform.position + new Vector3(30, 3.4f, 21);
		Do("wait 0.02");
		Assert.False(second);
	}

	[Fact]
	public void Job23_MissilesEveryVolleyTheGunOncePerDelayAndProjectilesLastThreeSeconds()
	{
		Race();
		int Projectiles() => GameObject.FindGameObjectsWithTag("missile").Length;
		// FireBulletStart launches two projectiles at once and two more by 0.3 s. After the stop,
		// none are added, and each one is gone 3 s later.
		Do("click Drive.FireBulletStart");
		Assert.Equal(2, Projectiles());
		Assert.True(Sound.missile.isPlaying);
		Do("wait 0.3");
		Assert.Equal(4, Projectiles());
		Do("click Drive.FireBulletStop", "wait 0.6");
		Assert.False(Sound.missile.isPlaying);
		Assert.Equal(4, Projectiles());
		Do("wait 3");
		Assert.Equal(0, Projectiles());
		// Holding space fires one gun shot and lowers the count to 2. The next shot comes within 3
		// s and the count reaches 0. Holding f adds one more.
		Do("hold space", "wait 0.5");
		Assert.Equal("2", Text("totalbullet"));
		Assert.Equal(1, Projectiles());
		Assert.True(Sound.miss.isPlaying);
		Do("wait 3");
		Assert.Equal("0", Text("totalbullet"));
		Assert.Equal(2, Projectiles());
		Do("release space", "hold f");
		Assert.Equal(3, Projectiles());
		Do("wait 19");
		Assert.Equal(0, Projectiles());
		// With bulletss at 0, a held FireBulletStart still sends four projectiles within 1 s.
		Do("release f", "click Drive.FireBulletStart", "wait 1");
		Assert.Equal(0, Drive.bulletss);
		Assert.Equal(4, Projectiles());
	}

	[Fact]
	public void Job24_AMissileRemovesATrafficCarOrThePoliceCarAndCountsTheKill()
	{
		Race();
		Car.position = new Vector3(108, 6, Car.position.z);
		// The truck is in the player's lane 60 ahead. A missile removes it within 0.2 s, counts
		// one kill and leaves an explosion. The police car is removed the same way, and the
		// explosion is gone by then.
		GameObject truck = Put(Drive.Truck1, 108, Car.position.z + 60);
		Do("hold space", "wait 0.2");
		Assert.False(truck);
		Assert.Equal("$ 1", Text("totalhit_txt"));
		Assert.NotNull(GameObject.Find("exp(Clone)"));
		Do("wait 0.7");
		GameObject police = GameObject.Find("PoliceCar");
		police.transform.position = new Vector3(Car.position.x, 6, Car.position.z + 60);
		Do("wait 0.4");
		Assert.False(police);
		Assert.Null(GameObject.Find("exp(Clone)"));
	}

	[Fact]
	public void Job25_AnOvertakeCountsOncePerCar()
	{
		Race();
		// The bus starts 5 ahead and 4 to the side. Passing it counts one overtake, plays one coin
		// animation and sets its givePoint to 0, so it is not counted again.
		Car.position = new Vector3(112, 6, Car.position.z);
		GameObject bus = Put(Drive.Truck3, 108, Car.position.z + 5);
		Do("wait 1");
		Assert.Equal(1, Drive.overTake);
		Assert.Single(Drive.animCoin.played);
		Assert.Equal(0, bus.GetComponent<AutoEnemy>().givePoint);
	}

	[Fact]
	public void Job27_PauseResumeRestartReloadAndLeave()
	{
		Race();
		// Pausing sets timeScale to 0 and swaps the screen menu for the pause menu. Resuming
		// restores both and the engine sound.
		Do("click Drive.pushAlert");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drive.pushMenu.enabled && !Drive.ScreenMenu.enabled);
		Do("click Drive.resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Drive.ScreenMenu.enabled && !Drive.pushMenu.enabled && Sound.LowAcc.isPlaying);
		Do("click Drive.options");
		Assert.True(Drive.option.enabled);
		// RestartTheCar clears every Enemy. ReloadScene replaces the Drive object and spawns six
		// Enemies again: the five traffic cars of Job20 and one more.
		Do("click Drive.RestartTheCar");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Drive race = Drive;
		Do("click Drive.ReloadScene");
		Assert.False(race);
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Do("click Drive.pback");
		Assert.Equal("PlayArea", Application.loadedLevelName);
		Do("click Drive.mainMenu");
		Assert.Equal("main", Application.loadedLevelName);
		Race();
		Do("click Drive.pushAlert", "click Drive.OnGarageClick");
		Assert.Equal("main", Application.loadedLevelName);
		// The interstitial from leaving to the garage is third from last among the ads shown.
		Assert.Equal("interstitial", Ads.shown[^3]);
	}

	[Fact]
	public void Job28_OptionsMuteSwitchControlAndCycleTheCamera()
	{
		Race();
		Do("click Drive.volumeTexture");
		// Muting stops every AudioSource except the click. Unmuting restarts the race music.
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), a => a.isPlaying && a != Sound.BTSound);
		Assert.Equal(1, PlayerPrefs.GetInt("soundImage"));
		Do("click Drive.volumeTexture");
		Assert.True(Sound.playarea.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("soundImage"));
		// Switching to arrows stores control123 = 0. After a reload the icons read tilt off and
		// arrows on.
		Do("click Drive.tiltOnOff");
		Assert.Equal(0, PlayerPrefs.GetInt("control123"));
		Do("click Drive.ReloadScene");
		Assert.Equal("tiltOffIcon", Drive.r33.texture.name);
		Assert.Equal("arrowOnIcon", Drive.r44.texture.name);
		Cam cam = Find<Cam>("Main Camera");
		// Camera heights cycle through four values and wrap: 65, 25, 40, 20, then 65 again.
		foreach (float height in new float[] { 65, 25, 40, 20, 65 })
		{
			Do("click Drive.cameraset");
			Assert.Equal(height, cam.height);
		}
	}

	[Fact]
	public void MutedSoundSkipsTheClickAndTheEngine()
	{
		// With soundImage = 1 set before any click, neither the garage click nor the race sounds
		// play.
		PlayerPrefs.SetInt("soundImage", 1);
		Do("click SelectCar.getRightHit", "click SelectCar.getLeftHit");
		Assert.False(Sound.BTSound.isPlaying);
		Race();
		Assert.False(Sound.LowAcc.isPlaying || Sound.playarea.isPlaying);
	}

	[Fact]
	public void Job16_GasAcceleratesToTheLimitCoastingAndBrakeFallTo100()
	{
		Race();
		// A touch held on the screen speeds the car to 110 to 130 in a second. The gas button then
		// reaches 400 within 12 s, and the speed text shows half of that, "200".
		Do("touch began 500 300", "wait 1");
		Assert.InRange(Speed, 110, 130);
		Do("touch ended 500 300", "click Drive.OnGasDown", "wait 12");
		Assert.Equal(400, Speed, 0.5);
		Assert.Equal("200", Text("speed_txtobj"));
		// Coasting for a second loses about 20. Braking for 4 s brings the car down to 100. After
		// a second on the gas, 0.2 s of braking leaves 105 to 115.
		Do("click Drive.OnGasUp", "wait 1");
		Assert.InRange(Speed, 375, 385);
		Do("click Drive.OnBrakeDown", "wait 4");
		Assert.Equal(100, Speed, 1);
		Do("click Drive.OnBrakeUp", "hold up", "wait 1", "release up", "hold down", "wait 0.2");
		Assert.InRange(Speed, 105, 115);
	}

	[Fact]
	public void Job17_TiltAndArrowsSteerAndTwoWayModeCountsTheWrongSide()
	{
		Race(2);
		// In two-way mode, tilt 0.5 turns the car to 35 degrees and moves it to x 180 to 224. The
		// arrow buttons turn it to 330 or 30.
		Do("tilt 0.5", "wait 1");
		Assert.Equal(35, Car.transform.eulerAngles.y, 1);
		Assert.InRange(Car.position.x, 180, 224);
		Do("tilt 0", "click Drive.tiltOnOff", "click Drive.leftMove", "wait 1");
		Assert.Equal(330, Car.transform.eulerAngles.y, 1);
		Do("click Drive.leftMoveUP", "click Drive.RightMove", "wait 1");
		Assert.Equal(30, Car.transform.eulerAngles.y, 1);
		Do("click Drive.RightMoveUP", "wait 1");
		// OppositeCount stays at 0 on the car's own side. At x = 90 it reaches 0.5 within 0.1 s.
		Assert.Equal(0, Field<float>(Drive, "OppositeCount"));
		Car.position = new Vector3(90, 6, Car.position.z);
		Do("wait 0.1");
		Assert.Equal(0.5f, Field<float>(Drive, "OppositeCount"), 0.01);
	}

	[Fact]
	public void Job20_PoliceCarChangesLaneAwayFromACarBesideIt()
	{
		Race();
		GameObject police = GameObject.Find("PoliceCar");
		Vector3 p = police.transform.position;
		// One car is placed 6.5 to the left and 10 ahead, another 7.5 to the right and level. The
		// police car is expected to move 1 to 3 to the left within 0.1 s.
		Put(Drive.blast1, p.x - 6.5f, p.z + 10).tag = "Enemy";
		Put(Drive.blast1, p.x + 7.5f, p.z).tag = "Enemy";
		Do("wait 0.1");
		Assert.InRange(police.transform.position.x, p.x - 3, p.x - 1);
	}

	[Fact]
	public void Job26_CrashEndsTheRunWithItsFiguresAndEarnings()
	{
		PlayerPrefs.SetFloat("TotalMoney", 1000);
		Race();
		GoogleMobileAdsDemoScript ads = Find<GoogleMobileAdsDemoScript>("forADD");
		// The coin 10 ahead is taken just before the car hits the truck 40 ahead. The crash hides
		// the car and plays the blast while time still runs. The game over menu and timeScale 0
		// follow within 2 s.
		Put(Drive.Coin_Prefab, Car.position.x, Car.position.z + 10);
		Put(Drive.blast3, Car.position.x, Car.position.z + 40);
		Do("wait 0.5");
		Assert.True(Find<BGSound>("forSound").blastt.isPlaying);
		Assert.False(Car.GetComponent<Renderer>().enabled);
		Assert.NotNull(GameObject.Find("blast(Clone)"));
		Assert.Equal(1, Time.timeScale);
		float z = Car.position.z;
		Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drive.GameOverMenu.enabled && !Drive.ScreenMenu.enabled);
		string score = Text("score_txtobj");
		Do("wait 1");
		// After game over the car and score stop. The score is saved as the high score, and an
		// interstitial ad is shown.
		Assert.Equal(z, Car.position.z);
		Assert.Equal(score, Text("score_txtobj"));
		Assert.Equal(score, PlayerPrefs.GetFloat("highScore").ToString());
		Assert.Equal("interstitial", ads.shown[^1]);
		float km = Field<float>(Drive, "distanceTravelled");
		Assert.Equal(km.ToString("0.0"), Text("DistanceT1"));
		Assert.Equal("1", Text("coisT4"));
		// The run earns 10 per km plus 5 with the one coin, so the total is 1000 + km * 10 + 5.
		// The final score text shows km * 10.
		Assert.Equal(1000 + km * 10 + 5, PlayerPrefs.GetFloat("TotalMoney"), 0.01);
		Assert.Equal((km * 10).ToString("0"), Text("Finalscore"));
	}

	[Fact]
	public void TrafficModeGameOverFillsNothingAndEarnsNothing()
	{
		Race(3);
		// Crashing in traffic mode (3) leaves the score text empty and earns no money.
		Put(Drive.blast3, Car.position.x, Car.position.z + 20);
		Do("wait 2.5");
		Assert.True(Drive.GameOverMenu.enabled);
		Assert.Equal("", Text("YourScore"));
		Assert.Equal(0, PlayerPrefs.GetFloat("TotalMoney"));
	}
}
