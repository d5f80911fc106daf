/*
 * Plain data records for cars, their items, the player and levels. The data manager fills the
 * public fields from the data file by field name, then writes the entry's name into Key. Each
 * loaded entry is one shared object, so a change such as isunlcok = true is seen by every holder
 * until the file is loaded again.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// The game data classes, one for each schema of gde_data.json, as the data editor generates them.
    /// </summary>
    public class GDECarData
    {
        /// <summary>
        /// Not read from the file; TryGetCustom sets it after deserializing.
        /// </summary>
        public string Key;
        // The model shown, under ShowBus/.
        public string toshow;
        public bool isunlcok;
        public int money;
        public int upDateMoney;
        public int nowLevel;
        public int speed;
        public int speedAdd;
        public int handl;
        public int handlAdd;
        public int isbgm;
        public string buycarkeykey;
        public string fullUpdatekey;
        public string buycarneedrealmoney;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public List<GDEItemData> borad_list;
        public List<GDEItemData> decorate_list;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
    }

    public class GDEItemData
    {
        public string Key;
        public bool isunlcok;
        public bool isequip;
    }

    public class GDEUserData
    {
        public string Key;
        public int money;
        public string nowcar;
    }

    public class GDELevelData
    {
        public string Key;
        public bool isunlcok;
    }
}
