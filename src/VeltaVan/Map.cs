/*
 * Builds a level's tile grid from the SGLand rows whose MapID matches the map. Each row becomes
 * the LandBase subclass for its type and goes into MapList. Every type except walls is also
 * entered in HasLands under its ID, and stabs and pedals are kept in their own lists too. After
 * all tiles exist, MapList is copied into a 2D array. InitMachine links every pedal to every stab,
 * and MachineAction then asks each pedal to trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using DefaultNamespace;
using VeltaVan;

namespace VeltaVan
{
    public class Map
    {
        private SGMap m_SgMap;

        /// <summary>
        /// Indexed [XPoint, YPoint] but sized [HeightID, WidthID], so each XPoint must be below
        /// HeightID and each YPoint below WidthID.
        /// </summary>
        private LandBase[,] m_MapData;

        /// <summary>
        /// 对应批量通过配置文件生成的地图块结构
        /// </summary>
        public List<LandBase> MapList;


        private List<Pedal> m_Pedals;
        private List<Stab> m_Stabs;

        public SGMap SGMap
        {
            get => m_SgMap;
        }

        /// <summary>
        /// 具备HasLandBase 的集合类
        /// </summary>
        public Dictionary<int, HasLandBase> HasLands { get; private set; }

        /// <summary>
        /// 二维数组LandBase 结构
        /// </summary>
        public LandBase[,] MapData => m_MapData;

        /// <summary>
        /// 地图块大小
        /// </summary>
        public float Unit = 3;

        /// <summary>
        /// 根节点X轴
        /// </summary>
        public float RootXAsix => -(SGMap.WidthID * Unit) / 2 - XAisxOffset;

        /// <summary>
        /// 根节点Y轴
        /// </summary>
        public float RootYAsix => -(SGMap.HeightID * Unit) / 2;

        /// <summary>
        /// 地图块X轴Offset
        /// </summary>
        private const int XAisxOffset = 0;


        public void OnRelease()
        {
            HasLands.Clear();
            m_Pedals.Clear();
            m_Stabs.Clear();
            m_Pedals = null;
            m_Stabs = null;
            HasLands = null;
            m_SgMap = null;
            m_MapData = null;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sgMap"></param>
        public Map(SGMap sgMap)
        {
            m_SgMap = new SGMap();
            m_MapData = new LandBase[sgMap.HeightID, sgMap.WidthID];
            HasLands = new Dictionary<int, HasLandBase>();
            m_Pedals = new List<Pedal>();
            m_Stabs = new List<Stab>();
            m_SgMap = sgMap;
            // Only rows belonging to this map's ID are turned into tiles.
            List<SGLand> sgLands = DataToObject<SGLand>.GetDataListForMatch((a) => a.MapID == m_SgMap.ID);
            MapList = new List<LandBase>();
            foreach (var land in sgLands)
            {
                // A row whose type matches no case is skipped entirely and never reaches MapList
                // or the grid. Two rows with the same ID make Dictionary.Add throw.
                switch (land.Type)
                {
                    //土地的添加
                    case LandType.Land:
                        Land siteLand = new Land(land);
                        MapList.Add(siteLand);
                        HasLands.Add(siteLand.ID, siteLand);
                        break;
                    //墙壁的添加
                    case LandType.Wall:
                        MapList.Add(new Wall(land));
                        break;
                    //陷阱的添加
                    case LandType.Trap:
                        Trap siteTrap = new Trap(land);
                        MapList.Add(siteTrap);
                        HasLands.Add(siteTrap.ID, siteTrap);
                        break;
                    //水的添加
                    case LandType.WaterLand:
                        WaterLand siteWaterLand = new WaterLand(land);
                        MapList.Add(siteWaterLand);
                        HasLands.Add(siteWaterLand.ID, siteWaterLand);
                        break;
                    //火的添加
                    case LandType.FireLand:
                        FireLand siteFireLand = new FireLand(land);
                        MapList.Add(siteFireLand);
                        HasLands.Add(siteFireLand.ID, siteFireLand);
                        break;
                    //土的添加
                    case LandType.SoilLand:
                        SoilLand siteSoilLand = new SoilLand(land);
                        MapList.Add(siteSoilLand);
                        HasLands.Add(siteSoilLand.ID, siteSoilLand);
                        break;
                    case LandType.Stab:
                        Stab stab = new Stab(land);
                        MapList.Add(stab);
                        HasLands.Add(stab.ID, stab);
                        m_Stabs.Add(stab);
                        break;
                    case LandType.Pedal:
                        Pedal pedal = new Pedal(land);
                        MapList.Add(pedal);
                        HasLands.Add(pedal.ID, pedal);
                        m_Pedals.Add(pedal);
                        break;
                    case LandType.Grass:
                        Grass grass = new Grass(land);
                        MapList.Add(grass);
                        HasLands.Add(grass.ID, grass);
                        break;
                }
            }


            // The grid is filled only after every tile exists; two tiles with the same coordinates
            // leave the later one in the cell.
            for (int i = 0; i < MapList.Count; i++)
            {
                m_MapData[MapList[i].XPoint, MapList[i].YPoint] = MapList[i];
            }
        }


        /// <summary>
        /// 初始化机关 
        /// </summary>
        public void InitMachine()
        {
            // Warns only when both lists are empty; pedals with no stabs still pass and end up
            // with a null event.
            if (m_Pedals.Count <= 0 && m_Stabs.Count <= 0)
            {
                Log.Warning("Current " + GetType().Name + " on InitMachine method error");
                return;
            }

            //遍历踏板
            foreach (Pedal pedal in m_Pedals)
            {
                // Resetting the event first keeps a second InitMachine call from subscribing each
                // stab twice.
                pedal.ActiveStabEvent = null;
                foreach (Stab stab in m_Stabs)
                {
                    // For example, 2 pedals and 3 stabs give each pedal 3 handlers, so any one
                    // pedal reaches all 3 stabs.
                    pedal.ActiveStabEvent += stab.SetEnabled;
                }
            }
        }


        public void MachineAction()
        {
            if (m_Pedals.Count <= 0)
            {
                return;
            }


            for (int i = 0; i < m_Pedals.Count; i++)
            {
                // Every pedal is asked to trigger on each call; whether it raises its event is
                // decided inside Pedal.
                m_Pedals[i].ActiveStab();
            }
        }
    }
}
