/*
 * Groups SGPathline records under integer keys, one list per key. The constructor adds the map's
 * records under its map ID, and entries come only through AddPathLine; lookups and removals work
 * by key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VeltaVan;

namespace VeltaVan
{
    public class PathLineController
    {
        private Dictionary<int, List<SGPathline>> m_Pathlines = new Dictionary<int, List<SGPathline>>();

        public PathLineController(int MapID)
        {
            DataToObject<SGPathline>.GetDataListForMatch((a) => a.MapID == MapID).ForEach(line => AddPathLine(MapID, line));
        }

        /// <summary>
        /// A new key gets a one-element list, and a record already under its key is logged and
        /// skipped.
        /// </summary>
        public void AddPathLine(int key, SGPathline values)
        {
            if (m_Pathlines.ContainsKey(key))
            {
                if (m_Pathlines[key].Contains(values))
                {
                    Log.WarningFormat("当前{0} 中的 entityBase  key 重复", key);
                    return;
                }

                m_Pathlines[key].Add(values);
            }
            else
            {
                m_Pathlines.Add(key, new List<SGPathline> { values });
            }
        }

        /// <summary>
        /// Removes the whole list for the key, not a single record.
        /// </summary>
        public void RemovePathLine(int key)
        {
            if (!m_Pathlines.ContainsKey(key))
            {
                Log.WarningFormat("当前{0} 中的 {1} ID key 不存在", key, m_Pathlines);
                return;
            }

            m_Pathlines.Remove(key);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy; a missing key logs a warning and returns
        /// null, so callers must check for null.
        /// </summary>
        public List<SGPathline> GetPathLineElement(int key)
        {
            if (!m_Pathlines.ContainsKey(key))
            {
                Log.WarningFormat("当前{0} 中的 entityBase ID key 不存在", key);
                return null;
            }

            if (m_Pathlines.TryGetValue(key, out List<SGPathline> values))
            {
                return m_Pathlines[key];
            }

            return null;
        }
    }
}
