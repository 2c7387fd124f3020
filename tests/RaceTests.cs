using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public partial class GameTests
{
	[Fact]
	public void Job16_GasAcceleratesToTheLimitCoastingAndBrakeFallTo100()
	{
		Race();
		Do("touch began 500 300", "wait 1");
		Assert.InRange(Speed, 110, 130);
		Do("touch ended 500 300", "click Drive.OnGasDown", "wait 12");
		Assert.Equal(400, Speed, 0.5);
		Assert.Equal("200", Text("speed_txtobj"));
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
		Do("tilt 0.5", "wait 1");
		Assert.Equal(35, Car.transform.eulerAngles.y, 1);
		Assert.InRange(Car.position.x, 180, 224);
		Do("tilt 0", "click Drive.tiltOnOff", "click Drive.leftMove", "wait 1");
		Assert.Equal(330, Car.transform.eulerAngles.y, 1);
		Do("click Drive.leftMoveUP", "click Drive.RightMove", "wait 1");
		Assert.Equal(30, Car.transform.eulerAngles.y, 1);
		Do("click Drive.RightMoveUP", "wait 1");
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
		Put(Drive.Coin_Prefab, Car.position.x, Car.position.z + 10);
		Put(Drive.blast3, Car.position.x, Car.position.z + 40);
		Do("wait 0.5");
		Assert.True(Find<BGSound>("forSound").blastt.isPlaying);
		Assert.False(Car.GetComponent<Renderer>().enabled);
		Assert.NotNull(GameObject.Find("blast(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drive.GameOverMenu.enabled && !Drive.ScreenMenu.enabled);
		Assert.Equal("interstitial", ads.shown[^1]);
		float km = Field<float>(Drive, "distanceTravelled");
		Assert.Equal(km.ToString("0.0"), Text("DistanceT1"));
		Assert.Equal("1", Text("coisT4"));
		Assert.Equal(1000 + km * 10 + 5, PlayerPrefs.GetFloat("TotalMoney"), 0.01);
		Assert.Equal((km * 10).ToString("0"), Text("Finalscore"));
	}

	[Fact]
	public void TrafficModeGameOverFillsNothingAndEarnsNothing()
	{
		Race(3);
		Put(Drive.blast3, Car.position.x, Car.position.z + 20);
		Do("wait 2.5");
		Assert.True(Drive.GameOverMenu.enabled);
		Assert.Equal("", Text("YourScore"));
		Assert.Equal(0, PlayerPrefs.GetFloat("TotalMoney"));
	}
}
