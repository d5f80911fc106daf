/*
 * Drives the parking level's HUD and its pause, win and fail panels. Every frame it rewrites the
 * clock from gameRule.time, and other code calls its public methods to update the info text, the
 * money bar and the win summary. On Start it wires the skip-level ad buttons to gameRule
 * callbacks, schedules blackmask for destruction after half a second, and shows the control scheme
 * stored under the "CtrlType" preference. That preference is the same index CtrlChoose writes, so
 * it must stay within the bounds of ctrls.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{

    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;

    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    //全星奖励
    public Text starBonue;
    //时间奖励
    public Text timeBonus;
    //总计
    public Text totalBonus;
    //星星任务
    public Text starInfo;
    //时间要求内完成
    public Text timeInfo;
    //条形状显示
    public Image moneybar;
    //现在获得的钱
    public Text nowGetMoneytxt;
    //粒子效果图片
    public Image[] moneyEffectIamges;
    //目标地点
    public Transform effextMovetarget;
    public GameObject blackmask;
    public bool isShowFail = false;

    //控制方式
    public GameObject[] ctrls;
    //最高成绩
    public Text bestTime;

    public RewardWatchAdButton[] skipLevelRewardAdButtons;
    
	void Start ()
    {
        InitSkipLevelButton();
        Destroy(blackmask, 0.5f);
        FreashCtrl();
	}

    [ContextMenu("InitSkipLevelButton")]
    void InitSkipLevelButton()
    {
        // If the next level is already unlocked, every skip button is hidden. The loop below still
        // wires their callbacks in both cases.
        if (Main.Sington().GetNowLevelData(gameRule.level + 1).isunlcok == true)
        {
            for (int i = 0; i < skipLevelRewardAdButtons.Length; i++)
            {
                skipLevelRewardAdButtons[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < skipLevelRewardAdButtons.Length; i++)
        {
            skipLevelRewardAdButtons[i].availableActionButton = gameRule.OnClickWatchVideo;
            skipLevelRewardAdButtons[i].finishWatchAdAction = gameRule.SkipToNextLevel;
        }
    }

    //打开暂停面板
    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }

    //关闭暂停面板
    public void ClosePause()
    {

        FreashCtrl();
        UITween.HideTween("Pause");
        // HideTween starts at once, but the panel object stays active for one more second before
        // it is switched off.
        DOVirtual.DelayedCall(1, () =>
        {
            pause.SetActive(false);
        });
    }

    //打开失败面板
    public void OpenFail()
    {
        // This flag blocks repeat calls from reopening the panel and replaying its tween. Nothing
        // here resets it, so the fail panel shows at most once per instance.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
       
    }

    //刷新操作UI
    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }
        // Only the chosen scheme stays active, and it defaults to index 0. A stored value outside
        // the range of ctrls throws IndexOutOfRangeException.
        ctrls[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
    }
    //打开胜利面板
    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    //设置胜利界面的信息
    public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB)
    {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    private void Update()
    {
        FreashTime();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
    }

    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }

    //改变金钱条UI
    public void SetMoneyBar(int nowmoney,int totalmoney)
    {
        // The bar tweens to the ratio over 0.3 seconds. For example, 30 of 120 gives 0.25 and the
        // text "30/120".
        moneybar.DOFillAmount((float)nowmoney / totalmoney,0.3f);
        nowGetMoneytxt.text = nowmoney + "/" + totalmoney;
    }

    //刷新时间UI
    private void FreashTime()
    {
        // For example, time 125.7 gives mins 2 and sec 5, shown as "02:05". Past 99 minutes the
        // minutes field grows to three digits.
        int mins = (int)(gameRule.time / 60);
        int sec = (int)(gameRule.time - mins * 60);
        gameTimeText.text = mins.ToString("00") + ":" + sec.ToString("00");
    }
    //获取当前的时间字符串
    public string GetTimeString(float mtime)
    {
        // Uses the same split and "00" formatting as FreashTime, but for any value passed in
        // rather than the live game time.
        int mins = (int)(mtime / 60);
        int sec = (int)(mtime - mins * 60);
        return mins.ToString("00") + ":" + sec.ToString("00");
    }
}
