using IxdaRen.SwiftShadows;
using UnityEngine;

/// <summary>
/// Scene 1, "GamePlay", the race, built from the game's classes: the world (cars, camera, road,
/// traffic, blocks, items) here; the HUDs in GamePlayHud, the panels in GamePlayPanels, the dialogs, store and tips in Panels.
/// Mode-only managers sit inside their mode's HUD, which GamePlayUI switches on at Start.
/// </summary>
public static class GamePlayScene
{
    public static void Build()
    {
        GameObject config = Kit.Obj("Config");
        config.AddComponent<CarConfig>()._carPropertys = GameDataFiles.Cars();
        Kit.Obj("EventListener").AddComponent<EventListener>();
        GameObject camera = MainCamera();
        Sound();
        World();
        GamePlayHud.Build(camera);
    }

    static GameObject MainCamera()
    {
        GameObject camera = Kit.Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow>().enabled = false;
        camera.AddComponent<Animator>();
        camera.AddComponent<SS_CameraEvents>();
        return camera;
    }

    static void Sound()
    {
        EffectSoundManger effects = Kit.Sound();
        effects.nosChange = Kit.Clip("nosChange", 1);
        effects.nosArrow = Kit.Clip("nosArrow", 1);
        effects.itemBox = Kit.Clip("itemBox", 0.5f);
        effects.itemTime = Kit.Clip("itemTime", 0.5f);
        effects.collision = Kit.Clip("collision", 0.5f);
        effects.warning = Kit.Clip("warning", 1);
        effects.score = Kit.Clip("score", 0.3f);
        effects.boom = Kit.Clip("boom", 1);
        effects.engineStart = Kit.Clip("engineStart", 1);

        GameObject engine = Kit.Obj("EngineSound");
        AudioSource engineSource = engine.AddComponent<AudioSource>();
        engineSource.playOnAwake = false;
        engineSource.loop = true;
        engineSource.clip = Kit.Clip("engine", 2);
        engine.AddComponent<EngineSound>().engineSource = engineSource;
    }

    static void World()
    {
        CarManger cars = Kit.Obj("CarManger").AddComponent<CarManger>();
        cars.car = new GameObject[10];
        for (int i = 0; i < cars.car.Length; i++)
        {
            cars.car[i] = PlayerCar(i);
        }

        ObstacleManger obstacles = Kit.Obj("ObstacleManger").AddComponent<ObstacleManger>();
        obstacles.car1 = ObstacleCar("Car1", 4f);
        obstacles.car2 = ObstacleCar("Car2", 5f);
        obstacles.pika = ObstacleCar("Pika", 5f);
        obstacles.suv = ObstacleCar("SUV", 4f);
        obstacles.fireTruck = ObstacleCar("FireTruck", 9f);
        obstacles.schoolBus = ObstacleCar("SchoolBus", 9f);

        // The walls on both sides of the road, the whole way along.
        foreach (float x in new[] { -4.5f, 4.5f })
        {
            GameObject wall = Kit.Obj(x < 0 ? "WallLeft" : "WallRight");
            wall.transform.position = new Vector3(x, 0, 0);
            wall.AddComponent<BoxCollider>().size = new Vector3(1, 4, 200000);
            wall.AddComponent<WallCarCollider>();
        }

        ItemsManger items = Kit.Obj("ItemsManger").AddComponent<ItemsManger>();
        items.smallOil = Item("SmallOil", "SmallOil");
        items.bigOil = Item("BigOil", "BigOil");
        items.hpBox = Item("HpBox", "HpBox");
        items.gold = Item("Gold", "Gold");

        Kit.Obj("DifficultyManger").AddComponent<DifficultyManger>();

        GameObject roadManger = Kit.Obj("RoadManger");
        roadManger.tag = "RoadManger";
        RoadManger road = roadManger.AddComponent<RoadManger>();
        road.roadObject = new GameObject[4];
        for (int i = 0; i < road.roadObject.Length; i++)
        {
            road.roadObject[i] = Road("Road" + (i + 1));
        }
        road.snow = Kit.Obj("Snow", null, false);
        road.snow.AddComponent<SnowFollow>();

        Kit.Obj("BG").AddComponent<BGMove>();
        WarningRoad warning = Kit.Obj("WarningRoad").AddComponent<WarningRoad>();
        warning.redRoad = Kit.Obj("RedRoad", null, false);
    }

    /// <summary>The player's car i: tag Player, its body the solid box, the root a trigger box.</summary>
    static GameObject PlayerCar(int index)
    {
        GameObject car = Kit.Obj("Car" + index);
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        BoxCollider box = car.AddComponent<BoxCollider>();
        box.size = new Vector3(1.2f, 1, 4);
        box.isTrigger = true;
        car.AddComponent<Animator>();
        car.AddComponent<CarControl>();
        SuperN2o n2o = car.AddComponent<SuperN2o>();
        n2o.n2oHeight = 3;
        n2o.n2oDistance = 7;
        car.AddComponent<Wing>();
        Kit.Add<Wheel>(car, "Wheel");
        Kit.Add<ParticleSystem>(car, "PickItem").gameObject.AddComponent<CarPickItem>();
        Kit.Add<ParticleSystem>(car, "RecoveryHp").gameObject.AddComponent<CarRecoveryHp>();
        Kit.Add<ParticleSystem>(car, "RecoveryOil").gameObject.AddComponent<CarRecoveryOil>();
        Kit.Add<BoxCollider>(car, "Body").size = new Vector3(1.2f, 1, 4);
        // Across the road at the car's middle (the car turns 180 degrees on y as it drives): a car that
        // reaches it untouched has been passed; one that hit the body first turned into a trigger.
        BoxCollider overtake = Kit.Add<BoxCollider>(car, "OverTake");
        overtake.size = new Vector3(12, 2, 1);
        overtake.isTrigger = true;
        overtake.gameObject.AddComponent<OverTakeTigger>();
        foreach (string child in new[] { "CarCollision", "NomalFire", "SuperFire", "SpeedUp", "green", "Name", "chibang", "WingEffect", "WingOpen" })
        {
            Kit.Obj(child, car, false);
        }
        return Engine.Prefab(car);
    }

    static Transform ObstacleCar(string name, float length)
    {
        GameObject car = Kit.Obj(name);
        car.tag = "ObstacleCar";
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.5f, length);
        ObstacleCarAI ai = car.AddComponent<ObstacleCarAI>();
        ai.renderer = car.AddComponent<MeshRenderer>();
        ai.renderer.material = new Material { name = name };
        ai.carMaterColor = ai.renderer;
        ai.carTexture = new Texture[] { new Texture { name = name }, new Texture { name = name + "Left" }, new Texture { name = name + "Right" } };
        ai.carColor = new Texture[] { ai.carTexture[0], new Texture { name = name + "Red" }, new Texture { name = name + "Blue" } };
        car.AddComponent<ObstacleCarCollider>();
        return Engine.Prefab(car).transform;
    }

    /// <summary>A road block (BlockCollider); big blocks cost more hp.</summary>
    public static GameObject Block(string name, bool isBig)
    {
        GameObject block = Kit.Obj(name);
        block.AddComponent<BoxCollider>().size = isBig ? new Vector3(1.8f, 1.5f, 1.5f) : new Vector3(1f, 1f, 1f);
        block.AddComponent<BlockCollider>().isBig = isBig;
        block.AddComponent<Destroy>().lifetime = 30;
        return Engine.Prefab(block);
    }

    /// <summary>A pickup (ItemCollider): the car touches it, it sends its event, then is gone.</summary>
    public static GameObject Item(string name, string kind)
    {
        GameObject item = Kit.Obj(name);
        BoxCollider box = item.AddComponent<BoxCollider>();
        box.size = new Vector3(0.5f, 1, 0.5f);
        box.isTrigger = true;
        item.AddComponent<ItemCollider>().item = kind;
        item.AddComponent<Destroy>().lifetime = 40;
        return Engine.Prefab(item);
    }

    /// <summary>A stage's road: five stretches of 640, each moved ahead once the car has nearly passed it.</summary>
    static GameObject Road(string name)
    {
        GameObject road = Kit.Obj(name);
        string[] parts = { "RoadA", "RoadB", "RoadC", "RoadD", "RoadE" };
        for (int i = 0; i < parts.Length; i++)
        {
            GameObject part = Kit.Obj(parts[i], road);
            BoxCollider box = part.AddComponent<BoxCollider>();
            box.size = new Vector3(8, 2, 1);
            box.center = new Vector3(0, 0, 630);
            box.isTrigger = true;
            part.AddComponent<RoadMove>().index = i;
        }
        Kit.Obj("RoadArrow", road).AddComponent<RoadArrow>();
        return Engine.Prefab(road);
    }

    /// <summary>A car of the other modes (rainbow, suspect, multiplayer AI): a Rigidbody and the children their AI looks up.</summary>
    public static GameObject ModeCar(string name, string tag, params string[] children)
    {
        GameObject car = Kit.Obj(name);
        car.tag = tag;
        car.AddComponent<Rigidbody>();
        foreach (string child in children)
        {
            Kit.Obj(child, car, false);
        }
        return car;
    }

    /// <summary>A trigger box beside a car, with a kinematic body of its own so its contacts stay its own.</summary>
    public static T Tigger<T>(GameObject car, string name, Vector3 position, Vector3 size) where T : Component
    {
        GameObject box = Kit.Obj(name, car);
        box.transform.localPosition = position;
        box.AddComponent<Rigidbody>().isKinematic = true;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = true;
        return box.AddComponent<T>();
    }

    public static GameObject Boom()
    {
        GameObject boom = Kit.Obj("Boom");
        boom.AddComponent<Destroy>().lifetime = 2;
        return Engine.Prefab(boom);
    }
}
