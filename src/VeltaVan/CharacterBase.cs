/*
 * Shared base for characters on the grid. The constructor fills identity, stats, sprite data and
 * the starting cell from an SGCharacter record and turns its numeric direction into a DirState.
 * Helpers compute the cell a number of steps away along a direction, and each character can pick
 * its own path lines from the game's list by matching CharID to its ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VeltaVan;

namespace VeltaVan
{
    public abstract class CharacterBase : EntityBase
    {
        protected int m_DebrisId;

        protected CharactorState m_CharactorState;

        /// <summary>
        /// Hp, Speed and Route are set only in the constructor.
        /// </summary>
        public int Hp { get; private set; }

        public int Speed { get; private set; }

        public int Route { get; private set; }

        public DirState DirState { get; protected set; }

        /// <summary>
        /// Write-only; the value goes to m_DebrisId for subclasses to read.
        /// </summary>
        public int DebrisId { set => m_DebrisId = value; }

        public void SetCharactorState(CharactorState charactorState)
        {
            m_CharactorState = charactorState;
        }

        public List<SGPathline> Pathlines { get; private set; }
        public CharacterBase(SGCharacter character, HasLandBase hasLand)
        {
            this.ID = character.ID;
            this.Name = character.Name;
            this.Hp = character.HP;
            this.Speed = character.Speed;
            this.Layer = character.Layer;
            this.HasLand = hasLand;
            this.Route = character.Route;
            this.AssetName = character.URL;
            this.GuideImage = character.GuideImage;
            this.HintId = character.HintId;
            this.DirState = DirTransition(character.Direction);
        }

        /// <summary>
        /// Codes 1 to 4 give Up, Down, Left and Right; any other code gives None.
        /// </summary>
        private DirState DirTransition(int dirId)
        {
            switch (dirId)
            {
                case 1:
                    return DirState.Up;
                case 2:
                    return DirState.Down;
                case 3:
                    return DirState.Left;
                case 4:
                    return DirState.Right;
            }
            return DirState.None;
        }

        /// <summary>
        /// Compares the underlying integer of DirState with dirId, so it agrees with the data codes
        /// 1 to 4 only if the enum values match them.
        /// </summary>
        public bool CompareDir(int dirId)
        {
            return (int)this.DirState == dirId;
        }

        /// <summary>
        /// Writes into point the cell that lies index steps along the current facing: Up adds to
        /// XPoint, Down subtracts from it, and Left and Right change YPoint. From (2,5) facing Left
        /// with index 2, the point becomes (2,3). With None, the point is left unchanged.
        /// </summary>
        protected void MoveStep(Point point, int index = 1)
        {
            switch (DirState)
            {
                case DirState.Up:
                    point.XPoint = HasLand.XPoint + index;
                    point.YPoint = HasLand.YPoint;
                    break;
                case DirState.Down:
                    point.XPoint = HasLand.XPoint - index;
                    point.YPoint = HasLand.YPoint;
                    break;
                case DirState.Left:
                    point.YPoint = HasLand.YPoint - index;
                    point.XPoint = HasLand.XPoint;
                    break;
                case DirState.Right:
                    point.YPoint = HasLand.YPoint + index;
                    point.XPoint = HasLand.XPoint;
                    break;
            }
        }

        /// <summary>
        /// Same as above, but it follows the given direction instead of the current facing.
        /// </summary>
        protected void MoveStep(DirState dir, Point point, int index = 1)
        {
            switch (dir)
            {
                case DirState.Up:
                    point.XPoint = HasLand.XPoint + index;
                    point.YPoint = HasLand.YPoint;
                    break;
                case DirState.Down:
                    point.XPoint = HasLand.XPoint - index;
                    point.YPoint = HasLand.YPoint;
                    break;
                case DirState.Left:
                    point.YPoint = HasLand.YPoint - index;
                    point.XPoint = HasLand.XPoint;
                    break;
                case DirState.Right:
                    point.YPoint = HasLand.YPoint + index;
                    point.XPoint = HasLand.XPoint;
                    break;
            }
        }
        /// <summary>
        /// game.Pathlines must already be loaded, which happens during the game's map setup.
        /// </summary>
        public void PathLineInit(SurvivalGame game)
        {
            this.Pathlines = game.Pathlines.Where(a => a.CharID == this.ID).ToList();
        }

        /// <summary>
        /// 角色抽象移动方法
        /// </summary>
        /// <param name="game"></param>
        public virtual void MoveAction(SurvivalGame game) { }
    }
}
