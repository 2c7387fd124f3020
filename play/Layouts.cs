// The host's part of each scene: lays it out in code, as the engine's editor would, with the
// objects, names, tags, prefabs and wiring that the scripts look up. No game rule lives here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Layouts
{
	/// <summary>
	/// Fill wires only fields whose declared type is exactly one of these. A field of any other
	/// type, subtypes included, is skipped. A Transform field receives the found or made object's
	/// own transform.
	/// </summary>
	static readonly Type[] shown = { typeof(Text), typeof(RawImage), typeof(Canvas), typeof(AudioSource), typeof(Animator), typeof(Button), typeof(Transform) };

	/// <summary>
	/// Must run after Engine.Reset, which empties Resources.registered. Each entry is the build
	/// action that the engine's scene switch calls by name once the old scene is cleared.
	/// </summary>
	public static void Register()
	{
		SceneManager.layouts["Splash"] = Splash;
		SceneManager.layouts["main"] = Garage;
		SceneManager.layouts["LOCATION"] = () => Make<ModeScript>("ModeScript");
		SceneManager.layouts["loading"] = () => Make<load>("load");
		SceneManager.layouts["PlayArea"] = PlayArea;
		// Each effect is made a prefab first, so its explosion behaviour is not woken, and the
		// object is never found or run. It is kept across loads and returned by
		// Resources.Load("blast") or Resources.Load("exp").
		foreach (string effect in new[] { "blast", "exp" })
		{
			GameObject g = Prefab(effect);
			g.AddComponent<explosion>();
			Object.DontDestroyOnLoad(g);
			Resources.registered[effect] = g;
		}
	}

	// The kept objects, made where they are not there yet; then the garage.
	static void Splash()
	{
		// GameObject.Find sees only live objects, so a "forSound" that survived an earlier load
		// stops a second copy when Splash is built again.
		if (!GameObject.Find("forSound"))
		{
			GameObject sound = Obj("forSound");
			// Passing this transform makes every object that Fill creates for BGSound a child of
			// forSound, so it shares that root's fate on a scene switch.
			Fill(sound.AddComponent<BGSound>(), sound.transform);
		}
		if (!GameObject.Find("forADD"))
			Object.DontDestroyOnLoad(Make<GoogleMobileAdsDemoScript>("forADD"));
		SceneManager.LoadScene("main");
	}

	static void Garage()
	{
		SelectCar select = Make<SelectCar>("SelectCar");
		select.GOList = Enumerable.Range(0, 5).Select(i => Obj("ShowCar" + i)).ToArray();
		foreach (GameObject car in select.GOList)
		{
			car.AddComponent<swipe2>();
			car.AddComponent<carRotation>();
		}
		Fill(select);
		Make<CarChoose>("CarChoose");
		Fill(Make<freecoin>("freecoin"));
		Make<PostScore>("PostScore");
		// Obj always gives a RectTransform, so this cast holds. The 1920 by 1080 size is what
		// BTScale receives as parentsize.
		var panel = (RectTransform)Obj("Panel").transform;
		panel.sizeDelta = new Vector2(1920, 1080);
		BTScale scale = Make<BTScale>("BT_Play", panel);
		scale.parentsize = panel;
		scale.realwidth = 200;
		scale.realheight = 80;
	}

	static void PlayArea()
	{
		Cam cam = Make<Cam>("Main Camera");
		cam.height = 20;
		cam.distance = 30;
		// The menu canvas and its BT_Brake child exist before Fill(cam). So a Cam field named
		// after either is found rather than made again, and the already set menu field is left
		// alone.
		cam.menu = Make<Canvas>("ScreenMenu");
		Make<RawImage>("BT_Brake", cam.menu.transform);
		Fill(cam);
		GameObject path1 = Obj("PATH_1"), path2 = Obj("PATH_2");
		path1.transform.position = new Vector3(150, 50, 0);
		path2.transform.position = new Vector3(150, 50, 4960);

		// Traffic templates: prefabs tagged Enemy with a solid 3 by 10 by 6 box. Their order here
		// fixes which script and CarSpeed each carries, and which Drive field, Truck1 to Truck4,
		// holds it.
		GameObject[] trucks = { Box("car", "Enemy", 3, 10, 6), Box("car2", "Enemy", 3, 10, 6), Box("car3", "Enemy", 3, 10, 6), Box("car4", "Enemy", 3, 10, 6) };
		foreach (GameObject truck in trucks)
		{
			truck.AddComponent<AutoEnemy>();
			truck.AddComponent<Rigidbody>();
		}
		trucks[0].AddComponent<RivAutoEnemy>().CarSpeed = 60;
		trucks[1].AddComponent<RivBus>().CarSpeed = 50;
		trucks[2].AddComponent<BusAuto>().CarSpeed = 80;
		trucks[3].AddComponent<RivAutoEnemy>().CarSpeed = 70;
		GameObject[] wrecks = { Box("blast1", "wreckcar", 10, 24, 10), Box("blast2", "wreckbus", 10, 24, 10), Box("blast3", "wreck", 10, 24, 10) };
		foreach (GameObject wreck in wrecks) wreck.AddComponent<wreckssss>();
		GameObject coin = Box("Coin", "Coin", 4, 4, 2, true), ammo = Box("missile", "cube", 6, 6, 6, true), missile = Box("MyMisile", "missile", 1, 1, 2);
		coin.AddComponent<CoinAnim>();
		missile.AddComponent<movebb>();
		missile.AddComponent<Rigidbody>().mass = 0.01f;

		// Five player cars named "1" to "5". They are not prefabs, so all are live at (150, 6, 0)
		// with tag car. Cam gets car i through its field selectedCar + i. GetField gives null if
		// Cam has no such public field, and SetValue on that null throws.
		for (int i = 1; i <= 5; i++)
		{
			GameObject car = Box(i.ToString(), "car", 3, 4, 8, false, false);
			car.transform.position = new Vector3(150, 6, 0);
			car.AddComponent<Rigidbody>();
			car.AddComponent<Renderer>();
			Drive drive = car.AddComponent<Drive>();
			drive.FLT = Wheel(car, "FLT", -1.5f, 3);
			drive.FRT = Wheel(car, "FRT", 1.5f, 3);
			drive.RLT = Wheel(car, "RLT", -1.5f, -3);
			drive.RRT = Wheel(car, "RRT", 1.5f, -3);
			drive.FL = Part(car, "FL", -1.5f, -1.8f, 3).transform;
			drive.FR = Part(car, "FR", 1.5f, -1.8f, 3).transform;
			drive.RL = Part(car, "RL", -1.5f, -1.8f, -3).transform;
			drive.RR = Part(car, "RR", 1.5f, -1.8f, -3).transform;
			drive.BulletPosition = Part(car, "BulletPosition", -1, 0, 6);
			drive.BulletPosition2 = Part(car, "BulletPosition2", 1, 0, 6);
			GameObject gun = Part(car, "spawmissile", 0, 0, 6);
			shoot shot = gun.AddComponent<shoot>();
			// The missile prefab's Rigidbody was added above, so this lookup finds it; moving that
			// AddComponent below this point would leave projectile null.
			shot.projectile = missile.GetComponent<Rigidbody>();
			shot.speed = 1500;
			// Fill only fills null fields, so running it after projectile and speed are set keeps
			// them; Fill(drive) at the end relies on the same rule.
			Fill(shot);
			runbullet bullet = gun.AddComponent<runbullet>();
			bullet.projectile = shot.projectile;
			bullet.speed = 1500;
			Part(car, "2 car test12", 0, 0, 0);
			drive.main = cam.transform;
			drive.PATH_1 = path1;
			drive.PATH_2 = path2;
			drive.Truck1 = trucks[0];
			drive.Truck2 = trucks[1];
			drive.Truck3 = trucks[2];
			drive.Truck4 = trucks[3];
			drive.blast1 = wrecks[0];
			drive.blast2 = wrecks[1];
			drive.blast3 = wrecks[2];
			drive.Coin_Prefab = coin;
			drive.missile_pref = ammo;
			drive.MyMisile = missile;
			Fill(drive);
			typeof(Cam).GetField("selectedCar" + i).SetValue(cam, car);
		}

		GameObject police = Box("PoliceCar", "Enemy", 3, 4, 6, false, false);
		police.transform.position = new Vector3(100, 6, 10);
		police.AddComponent<Rigidbody>();
		police.AddComponent<PoliceCar>();
		Path road = Make<Path>("Path");
		road.RoadObj1 = Prefab("RoadObj1");
		road.RoadObj2 = Prefab("RoadObj2");
		road.RoadObj3 = Prefab("RoadObj3");
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.parent = parent;
		return g;
	}

	static T Make<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

	/// <summary>
	/// The object itself is marked a prefab at once, so components added later are not woken, and
	/// Find and the frame loop skip it; Instantiate makes live copies.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		Engine.Prefab(g);
		return g;
	}

	static GameObject Box(string name, string tag, float x, float y, float z, bool trigger = false, bool prefab = true)
	{
		GameObject g = prefab ? Prefab(name) : new GameObject(name);
		g.tag = tag;
		Collider box = g.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return g;
	}

	static GameObject Part(GameObject car, string name, float x, float y, float z)
	{
		GameObject g = Obj(name, car.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static WheelCollider Wheel(GameObject car, string name, float x, float z)
	{
		WheelCollider wheel = Part(car, name, x, -1.5f, z).AddComponent<WheelCollider>();
		wheel.radius = 0.5f;
		wheel.suspensionDistance = 0.3f;
		return wheel;
	}

	// Fills each null public field of a shown-only type with the scene's object of the field's
	// name, making it the first time.
	static void Fill(Component c, Transform parent = null)
	{
		foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
		{
			// A Texture field gets a fresh Texture named after the field; Texture is not in shown,
			// so the next line then skips it.
			if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture { name = f.Name });
			if (!shown.Contains(f.FieldType)) continue;
			// Find searches the whole live scene, so later calls reuse what earlier ones made: an
			// object made for a field while filling car "1"'s Drive is found and shared when cars
			// "2" to "5" are filled.
			GameObject g = GameObject.Find(f.Name) ?? Obj(f.Name, parent);
			f.SetValue(c, f.FieldType == typeof(Transform) ? g.transform : g.GetComponent(f.FieldType) ?? g.AddComponent(f.FieldType));
		}
	}
}
