// The editor's part: builds each scene that the scripts load, as the editor would have, with the
// project's components and their public fields wired. The example and the tests use it alike.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// An unknown name builds nothing, which leaves the scene empty, since LoadScene already
    /// destroyed the old objects.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Cover":
                Cover();
                break;
            case "Help":
                Panel("Help").AddComponent<HelpCtrl>();
                break;
            case "Loading":
                Add<Loading>("Loading");
                break;
            case "Garage":
                Garage();
                break;
            case "Level1":
            case "Level2":
            case "Level3":
                // scene[5] is the digit after Level: Level2 gives '2' - '0' = 2.
                Level(scene[5] - '0');
                break;
        }
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        // Set before any component is added. On an active object AddComponent runs Awake and
        // OnEnable at once, before the caller wires the fields, so only Start, in the first frame,
        // sees them. On an inactive object both wait until it is activated.
        go.SetActive(active);
        return go;
    }

    static GameObject Panel(string name, bool active = true)
    {
        var go = Obj(name, null, active);
        // UITween registers the panel under its object name in Awake, which is how its static show
        // and hide calls find it; a panel built inactive is registered only once activated.
        go.AddComponent<UITween>();
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Numbering starts at 1: Numbered("Yes", 3, p) makes Yes1, Yes2 and Yes3 under p.
    /// </summary>
    static GameObject[] Numbered(string name, int count, GameObject parent = null) => Enumerable.Range(1, count).Select(i => Obj(name + i, parent)).ToArray();

    static void Cover()
    {
        var cover = Panel("Cover").AddComponent<Cover>();
        // Only a tween panel, reached by its name.
        Panel("Setting");
        cover.music = Add<Toggle>("Music");
        cover.sound = Add<Toggle>("Sound");
        Add<ExitGame>("ExitGame");
    }

    static void Garage()
    {
        // Bare panels, reachable only by name through UITween or GameObject.Find.
        foreach (var name in new[] { "CarLock", "UpgradeButton", "Nowheel", "OnlyMoney", "PaintBanner", "WheelBanner", "BoardBanner", "DecorateBanner" })
        {
            Panel(name);
        }
        foreach (var name in new[] { "PaintButton", "WheelButton", "BoardButton", "DecorateButton" })
        {
            // The Animator goes first; GarageButtonStateCtrl plays its states through
            // GetComponent<Animator>.
            Add<Animator>(name).gameObject.AddComponent<GarageButtonStateCtrl>();
        }
        var garage = Add<Garage>("Garage");
        garage.busSpace = Obj("BusSpace").transform;
        garage.ccamera = Obj("Camera").transform;
        // Daily starts inactive, so its DailyBonusCtrl wakes only when the panel is shown.
        garage.daily = Obj("Daily", null, false);
        garage.daily.AddComponent<DailyBonusCtrl>();
        garage.leftButton = Obj("Left");
        garage.rightButton = Obj("Right");
        garage.carNeedMoney = Add<Text>("CarNeedMoney");
        // Held in no field, so reachable only by name.
        Add<Text>("CarNeedRealMoneyText");
        // Each list gets the notification that its item buttons post.
        garage.paints = List("Paints", "ChangeColor");
        garage.wheels = List("Wheels", "ChangeWheel");
        garage.borads = List("Boards", "ChangeBoard");
        garage.decorate = List("Decorates", "ChangeDecorate");
        garage.speedLevel = Add<Slider>("SpeedLevel");
        garage.speedMaxLevel = Add<Slider>("SpeedMaxLevel");
        garage.handlLevel = Add<Slider>("HandlLevel");
        garage.handlMaxLevel = Add<Slider>("HandlMaxLevel");
        garage.upDateNeedMoney = Add<Text>("UpDateNeedMoney");
        garage.fullDateNeedMoney = Add<Text>("FullDateNeedMoney");
        garage.rewardFullyUpgradeButton = Add<RewardWatchAdButton>("RewardFullyUpgrade");
        garage.rewardOranment = Add<RewardWatchAdButton>("RewardOranment");
        garage.fruitbar = Add<FruitsBar>("FruitsBar");
        // Five icons as children of the bar; FreashIcon keeps the first nowLevel of them active,
        // so level 2 shows Fruit1 and Fruit2.
        garage.fruitbar.icons = Numbered("Fruit", 5, garage.fruitbar.gameObject);
        var coins = Obj("Coins");
        // The Text sits on the same object as Coins.
        coins.AddComponent<Coins>().text = coins.AddComponent<Text>();
    }

    static ItemListCtrl List(string name, string notification)
    {
        var list = Add<ItemListCtrl>(name);
        list.notification = notification;
        return list;
    }

    static void Level(int level)
    {
        var ui = Add<CarParkUICtrl>("UI");
        ui.gameRule = Add<CarParkGameRule>("GameRule");
        // The level number comes from the scene name; time 125 replaces the rule's default of 120
        // seconds.
        ui.gameRule.level = level;
        ui.gameRule.time = 125;
        ui.gameTimeText = Add<Text>("GameTime");
        ui.goodText = Add<Text>("Good");
        ui.infoText = Add<Text>("Info");
        // Pause, win and Fail start inactive, so GameObject.Find sees neither them nor their
        // children until they are shown.
        ui.pause = Panel("Pause", false);
        var choose = Add<CtrlChoose>("CtrlChoose", ui.pause);
        choose.yess = Numbered("Yes", 3, choose.gameObject);
        ui.win = Panel("win", false);
        ui.starBonue = Add<Text>("StarBonus", ui.win);
        ui.timeBonus = Add<Text>("TimeBonus", ui.win);
        ui.totalBonus = Add<Text>("TotalBonus", ui.win);
        ui.starInfo = Add<Text>("StarInfo", ui.win);
        ui.timeInfo = Add<Text>("TimeInfo", ui.win);
        ui.fail = Panel("Fail", false);
        ui.moneybar = Add<Image>("MoneyBar");
        ui.nowGetMoneytxt = Add<Text>("NowGetMoney");
        // Empty, so loops over it do nothing.
        ui.moneyEffectIamges = new Image[0];
        ui.effextMovetarget = Obj("EffectTarget").transform;
        ui.blackmask = Obj("BlackMask");
        ui.ctrls = Numbered("Ctrl", 3);
        ui.bestTime = Add<Text>("BestTime");
        ui.skipLevelRewardAdButtons = new[] { Add<RewardWatchAdButton>("SkipLevel1"), Add<RewardWatchAdButton>("SkipLevel2") };
        Add<Renderer>("ColorDoor").gameObject.AddComponent<ColorDoor>();
        // Point1 stays at the origin and so shows no pos in show; Point2 and Point3 are placed
        // below.
        var points = Numbered("Point", 3);
        points[1].transform.position = new Vector3(0, 0, 3);
        points[2].transform.position = new Vector3(2, 1, 5);
        Add<Animator>("Dancer1").gameObject.AddComponent<DancePeople>().transform.position = new Vector3(-1, 0, 5);
        Add<Animator>("Dancer2").gameObject.AddComponent<DancePeople>().transform.position = new Vector3(4, 0, 5);
        // C# evaluates the assignment's target first, so GoUpTriger is created, and listed by
        // show, before Car.
        Add<GoUpTriger>("GoUpTriger").car = Add<VehicleController>("Car").gameObject;
        Add<Collider>("Player");
    }
}
