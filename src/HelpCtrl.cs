/*
 * Plays the Help tween whenever the object is enabled; its buttons switch to the Cover or Garage
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpCtrl : MonoBehaviour
{

  
    void OnEnable()
    {
        UITween.ShowTween("Help");
    }


    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }
    public void OnPlay()
    {
        ChangeScene.StartChange("Garage", 2);
    }

    
}
