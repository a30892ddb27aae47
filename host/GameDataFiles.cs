using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// The values Unity kept in the scene's inspector, read from the data files shipped with the game
/// (Data/cars.json, stages.json, products.json): one loader for both scenes.
/// </summary>
public static class GameDataFiles
{
    static List<T> Read<T>(string file)
    {
        return JsonMapper.ToObject<List<T>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
    }

    public static List<CarProperty> Cars() { return Read<CarProperty>("cars.json"); }

    public static List<SceneProperty> Stages() { return Read<SceneProperty>("stages.json"); }

    public static List<ProductAttribute> Products() { return Read<ProductAttribute>("products.json"); }
}
