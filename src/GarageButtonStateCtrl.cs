using UnityEngine;

/// <summary>
/// A garage tab button: its animator shows whether it is the chosen tab.
/// </summary>
public class GarageButtonStateCtrl : MonoBehaviour
{
    public void SetActive()
    {
        GetComponent<Animator>().Play("Active", -1, 0);
    }

    public void SetNoActive()
    {
        GetComponent<Animator>().Play("NoActive", -1, 0);
    }
}
