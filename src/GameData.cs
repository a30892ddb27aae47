/*
 * Keeps all saved game data in one static Hashtable and persists it as a text file under
 * persistentDataPath. Load parses the file into the table, the typed Set and Get methods edit and
 * read it in memory, and Save writes the whole table back after a change. Each record is a type
 * name, key and value joined by one separator, and records are split by another. Ints, longs,
 * floats, doubles and bools come back typed; everything else comes back as a string. Int values
 * are XOR-masked with a fixed constant in memory but stored unmasked in the file, so each read and
 * write path must apply the mask.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using LitJson;

/// <summary>
///游戏数据管理类
/// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Load splits the file on this first, then splits each record on SEPARATOR_KEYVALUE into
    /// exactly three parts: type name, key and value.
    /// </summary>
    private const string SEPARATOR_ITEM = "\n_|_\n";
    private const string SEPARATOR_KEYVALUE = " _|_ ";

    // 数据缓存
    private static Hashtable mapGameData = new Hashtable();
    // 存储路径
    static private readonly string fileName = Application.persistentDataPath + "/GameData.txt";
    // 数据是否已经加载
    static private bool isLoaded = false;
    // 数据是否发生改变
    static private bool hasChanged = false;

    /// <summary>
    /// 加载游戏数据(需要优先调用)
    /// </summary>
    public static void Load()
    {
        // Loads only once, and only if the file exists. With no file, isLoaded stays false and a
        // later call tries again.
        if (!isLoaded && File.Exists(fileName))
        {
            // Lets LitJson read JSON integers into long fields when objects are rebuilt later.
            JsonMapper.RegisterImporter<int, long>(ImporterFunc);
            isLoaded = true;
            if (Debug.isDebugBuild)
            {
                Debug.Log(fileName);
            }
            string str = File.ReadAllText(fileName);
            if (!string.IsNullOrEmpty(str))
            {
                string strData = str;
                mapGameData.Clear();
                // Empty pieces, such as the one after the trailing separator, are dropped.
                string[] lsStr = strData.Split(new string[] { SEPARATOR_ITEM }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string sItem in lsStr)
                {
                    // Each record is parsed in its own try block, so a bad number or a duplicate
                    // key is logged and skipped without stopping the rest.
                    try
                    {
                        string[] lsResult = sItem.Split(new string[] { SEPARATOR_KEYVALUE }, StringSplitOptions.None);
                        // Records that do not split into three parts are logged and ignored.
                        if (lsResult.Length == 3)
                        {
                            if (lsResult[0] == typeof(Int32).Name)
                            {
                                // Ints in the file are plain; masking them on load makes the
                                // in-memory form match what Set produces.
                                mapGameData.Add(lsResult[1], Int32.Parse(lsResult[2]) ^ 2023406814);
                            }
                            else if (lsResult[0] == typeof(Int64).Name)
                            {
                                mapGameData.Add(lsResult[1], Int64.Parse(lsResult[2]));
                            }
                            else if (lsResult[0] == typeof(Single).Name)
                            {
                                mapGameData.Add(lsResult[1], Single.Parse(lsResult[2]));
                            }
                            else if (lsResult[0] == typeof(Double).Name)
                            {
                                mapGameData.Add(lsResult[1], Double.Parse(lsResult[2]));
                            }
                            else if (lsResult[0] == typeof(bool).Name)
                            {
                                mapGameData.Add(lsResult[1], bool.Parse(lsResult[2]));
                            }
                            else
                            {
                                // Unknown type names, including class names of objects saved as
                                // JSON, stay as raw strings until Get<T> converts them.
                                mapGameData.Add(lsResult[1], lsResult[2]);
                            }
                        }
                        else
                        {
                            Debug.LogError("Deserialize() Error: " + sItem + " has " + lsResult.Length + " element(s).");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError(ex.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Widens int to long for the importer registered in Load.
    /// </summary>
    private static long ImporterFunc(Int32 input)
    {
        return input;
    }

    /// <summary>
    /// 判断中是否包含某个字段
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool HasKey(string key)
    {
        return mapGameData.ContainsKey(key);
    }
    /// <summary>
    /// 设置值类型句柄公共方法
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetInt(string key, Int32 value)
    {
        Set(key, value);
    }
    public static void SetFloat(string key, Single value)
    {
        Set(key, value);
    }
    public static void SetBool(string key, System.Boolean value)
    {
        Set(key, value);
    }
    public static void SetString(string key, string value)
    {
        Set(key, value);
    }
    /// <summary>
    /// Masking depends on the compile-time type T, so SetInt masks, while other values are stored
    /// as given. Any write marks the data for Save.
    /// </summary>
    public static void Set<T>(string key, T value)
    {
        Type type = typeof(T);
        if (type == typeof(Int32))
        {
            if (mapGameData.ContainsKey(key))
            {
                mapGameData[key] = (Int32)(object)value ^ 2023406814;
            }
            else
            {
                mapGameData.Add(key, (Int32)(object)value ^ 2023406814);
            }
        }
        else
        {
            if (mapGameData.ContainsKey(key))
            {
                mapGameData[key] = value;
            }
            else
            {
                mapGameData.Add(key, value);
            }
        }

        hasChanged = true;
    }

    /// <summary>
    /// 获取值类型句柄公共方法
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static Int32 GetInt(string key, Int32 defaultValue = 0)
    {
        if (mapGameData.ContainsKey(key) && mapGameData[key] is Int32)
        {
            // Only boxed Int32 entries count. A missing key or another type returns the default,
            // which is not masked.
            return (Int32)mapGameData[key] ^ 2023406814;
        }

        return defaultValue;
    }
    public static Single GetFloat(string key, Single defaultValue = 0)
    {
        if (mapGameData.ContainsKey(key) && mapGameData[key] is Single)
        {
            return (Single)mapGameData[key];
        }

        return defaultValue;
    }
    public static System.Boolean GetBool(string key, System.Boolean defaultValue = false)
    {
        if (mapGameData.ContainsKey(key) && mapGameData[key] is System.Boolean)
        {
            return (System.Boolean)mapGameData[key];
        }

        return defaultValue;
    }
    public static string GetString(string key, string defaultValue = "")
    {
        if (mapGameData.ContainsKey(key) && mapGameData[key] is string)
        {
            return (string)mapGameData[key];
        }

        return defaultValue;
    }
    /// <summary>
    /// Primitive types go through their typed getters. For other types, a stored T is returned
    /// directly; otherwise the stored string is parsed as JSON into T and replaces the table entry,
    /// so later reads skip parsing. Any exception is logged and the default is returned, as it is
    /// for a missing key.
    /// </summary>
    public static T Get<T>(string key, [Optional]T defaultValue)
    {
        if (HasKey(key))
        {
            try
            {
                if (typeof(T) == typeof(Int32))
                {
                    return (T)(object)GetInt(key, (Int32)(object)defaultValue);
                }
                else if (typeof(T) == typeof(Single))
                {
                    return (T)(object)GetFloat(key, (Single)(object)defaultValue);
                }
                else if (typeof(T) == typeof(System.Boolean))
                {
                    return (T)(object)GetBool(key, (System.Boolean)(object)defaultValue);
                }
                else if (typeof(T) == typeof(string))
                {
                    return (T)(object)GetString(key, (string)(object)defaultValue);
                }
                else if (mapGameData[key] is T)
                {
                    return (T)mapGameData[key];
                }
                else
                {
                    mapGameData[key] = JsonMapper.ToObject<T>(mapGameData[key].ToString());
                    return (T)mapGameData[key];
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("GetObj Error:" + ex.ToString());
            }
        }
        return (T)defaultValue;
    }

    /// <summary>
    /// 删除某个字段
    /// </summary>
    /// <param name="key"></param>
    public static void Remove(string key)
    {
        // Removing a missing key changes nothing and does not mark the data as changed.
        if (mapGameData.ContainsKey(key))
        {
            mapGameData.Remove(key);
            hasChanged = true;
        }
    }

    /// <summary>
    /// 保存改变过的游戏数据
    /// </summary>
    /// <param name="force"></param>
    public static void Save(bool force = false)
    {
        // With no changes and no force, nothing is written; force rewrites the file anyway.
        if (!hasChanged && !force)
        {
            return;
        }
        string strData = string.Empty;
        // Iterates a copy of the table.
        Hashtable tablecTemp = (Hashtable)mapGameData.Clone();
        IDictionaryEnumerator dc = tablecTemp.GetEnumerator();
        while (dc.MoveNext())
        {
            Type objType = dc.Value.GetType();
                if (objType == typeof(System.Int32))
                {
                    // Ints are unmasked before writing, so the file holds the real number.
                    strData += objType.Name + SEPARATOR_KEYVALUE + dc.Key + SEPARATOR_KEYVALUE + ((Int32)dc.Value ^ 2023406814).ToString() + SEPARATOR_ITEM;
                }
                else if (objType.IsValueType || objType == typeof(string))
                {
                    // Other value types and strings use ToString. Types Load does not recognise,
                    // such as Int16, come back as strings.
                    strData += objType.Name + SEPARATOR_KEYVALUE + dc.Key + SEPARATOR_KEYVALUE + dc.Value.ToString() + SEPARATOR_ITEM;
                }
                else
                {
                    // Reference types other than string are saved as JSON under their class name;
                    // a failure skips only that key.
                    try
                    {
                        string strJson = JsonMapper.ToJson(dc.Value);
                        strData += objType.Name + SEPARATOR_KEYVALUE + dc.Key + SEPARATOR_KEYVALUE + strJson + SEPARATOR_ITEM;
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError("Invalid data type for key: " + dc.Key + "\r\n" + ex.ToString());
                    }
                }
        }
        string tempStr = strData;
        // Replaces the whole file with the rebuilt text.
        File.WriteAllText(fileName, tempStr);
    }
}
