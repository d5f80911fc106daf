/*
 * Shows the user's coin count, read from Main's user data every half second after Start, and can
 * switch to the Shop scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{

    public Text text;
	// Use this for initialization
	void Start ()
    {
        InvokeRepeating("FreashCoins", 0.01f, 0.5f);
	}
	
    //刷新显示用户金币
	void FreashCoins()
    {
        text.text = string.Empty + Main.Sington().GetUserData().money;
    }


    //跳转到商店
    public void OnShop()
    {
       ChangeScene.StartChange("Shop", 2);
    }
    
}
