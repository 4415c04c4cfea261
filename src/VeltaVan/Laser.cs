/*
 * Drives a beam-firing robot on the grid. LandInit binds the robot to the map's tile list and,
 * after a 0.3 second delay, builds m_StrikeEnemy, the tiles along its facing ordered nearest
 * first. Setting LaserState to TurnProccess turns it clockwise, which rebuilds that list and swaps
 * the sprite. OnAction walks the list to find where the beam stops, places one effect object per
 * covered tile through a two-queue pool, then kills the player or removes monsters on covered
 * tiles. Effects placed by one shot go back to the reuse queue when the next OnAction starts.
 */
using VeltaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VeltaVan
{

    public class Laser : CharacterBase
    {
        /// <summary>
        /// The map's tile list once LandInit has run; SetStrikeEnemy filters it by row or column.
        /// </summary>
        private List<LandBase> m_Land = null;
        /// <summary>
        /// Tiles in front of the robot, nearest first. It is rebuilt on each turn and is empty if
        /// the robot has no tile or no direction.
        /// </summary>
        private List<LandBase> m_StrikeEnemy = null;

        private List<LandBase> m_LaserLands = new List<LandBase>();

        /// <summary>
        /// Effect objects placed by the latest shot; they move to m_LaserQueueUnPool when the next
        /// shot starts.
        /// </summary>
        private Queue<GameObject> m_LaserQueuePool = new Queue<GameObject>();
        /// <summary>
        /// Effect objects that InstanceLaser reuses before it instantiates new ones.
        /// </summary>
        private Queue<GameObject> m_LaserQueueUnPool = new Queue<GameObject>();
        public Laser(SGCharacter character, HasLandBase hasLand) : base(character, hasLand)
        {
            EntityType = EntityType.Laster;
            m_Land = new List<LandBase>();
            m_StrikeEnemy = new List<LandBase>();
        }

        public override void Release()
        {
            m_Land.Clear();
            m_Land = null;
            m_StrikeEnemy = null;
            m_LaserQueuePool.Clear();
            m_LaserQueueUnPool.Clear();
            base.Release();
        }

        public void LandInit(SurvivalGame game)
        {
            m_Land = game.map.MapList;
            SpriteRotate();
            
            // The timer is keyed by this object's hash code. Until it fires, m_StrikeEnemy stays
            // empty, so an OnAction in that window covers no tiles and kills nothing.
            Singletone<TimeManager>.Instance.AddDely(this.GetHashCode().ToString(), SetStrikeEnemy, 0.3f); //延时
        }


        public CharactorState LaserState
        {
            get
            {
                return m_CharactorState;
            }
            set
            {
                m_CharactorState = value;
                // Only TurnProccess turns the robot; any other value is just stored.
                if (LaserState == CharactorState.TurnProccess)
                {
                    ChangeDir();
                    SpriteRotate();
                }
            }
        }


        /// <summary>
        /// Up and Down run along XPoint within the robot's YPoint, and Left and Right run along
        /// YPoint within its XPoint. Each branch sorts so the nearest tile comes first, which
        /// OnAction relies on to stop at the first blocker. For example, a robot at X=2, Y=3 facing
        /// Down gets X=1 and then X=0 in row 3.
        /// </summary>
        public void SetStrikeEnemy()
        {
            m_StrikeEnemy.Clear();

            if (m_HasLand == null)
            {
                Log.Warning("currernt " + this.GetType().Name + " on SetStrikeEnemy Method error");
                return;
            }
            if (DirState == DirState.Up)
            {
                m_StrikeEnemy = m_Land.Where(a => a.YPoint == m_HasLand.YPoint && a.XPoint > m_HasLand.XPoint).OrderBy(a => a.XPoint).ToList();
            }
            if (DirState == DirState.Down)
            {
                m_StrikeEnemy = m_Land.Where(a => a.YPoint == m_HasLand.YPoint && a.XPoint < m_HasLand.XPoint).OrderByDescending(a => a.XPoint).ToList();
            }
            if (DirState == DirState.Left)
            {
                m_StrikeEnemy = m_Land.Where(a => a.YPoint < m_HasLand.YPoint && a.XPoint == m_HasLand.XPoint).OrderByDescending(a => a.YPoint).ToList();
            }
            if (DirState == DirState.Right)
            {
                m_StrikeEnemy = m_Land.Where(a => a.YPoint > m_HasLand.YPoint && a.XPoint == m_HasLand.XPoint).OrderBy(a => a.YPoint).ToList();
            }

        }


        private void SpriteRotate()
        {
            if (SpriteRenderer == null)
            {
                Log.Warning("Current Laser EntityTransform  is null reference");
                return;
            }
            if(DirState == DirState.Up)
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/", "RobotUP"));
            }
            if (DirState == DirState.Down)
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/", "RobotDOWN"));
            }
            if (DirState == DirState.Left)
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/", "RobotLEFT"));
            }
            if (DirState == DirState.Right)
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/", "RobotRIGHT"));
            }
        }

        /// <summary>
        /// Turns one step clockwise: Up, Right, Down, Left, then back to Up. Any other direction is
        /// left unchanged. The beam line is rebuilt at once, so the next OnAction fires along the
        /// new facing.
        /// </summary>
        public void ChangeDir()
        {
            if(DirState == DirState.Up)
            {
                DirState = DirState.Right;
            }
            else if (DirState == DirState.Down)
            {
                DirState = DirState.Left;
            }
            else if (DirState == DirState.Left)
            {
                DirState = DirState.Up;
            }
            else if (DirState == DirState.Right)
            {
                DirState = DirState.Down;
            }

            SetStrikeEnemy();
        }

        public void OnAction(SurvivalGame game) //激光射击逻辑
        {
            // The last shot's effects become reusable; InstanceLaser reparents and restarts each
            // one when it is picked again.
            m_LaserLands.Clear();
            while (m_LaserQueuePool.Count > 0)
            {
                m_LaserQueueUnPool.Enqueue(m_LaserQueuePool.Dequeue());
            }
            // A tile holding anything other than the player or a monster ends the beam and is not
            // covered, and so does a wall tile. Player and monster tiles are covered and the beam
            // continues past them. Example: facing Up from X=2, with X=3 empty, X=4 holding a
            // monster and X=5 a wall, m_LaserLands is X=3 and X=4.
            foreach (var entity in m_StrikeEnemy)
            {
                if (entity.HasEnity)
                {
                    HasLandBase tempEntity = entity as HasLandBase;
                    if (tempEntity.GetOnEntity().EntityType != EntityType.Player && tempEntity.GetOnEntity().EntityType != EntityType.Monster)
                    {
                        break;
                    }
                }
                if (entity.EntityType == EntityType.Wall)
                {
                    break;
                }
                m_LaserLands.Add(entity);
             
            }
            // A blocker right in front, or an empty line, gives no effect and no kill.
            if(m_LaserLands.Count <= 0)
            {
                return;
            }
            // Marks the beam's end tile so the loop below gives it the end sprite.
            m_LaserLands[m_LaserLands.Count - 1].lastLaser = true;

            // The end tile gets Effectlaser1, the first tile Effectlaser3 and the rest
            // Effectlaser2. With a single covered tile, that tile is both first and last, and the
            // end sprite wins.
            for (int i = 0; i < m_LaserLands.Count; i++)
            {
                if (m_LaserLands[i].lastLaser)
                {
                    InstanceLaser(m_LaserLands[i], "Effectlaser1");
                }
                else if (i == 0)
                {
                    InstanceLaser(m_LaserLands[i], "Effectlaser3");
                    
                }
                else
                {
                    InstanceLaser(m_LaserLands[i], "Effectlaser2");
                    m_LaserLands[i].lastLaser = false;
                }
            }
            if (m_LaserLands.Count <= 0)
            {
                return;
            }
            m_LaserLands[m_LaserLands.Count - 1].lastLaser = true;
            // Every covered tile with an entity on it is hit, so one shot can kill the player and
            // several monsters.
            for (int i = 0; i < m_LaserLands.Count; i++)
            {
                if (m_LaserLands[i].HasEnity)
                {
                    HasLandBase tempEntity = m_LaserLands[i] as HasLandBase;

                    if (tempEntity.GetOnEntity().EntityType == EntityType.Player)
                    {
                        game.CharacterController.Player.PlayerDid();
                    }
                    else if (tempEntity.GetOnEntity().EntityType == EntityType.Monster)
                    {
                        game.CharacterController.RemoveMonster(tempEntity.GetOnEntity() as Monster);
                    }
                }

                
            }
            // Clears the end flag so this tile starts the next shot unmarked.
            m_LaserLands[m_LaserLands.Count - 1].lastLaser = false;
        }

        /// <summary>
        /// Takes a pooled effect if one is free and restarts its LaserHint animation; otherwise it
        /// instantiates LaserEntity. Either way the effect is parented to the tile, centred on it,
        /// rotated to the facing and given the named sprite. Only reused effects have their
        /// animation restarted here.
        /// </summary>
        public void InstanceLaser(LandBase land,string name)
        {
            GameObject laser;

            if (m_LaserQueueUnPool.Count > 0)
            {
                laser = m_LaserQueueUnPool.Dequeue();
                AnimToStart(laser.GetComponent<Animator>(), "LaserHint");
                laser.transform.parent = land.EntityTransform;
            }
            else
            {
                laser = GameObject.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadEntity("LaserEntity"), land.EntityTransform);
            }
            laser.transform.localPosition = Vector3.zero;
            RotateLaser(laser, DirState);
            SpriteRenderer sprite = laser.GetComponent<SpriteRenderer>();
            sprite.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Effect/EffectLaser/" + name);
            // A sorting order of 200 draws the beam over sprites with a lower order on the same
            // sorting layer.
            sprite.sortingOrder = 200;

            // Tracked so the next OnAction can recycle it.
            m_LaserQueuePool.Enqueue(laser);
        }

        /// <summary>
        /// Z rotations are Up 0, Left 90, Down 180 and Right 270 degrees, so each facing is a
        /// quarter turn from its neighbours. Any other value leaves the rotation unchanged.
        /// </summary>
        public void RotateLaser(GameObject go,DirState dir)
        {
            switch (dir)
            {
                case DirState.Up:
                    go.transform.localEulerAngles = new Vector3(0, 0, 0);
                    break;
                case DirState.Down:
                    go.transform.localEulerAngles = new Vector3(0, 0, 180);
                    break;
                case DirState.Left:
                    go.transform.localEulerAngles = new Vector3(0, 0, 90);
                    break;
                case DirState.Right:
                    go.transform.localEulerAngles = new Vector3(0, 0, 270);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the same angles as the overload above, but reads them from the robot's current
        /// DirState and sets them through a quaternion.
        /// </summary>
        public void RotateLaser(GameObject go)
        {
            switch (DirState)
            {
                case DirState.Up:
                    go.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    break;
                case DirState.Down:
                    go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    break;
                case DirState.Left:
                    go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    break;
                case DirState.Right:
                    go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                    break;
                default:
                    break;
            }
        }


    }
}
