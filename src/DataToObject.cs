/*
 * Builds, once per row type, a shared list of typed rows from the text tables held by DataLoad,
 * and serves lookups over it. InitData must run for a type before any getter, because each getter
 * indexes the dictionary by the type's name and throws if that key is missing.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DataToObject<T> where T : VeltaVan.DataBase, new()
{
    public static Dictionary<string, List<T>> databaseDic = new Dictionary<string, List<T>>();

    public static void InitData()
    {
        string className = typeof(T).Name;
        // A second InitData call for the same type does nothing, so the rows are built only once.
        if (!databaseDic.ContainsKey(className))
        {
            var dataList = new List<T>();
            for (int i = 0; i < Singletone<DataLoad>.Instance.DataBase_TxtDic[className].tbl_data.Count; i++)
            {
                var data = new T();
                data.InitData(Singletone<DataLoad>.Instance.DataBase_TxtDic[className].tbl_data[i]);
                dataList.Add(data);
            }
            databaseDic.Add(className, dataList);
        }
    }
    public static T GetDataForID(int id)
    {
        return databaseDic[typeof(T).Name].Find(p => p.ID == id);
    }
    //获取拥有某属性的T（仅限于获取单一数据）
    public static T GetDataForMatch(Predicate<T> match)
    {
        return databaseDic[typeof(T).Name].Find(match);
    }
    //获取拥有某属性的T集合（获取多个数据）
    public static List<T> GetDataListForMatch(Predicate<T> match)
    {
        return databaseDic[typeof(T).Name].FindAll(match);
    }

    public static List<T> GetDataAllList()
    {
        return databaseDic[typeof(T).Name];
    }
}
