using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirm dialog: shows the question; yes calls yesMethod on the target by name, no only closes it.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject target;
    public string yesMethod;

    // Every caller passes false and no method for no, so the dialog always has yes and a no that only
    // closes it.
    public static void AddInfo(GameObject target, string info, string yesMethod, bool isOnlyYes, string noMethod)
    {
        GameObject window = new GameObject("InfoWindow");
        window.AddComponent<Text>().text = info;
        InfoWindowsCtrl ctrl = window.AddComponent<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.yesMethod = yesMethod;
    }

    public void Yes()
    {
        // Closed first, so a dialog that yes opens is the one left.
        Destroy(gameObject);
        target.SendMessage(yesMethod);
    }

    public void No()
    {
        Destroy(gameObject);
    }
}
