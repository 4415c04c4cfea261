/*
 * Holds the text tables under StreamingAssets/txtDataBase, one per row class. Each file has a
 * header line of column names, then one row a line, split on spaces and tabs as the localisation
 * tables are. DataToObject turns the rows into typed records.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataLoad : Singletone<DataLoad>
{
    public Dictionary<string, TxtDataBase> DataBase_TxtDic = new Dictionary<string, TxtDataBase>();

    public void LoadAll(params string[] classNames)
    {
        foreach (string className in classNames)
        {
            if (!DataBase_TxtDic.ContainsKey(className))
            {
                DataBase_TxtDic.Add(className, new TxtDataBase(Application.streamingAssetsPath + "/txtDataBase/" + className + ".txt"));
            }
        }
    }
}

public class TxtDataBase
{
    public List<Dictionary<string, string>> tbl_data = new List<Dictionary<string, string>>();

    public TxtDataBase(string path)
    {
        string[] lines = File.ReadAllLines(path);
        string[] header = Split(lines[0]);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = Split(lines[i]);
            if (values.Length == 0)
            {
                continue;
            }
            var row = new Dictionary<string, string>();
            for (int j = 0; j < header.Length; j++)
            {
                row[header[j]] = j < values.Length ? values[j] : "";
            }
            tbl_data.Add(row);
        }
    }

    private static string[] Split(string line)
    {
        return line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
