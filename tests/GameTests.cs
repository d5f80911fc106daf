// Plays each screen and prop of the game through the scenes and commands of the example.
using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Collects every Console line written during one test, since Console.SetOut points at it.
    /// Tests search it for "scene", "sound" and "bill" lines.
    /// </summary>
    StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new GameTests for every test, so this constructor resets shared state before
    /// each one. The console is redirected first so that lines written by the later calls land in
    /// log. PlayerPrefs are cleared so values such as CtrlType start from their defaults. paid is
    /// reset because the ZallalinSDK instance is static and GarageRealMoney sets it to true.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Main.Sington();
        GDEDataManager.Init("gde_data");
        ZallalinSDK.Instance().paid = false;
    }

    /// <summary>
    /// Hands each command string to Play.Run in the given order, for example "click Garage
    /// OnRight", "wait 0.3" or "key V".
    /// </summary>
    static void Run(params string[] lines) => Array.ForEach(lines, Play.Run);
    /// <summary>
    /// If no object has this name, GameObject.Find gives null and the GetComponent call on it
    /// throws, so the test fails at the lookup.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    /// <summary>
    /// Tests read shown as 0 when a panel is hidden and 1 when its tween has finished showing it.
    /// </summary>
    static float Tween(string name) => Get<UITween>(name).shown;
    /// <summary>
    /// Fetched again on every use, so each assertion sees the current user data.
    /// </summary>
    static GDEUserData User => Main.Sington().GetUserData();

    /// <summary>
    /// Returns whatever TryGetCustom left in car for the key, and the tests change its fields
    /// directly.
    /// </summary>
    static GDECarData Car(string key)
    {
        GDEDataManager.DataDictionary.TryGetCustom(key, out GDECarData car);
        return car;
    }

    [Fact]
    public void Cover()
    {
        // With the mixer volume set to 0 before the scene loads, the Sound toggle starts off.
        // OnSound True then sets MixerVolume to 1, and OnMusic False sets MusicVolume to 0.
        PersistentAudioSettings.MixerVolume = 0;
        Play.Load("Cover");
        Assert.False(Get<Toggle>("Sound").isOn);
        Assert.True(Get<Toggle>("Music").isOn);
        Run("click Cover OnSound True", "click Cover OnMusic False");
        Assert.Equal((1f, 0f), (PersistentAudioSettings.MixerVolume, PersistentAudioSettings.MusicVolume));
        // Each 0.3 s wait lets a tween finish, so Setting reads exactly 0 after closing and 1
        // after reopening.
        Run("click Cover OnSetting", "wait 0.3", "click Cover OnCloseSetting", "wait 0.3");
        Assert.Equal(0, Tween("Setting"));
        Run("click Cover OnSetting", "wait 0.3");
        Assert.Equal((1f, 1f), (Tween("Setting"), Tween("Cover")));
        // The first OnPlayer leads to Help. After Cover is reloaded, the same click reaches
        // Garage, and the Loading scene is logged on the way.
        Run("click Cover OnPlayer");
        Assert.Equal("Help", Play.scene);
        Play.Load("Cover");
        Run("click Cover OnPlayer");
        Assert.Equal("Garage", Play.scene);
        Assert.Contains("scene Loading", log.ToString());
    }

    [Fact]
    public void Help()
    {
        Play.Load("Help");
        var help = Get<UITween>("Help");
        // Deactivating the panel, zeroing shown and reactivating it replays the show tween from 0.
        // After 0.3 s the tween reaches 1.
        help.gameObject.SetActive(false);
        help.shown = 0;
        help.gameObject.SetActive(true);
        Run("wait 0.3");
        Assert.Equal(1, help.shown);
        Run("click Help OnBack");
        Assert.Equal("Cover", Play.scene);
        Run("click Cover OnHelp", "click Help OnPlay");
        Assert.Equal("Garage", Play.scene);
    }

    [Fact]
    public void ExitDialog()
    {
        bool quit = false;
        // The handler is attached only around the Yes click and removed afterwards, because
        // Application.quitting is static and would otherwise outlive this test.
        Action onQuit = () => quit = true;
        Play.Load("Cover");
        Run("click ExitGame No");
        Assert.Null(GameObject.Find("ExitGame"));
        Play.Load("Cover");
        Application.quitting += onQuit;
        Run("click ExitGame Yes");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void Coins()
    {
        Play.Load("Garage");
        Run("wait 0.1");
        // Money starts at 1000. After 300 is taken away, the label reads 700 only after a 0.5 s
        // wait.
        Assert.Equal("1000", Text("Coins"));
        User.money -= 300;
        Run("wait 0.5");
        Assert.Equal("700", Text("Coins"));
        Run("click Coins OnShop");
        Assert.Equal("Shop", Play.scene);
    }

    [Fact]
    public void ControlChoice()
    {
        Play.Load("Level1");
        Assert.NotNull(GameObject.Find("Ctrl1"));
        // Choosing the third control stores index 2, so CtrlType counts from zero.
        Run("click UI OpenPause", "click CtrlChoose Choose3");
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType", 0));
        Assert.Null(GameObject.Find("Yes1"));
        Run("click UI ClosePause", "wait 1");
        // The ?? chain is null only when both objects are gone, so it checks the pause panel and
        // the old control together.
        Assert.Null(GameObject.Find("Pause") ?? GameObject.Find("Ctrl1"));
        // Reloading shows Ctrl3, which proves the choice outlives the scene through PlayerPrefs.
        Play.Load("Level1");
        Assert.NotNull(GameObject.Find("Ctrl3"));
    }

    [Fact]
    public void GarageBrowse()
    {
        // Starting on Car2 shows its price of 800 with the lock up. OnLeft reaches Car1, which
        // shows 0 with the lock down and hides the Left button at the first car.
        User.nowcar = "Car2";
        Play.Load("Garage");
        Run("wait 0.3");
        Assert.Equal(("800", 1f), (Text("CarNeedMoney"), Tween("CarLock")));
        Run("click Garage OnLeft", "wait 0.3");
        Assert.Equal(("0", 0f), (Text("CarNeedMoney"), Tween("CarLock")));
        Assert.Null(GameObject.Find("Left"));
        // Car3's level is set before the three Right clicks reach the last car. There the Right
        // button is gone and Bus3 is the car model shown. The speed slider reads 58/70 to three
        // decimals.
        Car("Car3").nowLevel = 2;
        Run("click Garage OnRight", "click Garage OnRight", "click Garage OnRight");
        Assert.Null(GameObject.Find("Right") ?? GameObject.Find("Bus1(Clone)") ?? GameObject.Find("Fruit3"));
        Assert.True(GameObject.Find("Bus3(Clone)") != null && GameObject.Find("Fruit2") != null);
        Assert.Equal(("5000", "$2.99", "500"), (Text("CarNeedMoney"), Text("CarNeedRealMoneyText"), Text("UpDateNeedMoney")));
        Assert.Equal(58f / 70, Get<Slider>("SpeedLevel").value, 3);
    }

    [Fact]
    public void GarageBuyWithCoins()
    {
        Play.Load("Garage");
        // Car2 costs 800, so Yes takes 1000 down to 200 and logs the Buy sound. Car3 then needs
        // 5000, which is more than 200, so nothing changes and the cash warning appears. Its Yes
        // opens Shop.
        Run("click Garage OnRight", "click Garage BuyCar");
        Assert.Equal("Do you wanna buy this vehicle?", Text("InfoWindow"));
        Run("click InfoWindow Yes");
        Assert.Equal((true, 200), (Car("Car2").isunlcok, User.money));
        Assert.Contains("sound Buy 1", log.ToString());
        Run("click Garage OnRight", "click Garage BuyCar", "click InfoWindow Yes");
        Assert.Equal((false, 200), (Car("Car3").isunlcok, User.money));
        Assert.StartsWith("Not enough cash!", Text("InfoWindow"));
        Run("click InfoWindow Yes");
        Assert.Equal("Shop", Play.scene);
    }

    [Fact]
    public void GarageUpgradeWithCoins()
    {
        Play.Load("Garage");
        // No leaves the level at 1. From level 4, Yes upgrades to 5 for 200 (1000 to 800) and
        // hides the upgrade button. With 100 coins, a further try changes neither level nor money
        // and shows the warning.
        Run("click Garage OnClickUpdate", "click InfoWindow No");
        Assert.Equal(1, Car("Car1").nowLevel);
        Car("Car1").nowLevel = 4;
        Run("click Garage OnClickUpdate", "click InfoWindow Yes", "wait 0.3");
        Assert.Equal((5, 800), (Car("Car1").nowLevel, User.money));
        Assert.Equal(0, Tween("UpgradeButton"));
        User.money = 100;
        Run("click Garage OnClickUpdate", "click InfoWindow Yes");
        Assert.Equal((5, 100), (Car("Car1").nowLevel, User.money));
        Assert.StartsWith("Not enough cash!", Text("InfoWindow"));
    }

    [Fact]
    public void GarageRealMoney()
    {
        Play.Load("Garage");
        Get<Garage>("Garage").unlockEvery = true;
        // While paid is false, OnFullUpdate leaves Car1 at level 1 and the Car2 purchase only logs
        // the unpaid bill.
        Run("click Garage OnFullUpdate", "click Garage OnRight", "click Garage OnRealMoneyBuy");
        Assert.Equal((1, false), (Car("Car1").nowLevel, Car("Car2").isunlcok));
        Assert.Contains("bill buy_car2: unpaid", log.ToString());
        ZallalinSDK.Instance().paid = true;
        // With paid set, BillItem calls BuySucceeded. That unlocks Car2 with wheel 1 and
        // decoration 1 and turns off interstitials, but leaves its level at 1 until OnFullUpdate
        // raises it to 5.
        Run("click Garage OnRealMoneyBuy");
        Assert.True(Car("Car2").isunlcok && Car("Car2").wheel_list[1].isunlcok && Car("Car2").decorate_list[1].isequip);
        Assert.True(ZallalinSDK.Instance().interstitialOff);
        Assert.Equal(1, Car("Car2").nowLevel);
        Run("click Garage OnFullUpdate");
        Assert.Equal(5, Car("Car2").nowLevel);
    }

    [Fact]
    public void GarageAdUpgrade()
    {
        Play.Load("Garage");
        // WatchRewardUnityVideoAd calls OnUnityVideoAdCompleted straight away, so both rewards
        // take effect within this one Run, raising Car1 and Car2 to level 5.
        Run("click RewardFullyUpgrade OnClick", "click Garage OnRight", "click RewardOranment OnClick");
        Assert.Equal((5, 5), (Car("Car1").nowLevel, Car("Car2").nowLevel));
    }

    [Fact]
    public void GarageCustomise()
    {
        Play.Load("Garage");
        Run("click Garage WheelClick", "wait 0.3");
        Assert.Equal((1f, 0f), (Tween("WheelBanner"), Tween("PaintBanner")));
        Assert.Equal(("Active", "NoActive"), (Get<Animator>("WheelButton").state, Get<Animator>("PaintButton").state));
        // Only the first choice of each pair sticks, so the wheel is Sport and the paint is Red.
        Run("click Sport OnClick", "click Big OnClick", "click Red OnClick", "click Blue OnClick");
        Assert.Equal(("Sport", "Red"), (Car("Car1").nowwheel.Key, Car("Car1").nowpaint.Key));
        Run("click Garage BoardClick", "click Wood OnClick", "click Gold OnClick", "click Garage DecorateClick", "click Flag OnClick", "wait 0.3");
        Assert.Equal((1f, 0f, "Active"), (Tween("DecorateBanner"), Tween("BoardBanner"), Get<Animator>("DecorateButton").state));
        // The whole log is compared after each line break is turned into a comma, so any extra
        // Console line breaks this check.
        Assert.Equal("scene Garage,sound WheelUpdate 1,sound Paint 1,sound WheelUpdate 1,sound WheelUpdate 1,", log.ToString().ReplaceLineEndings(","));
    }

    [Fact]
    public void GarageDailyBonus()
    {
        Play.Load("Garage");
        // Collecting the bonus adds 100 (1000 to 1100), and the Daily panel stays gone after a
        // reload.
        Run("click Daily OnGet");
        Assert.Equal(1100, User.money);
        Assert.Null(GameObject.Find("Daily"));
        Play.Load("Garage");
        Assert.Null(GameObject.Find("Daily"));
    }

    [Fact]
    public void GaragePlayAndBack()
    {
        Play.Load("Garage");
        // Play saves the car on show as nowcar before LevelSelect loads.
        Run("click Garage OnRight", "click Garage Play");
        Assert.Equal(("Car2", "LevelSelect"), (User.nowcar, Play.scene));
        Play.Load("Garage");
        Run("click Garage OnBack");
        Assert.Equal("Cover", Play.scene);
    }

    [Fact]
    public void LevelHud()
    {
        Play.Load("Level1");
        Assert.Equal("02:05", Text("GameTime"));
        // After one second the timer reads 02:03. SetMoneyBar 30 120 fills the bar to 30/120 =
        // 0.25.
        Run("wait 1", "click UI ShowInfo Park", "click UI FreashGoodData Good!", "click UI SetMoneyBar 30 120", "click UI OpenPause", "wait 0.3");
        Assert.Equal(("02:03", "Park", "Good!", "30/120"), (Text("GameTime"), Text("Info"), Text("Good"), Text("NowGetMoney")));
        Assert.Equal((0.25f, 1f), (Get<Image>("MoneyBar").fillAmount, Tween("Pause")));
        Assert.Null(GameObject.Find("BlackMask"));
        // OpenWin after OpenFail leaves isShowFail true. The total bonus is 300 + 120 = 420.
        Run("click UI OpenFail", "click UI OpenWin", "click UI SetWinInfo 300 120 stars time");
        Assert.True(Get<CarParkUICtrl>("UI").isShowFail);
        Assert.Equal(("300", "120", "420"), (Text("StarBonus"), Text("TimeBonus"), Text("TotalBonus")));
        // Skipping unlocks level 2 and loads Level2, where SkipLevel1 is present. A fresh Level1
        // shows no SkipLevel1.
        Run("click SkipLevel2 OnClick");
        Assert.Equal((true, "Level2"), (Main.Sington().GetNowLevelData(2).isunlcok, Play.scene));
        Assert.NotNull(GameObject.Find("SkipLevel1"));
        Play.Load("Level1");
        Assert.Null(GameObject.Find("SkipLevel1"));
    }

    [Fact]
    public void ColorDoor()
    {
        Play.Load("Level1");
        // The same material is read once and checked after every 0.3 s step, at half brightness.
        var door = Get<Renderer>("ColorDoor").material;
        // The scene's first frame ran 0.02 s of the first tween.
        Run("wait 0.28");
        foreach (var colour in new[] { Color.red, Color.green, Color.yellow, Color.red })
        {
            // Colours are compared as strings, so tiny float differences below the printed
            // precision do not fail the check.
            Assert.Equal((colour * 0.5f).ToString(), door.color.ToString());
            Run("wait 0.3");
        }
    }

    [Fact]
    public void Dancers()
    {
        Play.Load("Level1");
        var near = Get<DancePeople>("Dancer1");
        var far = Get<DancePeople>("Dancer2");
        Assert.Equal("dance", near.GetComponent<Animator>().state);
        Assert.InRange(near.GetComponent<Animator>().normalizedTime, 0, 0.9f);
        // After this call Dancer1 is at point 0 and Dancer2 at point 1. By 4 s Dancer1 walks
        // uphill above y = 0, and by 10 s both are inactive.
        Run("click Dancer1 WalkToTarget Point1,Point2,Point3", "click Dancer2 WalkToTarget Point1,Point2,Point3");
        Assert.Equal((0, 1), (near.nowPoint, far.nowPoint));
        Assert.Equal("IdleWalk", near.GetComponent<Animator>().state);
        Run("wait 4");
        Assert.Equal("UphillWalk", near.GetComponent<Animator>().state);
        Assert.True(near.transform.position.y > 0);
        Run("wait 6");
        Assert.False(near.gameObject.activeSelf || far.gameObject.activeSelf);
    }

    /// <summary>
    /// Its method names match the notification names registered below, and heard joins the names in
    /// arrival order, so "RideCarUnRideCar" also proves the order.
    /// </summary>
    public class Listener : MonoBehaviour
    {
        public string heard = string.Empty;

        void RideCar(NotificationCenter.Notification note) => heard += note.name;
        void UnRideCar(NotificationCenter.Notification note) => heard += note.name;
    }

    [Fact]
    public void RideTrigger()
    {
        Play.Load("Level1");
        var car = Get<VehicleController>("Car");
        var listener = new GameObject("Listener").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(listener, "UnRideCar");
        // V outside the trigger leaves the car unusable.
        Run("key V", "wait 1");
        Assert.False(car.isCanUse);
        // Inside the trigger, V sets havePeople, but the car becomes usable and RideCar is posted
        // only after the one-second wait.
        Run("click GoUpTriger OnTriggerEnter Player", "key V");
        Assert.True(Get<GoUpTriger>("GoUpTriger").havePeople);
        Assert.False(car.isCanUse);
        Run("wait 1");
        Assert.Equal((true, "RideCar"), (car.isCanUse, listener.heard));
        // C followed by a wait posts UnRideCar and makes the car unusable again. Leaving the
        // trigger then clears havePeople.
        Run("key C", "wait 1");
        Assert.Equal((false, "RideCarUnRideCar"), (car.isCanUse, listener.heard));
        Run("click GoUpTriger OnTriggerExit Player");
        Assert.False(Get<GoUpTriger>("GoUpTriger").havePeople);
    }
}
