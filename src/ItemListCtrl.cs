using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// One of the garage's item lists (paints, wheels, boards, decorations): a button for each item of the
/// car shown.
/// </summary>
public class ItemListCtrl : MonoBehaviour
{
    // What this list's buttons post: ChangeColor, ChangeWheel, ChangeBoard or ChangeDecorate.
    public string notification;

    List<GameObject> buttons = new List<GameObject>();

    public void CreatList(List<GDEItemData> list)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Destroy(buttons[i]);
        }
        buttons.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject button = new GameObject(list[i].Key);
            button.transform.SetParent(transform, false);
            ItemBuyButton buy = button.AddComponent<ItemBuyButton>();
            buy.data = list[i];
            buy.list = this;
            buttons.Add(button);
        }
    }
}
