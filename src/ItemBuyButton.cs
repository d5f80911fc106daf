/*
 * Clicking an unlocked item posts its list's notification with this button as sender; ItemListCtrl
 * sets both fields.
 */
using UnityEngine;
using GameDataEditor;

public class ItemBuyButton : MonoBehaviour
{
    public GDEItemData data;
    public ItemListCtrl list;

    public void OnClick()
    {
        // A locked item does nothing.
        if (data.isunlcok)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, list.notification);
        }
    }
}
