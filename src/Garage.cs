/*
 * Runs the garage screen, where the player browses vehicles, buys or upgrades them and picks
 * paint, wheels, boards and decorations. Start loads every "Car" schema entry into cars and
 * instantiates one preview per car in the same order, so an index into cars also indexes carShows.
 * FreashPage redraws everything for cars[nowCar] and runs after every selection change, purchase
 * or upgrade. Item choices arrive as notifications from ItemBuyButton senders. Purchases use
 * in-game money, SDK billing or rewarded ads, and billing and ad results come back through the
 * overridden callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using System;
using DG.Tweening;
using UnityEngine.UI;


public class Garage : ZallalinComponent
{

    
    public List<GDECarData> cars = new List<GDECarData>();
    /// <summary>
    /// Holds one instantiated preview per entry of cars, in the same order, filled in Start.
    /// </summary>
    public List<GameObject> carShows = new List<GameObject>();
    //现在选中的车
    public int nowCar = 0;
    //条形UI
    public FruitsBar fruitbar;

    public Transform busSpace;
    public Transform ccamera;

    public GameObject daily;
    
    public GameObject rightButton;
    public GameObject leftButton;
    //车的费用
    public Text carNeedMoney;

    //四种物品生成列表
    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl borads;
    public ItemListCtrl decorate;

    //升级UI
    public Slider speedLevel;
    public Slider speedMaxLevel;
    public Slider handlLevel;
    public Slider handlMaxLevel;

    //升级需要的钱
    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    public RewardWatchAdButton rewardFullyUpgradeButton;
    public RewardWatchAdButton rewardOranment;

    /// <summary>
    /// Records whether the CarLock tween was last shown. FreashPage uses it to call Show or Hide
    /// only when the lock state actually changes.
    /// </summary>
    bool isnowPageLock = false;
    string currbut = "Paintbutanim";


    /// <summary>
    /// When set, a real-money car purchase also unlocks every paint, wheel, board and decoration of
    /// that car, and equips every decoration.
    /// </summary>
    public bool unlockEvery = false;

    // Use this for initialization
    void Start ()
    {
        List<string> keys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < keys.Count; i++)
        {
            GDECarData newdata;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out newdata);
            cars.Add(newdata);
        }
        //显示所有车的显示对象
        for (int i = 0; i < cars.Count; i++)
        {
            // The preview prefab loads from Resources at "ShowBus/" plus the car's toshow value.
            // SetParent with false keeps its local position under busSpace.
            GameObject carShow = Instantiate(Resources.Load("ShowBus/" +cars[i].toshow)) as GameObject;
            carShow.transform.SetParent(busSpace, false);
            carShows.Add(carShow);
            // If no key matches the user's saved car, nowCar stays 0.
            if(cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
              
                nowCar = i;

            }
        }
        // This must run after carShows is filled, because FreashPage indexes carShows[nowCar].
        // PaintClick then opens the paint tab by default.
        FreashPage();
        PaintClick();
        // The four notification names match the handler methods below, each taking a Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeDecorate");

        if (!DailyBonusCtrl.IsGot())
        {
            daily.SetActive(true);
        }
        // Both ad buttons get the same callbacks, so finishing either ad runs
        // SuccessFullUpgradeNowCar. The null checks let a scene omit either button.
        if (rewardFullyUpgradeButton != null)
        {
            rewardFullyUpgradeButton.availableActionButton = OnClickWatchVideo;
            rewardFullyUpgradeButton.finishWatchAdAction = SuccessFullUpgradeNowCar;
        }
        if (rewardOranment != null)
        {
            rewardOranment.availableActionButton = OnClickWatchVideo;
            rewardOranment.finishWatchAdAction = SuccessFullUpgradeNowCar;
        }
    }

    public void OnClickWatchVideo()
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
    }

    /// <summary>
    /// This overload passes the clicked button to the SDK, while the parameterless one passes this
    /// component.
    /// </summary>
    public void OnClickWatchVideo(RewardWatchAdButton targetButton)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(targetButton);
    }

    /// <summary>
    /// A completed ad for this component grants the same full upgrade as the ad buttons.
    /// </summary>
    public override void OnUnityVideoAdCompleted()
    {
        SuccessFullUpgradeNowCar();
    }

    /// <summary>
    /// The billing result for buycarkeykey comes back through BuySucceeded.
    /// </summary>
    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }

    public override void BuySucceeded()
    {
        // Both the car purchase and the full-upgrade purchase come back through this callback. It
        // tells them apart only by lock state: a locked current car gets unlocked, and an unlocked
        // one is fully upgraded.
        if (GetNowCar().isunlcok == false)
        {
            GetNowCar().isunlcok = true;
            if (unlockEvery)
            {
                UnlockAllTyreAndPaints();
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
            FreashPage();
            MasterAudio.PlaySound("Buy", 1);
        }
        else
        {
            SuccessFullUpgradeNowCar();
        }
        
    }

    [ContextMenu("UnlockAllTyreAndPaints")]
    void UnlockAllTyreAndPaints()
    {
        // GetNowCar is read again on each pass. Only decorations are also equipped, not just
        // unlocked.
        for (int i = 0; i < GetNowCar().paint_list.Count; i++)
        {
            GetNowCar().paint_list[i].isunlcok = true;
        }
        for (int i = 0; i < GetNowCar().wheel_list.Count; i++)
        {
            GetNowCar().wheel_list[i].isunlcok = true;
        }
        for (int i = 0; i < GetNowCar().borad_list.Count; i++)
        {
            GetNowCar().borad_list[i].isunlcok = true;
        }
        for (int i = 0; i < GetNowCar().decorate_list.Count; i++)
        {
            Debug.Log("成功购买装饰物");
            GetNowCar().decorate_list[i].isunlcok = true;
            GetNowCar().decorate_list[i].isequip = true;
        }
    }

    void SuccessFullUpgradeNowCar()
    {
        // Jumps straight to level 5, the cap FreashPage uses to hide the upgrade button and to
        // size the max bars.
        cars[nowCar].nowLevel = 5;
        FreashPage();
        MasterAudio.PlaySound("upgrade", 1);
    }

    public void Play()
    {       
        // The selected car's key is saved to user data before the scene changes, so it becomes the
        // user's current car.
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;

        ChangeScene.StartChange("LevelSelect", 2);
    }
    //改变颜色
    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender is cast to ItemBuyButton, so a notification from any other sender type throws
        // InvalidCastException. Its data becomes the car's current paint.
        GetNowCar().nowpaint = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("Paint", 1);
    }
    //改变轮胎
    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate", 1);
    }
    //改变木牌
    void ChangeBoard(NotificationCenter.Notification note)
    {
        // Unlike paint and wheel, this handler stores no selection; it only posts the refresh and
        // plays the sound.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate", 1);
    }
    //改变装饰物
    void ChangeDecorate(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate", 1);
    }
    //获取现在的汽车数据
    public GDECarData GetNowCar()
    {
        // There is no bounds check here; OnLeft and OnRight keep nowCar inside cars.
        return cars[nowCar];
    }

    //返回到封面
    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }



    void FreashPage()
    {
        // The left arrow hides on the first car and the right arrow on the last, so with a single
        // car both are hidden.
        if(nowCar == 0)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }
        if(nowCar == cars.Count-1)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }
        //刷新显示的车的模型
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);

        //判断是否显示为解锁状态
        if(cars[nowCar].isunlcok == true)
        {
            if(isnowPageLock == true)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            if(isnowPageLock == false)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }

        //刷新四种物品生成列表的信息
        paints.CreatList(cars[nowCar].paint_list);
        wheels.CreatList(cars[nowCar].wheel_list);
        borads.CreatList(cars[nowCar].borad_list);
        decorate.CreatList(cars[nowCar].decorate_list);
        //刷新当前的升级费用
        upDateNeedMoney.text = string.Empty + cars[nowCar].upDateMoney;
        fullDateNeedMoney.text = "$1.99";
        // At level 5 or higher the upgrade button hides. UpgradeYes itself does not check this
        // cap.
        if(cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        // With isbgm equal to 1 the Nowheel tween hides and OnlyMoney is targeted; otherwise the
        // reverse happens.
        if(cars[nowCar].isbgm == 1)
        {
            UITween.HideTween("Nowheel");
            UITween.SetTweenTarget("OnlyMoney");
        }
        else
        {
            UITween.SetTweenHide("OnlyMoney");
            UITween.ShowTween("Nowheel");
        }
                 
        //刷新加速度的条信息
        float speedNow = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float speedMax = cars[nowCar].speed +5* cars[nowCar].speedAdd;
        float handlNow = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float handlMax = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;
        speedLevel.value = speedNow / 70;
        speedMaxLevel.value = speedMax / 70;
        handlLevel.value = handlNow / 60;
        handlMaxLevel.value = handlMax / 60;
        //刷新水果条UI
        fruitbar.FreashIcon(cars[nowCar]);
        //刷新买车费用
        carNeedMoney.text = string.Empty + cars[nowCar].money;
        // The object is found by name on every refresh, so the scene must contain an object called
        // CarNeedRealMoneyText with a Text component.
        GameObject.Find("CarNeedRealMoneyText").GetComponent<Text>().text = "$" + GetNowCar().buycarneedrealmoney;
    }

    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        // The purchase result arrives in BuySucceeded, which takes the upgrade branch only while
        // the current car is unlocked.
        ZallalinSDK.Instance().BillItem(this, GetNowCar().fullUpdatekey);
    }

    //点击升级按钮
    public void OnClickUpdate()
    {

        // The confirm handler is named by the string "UpgradeYes", so it must match that method's
        // name.
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna upgrade this vehicle?", "UpgradeYes", false, string.Empty);
    }

    //升级确认
    void UpgradeYes()
    {
        //判断升级所需的钱是否足够
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            //足够则升级
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade",1);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }

    //确认购买车
    public void BuyCar()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna buy this vehicle?", "BuyCarYes", false, string.Empty);
    }
    
    void BuyCarYes()
    {
        //判断是否足够购买车
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            //购买车
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy", 1);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
        
    }
    //跳转到商店
    void GoShop()
    {
        
        ChangeScene.StartChange("Shop", 2);
    }
    //向左
    public void OnLeft()
    {
        // Steps left and clamps at the first car.
        nowCar--;
        if(nowCar<0)
        {
            nowCar = 0;
        }
        FreashPage();
    }
    public void OnRight()
    {
        // Steps right, then steps back if it passed the last car.
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }
        FreashPage();
    }

    /// <summary>
    /// Each tab handler shows one banner and hides the other three, then marks one
    /// GarageButtonStateCtrl active. The buttons are looked up by name on every click.
    /// </summary>
    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BoardBanner");
        UITween.HideTween("DecorateBanner");

        GameObject.Find("PaintButton").GetComponent<GarageButtonStateCtrl>().SetActive();
        GameObject.Find("WheelButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("BoardButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("DecorateButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
    }

    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BoardBanner");
        UITween.HideTween("DecorateBanner");

        GameObject.Find("WheelButton").GetComponent<GarageButtonStateCtrl>().SetActive();
        GameObject.Find("PaintButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("BoardButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("DecorateButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
    }

    public void BoardClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("DecorateBanner");
        UITween.ShowTween("BoardBanner");
        GameObject.Find("BoardButton").GetComponent<GarageButtonStateCtrl>().SetActive();
        GameObject.Find("PaintButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("WheelButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("DecorateButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
    }


    public void DecorateClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BoardBanner");
        UITween.ShowTween("DecorateBanner");
        GameObject.Find("DecorateButton").GetComponent<GarageButtonStateCtrl>().SetActive();
        GameObject.Find("BoardButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("PaintButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
        GameObject.Find("WheelButton").GetComponent<GarageButtonStateCtrl>().SetNoActive();
    }

    // Update is called once per frame
    void Update ()
    {
      
    }
}
