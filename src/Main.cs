using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The one shared entry to the game data; created and loaded on the first call of Sington.
/// </summary>
public class Main
{
    static Main instance;

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
            GDEDataManager.Init("gde_data");
        }
        return instance;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        return GDEDataManager.GetAllDataKeysBySchema(schema);
    }

    // The player.
    public GDEUserData GetUserData()
    {
        GDEUserData data;
        GDEDataManager.DataDictionary.TryGetCustom("User", out data);
        return data;
    }

    // Level n.
    public GDELevelData GetNowLevelData(int level)
    {
        GDELevelData data;
        GDEDataManager.DataDictionary.TryGetCustom("Level" + level, out data);
        return data;
    }
}
