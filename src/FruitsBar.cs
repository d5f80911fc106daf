using UnityEngine;
using GameDataEditor;

public class FruitsBar : MonoBehaviour
{
    public GameObject[] icons;

    // One icon for each upgrade level of the car.
    public void FreashIcon(GDECarData car)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].SetActive(i < car.nowLevel);
        }
    }
}
