/*
 * Keeps pickup items grouped by EntityType and draws highlight frames on them. ShowHintFrame gives
 * each non-debris item a frame child: it creates the frame from a prefab loaded in the
 * constructor, or turns an existing child back on. CloseHintFrame switches off every frame that
 * was created. A separate list holds lands whose sprite InvokeCancelItem resets to normal.
 */
using System.Collections.Generic;
using UnityEngine;


namespace VeltaVan
{
    public class ItemController
    {
        /// <summary>
        /// Each type maps to its own list, which is created on the first AddItem for that type.
        /// </summary>
        private Dictionary<EntityType, List<ItemBase>> m_Items;

        /// <summary>
        /// Lands waiting for InvokeCancelItem to reset their sprite.
        /// </summary>
        public List<LandBase> CancelLands;

        public ItemController()
        {
            m_Items = new Dictionary<EntityType, List<ItemBase>>();

            CancelLands = new List<LandBase>();
            //提示框
            m_HintFramePrefab = Singletone<ResourceLoadManager>.Instance.ResourceLoadEntity("HintFrame");
        }

        public void OnRelease()
        {
            m_Items.Clear();
            m_Items = null;
            m_Hints.Clear();
            m_Hints = null;
        }


        /// <summary>
        /// For example, a second Trap-type item is appended to the existing Trap list, while the
        /// same instance added twice is logged and ignored.
        /// </summary>
        public void AddItem(EntityType key, ItemBase values)
        {
            if (m_Items.ContainsKey(key))
            {
                if (m_Items[key].Contains(values))
                {
                    Log.WarningFormat("当前{0} 中的 entityBase  key 重复", key);
                    return;
                }

                m_Items[key].Add(values);
            }
            else
            {
                m_Items.Add(key, new List<ItemBase> { values });
            }
        }

        /// <summary>
        /// The list is found through the item's own EntityType; an unknown type is ignored
        /// silently, and an item missing from its list only logs a warning. A type's key stays even
        /// when its list becomes empty.
        /// </summary>
        public void RemoveItem(ItemBase values)
        {
            if (m_Items.ContainsKey(values.EntityType))
            {
                if (m_Items[values.EntityType].Contains(values))
                {
                    m_Items[values.EntityType].Remove(values);
                }
                else
                {
                    Log.WarningFormat("当前{0} 中的 entityBase  key 重复", values.ID);
                }
            }
        }

        /// <summary>
        /// Drops every item of the given type at once.
        /// </summary>
        public void RemoveItem(EntityType key)
        {
            if (!m_Items.ContainsKey(key))
            {
                Log.WarningFormat("当前{0} 中的 {1} ID key 不存在", key, m_Items);
                return;
            }

            m_Items.Remove(key);
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by the caller change the controller's
        /// contents; an unknown type yields null.
        /// </summary>
        public List<ItemBase> GetItemElement(EntityType key)
        {
            if (!m_Items.ContainsKey(key))
            {
                Log.WarningFormat("当前{0} 中的 entityBase ID key 不存在", key);
                return null;
            }

            if (m_Items.TryGetValue(key, out List<ItemBase> value))
            {
                return m_Items[key];
            }

            return null;
        }

        /// <summary>
        /// Builds a new list on each call and leaves out DebrisItem entries, so debris never gets a
        /// highlight frame.
        /// </summary>
        public List<ItemBase> GetAllItem()
        {
            List<ItemBase> allItem = new List<ItemBase>();
            foreach (KeyValuePair<EntityType, List<ItemBase>> valuePair in m_Items)
            {
                if (valuePair.Key != EntityType.DebrisItem)
                    allItem.AddRange(valuePair.Value);
            }

            return allItem;
        }

        #region 显示物品的提示框

        /// <summary>
        /// 提示框预制体
        /// </summary>
        private GameObject m_HintFramePrefab;


        /// <summary>
        /// 当前轮次状态下的提示框
        /// </summary>
        private List<GameObject> m_Hints = new List<GameObject>();


        /// <summary>
        /// 显示提示框
        /// </summary>
        public void ShowHintFrame()
        {
            if (GetAllItem().Count <= 0)
            {
                return;
            }

            foreach (var item in GetAllItem())
            {
                AddHintFrame(item);
            }
        }

        /// <summary>
        /// 关闭提示框
        /// </summary>
        public void CloseHintFrame()
        {
            if (GetAllItem().Count <= 0)
            {
                return;
            }

            // RemoveHintFrame ignores the item and switches off every frame in m_Hints on each
            // pass, so the result is the same as a single pass.
            foreach (var item in GetAllItem())
            {
                RemoveHintFrame();
            }
        }

        public void AddCancelItem(LandBase landBase)
        {
            CancelLands.Add(landBase);
        }

        /// <summary>
        /// Each queued land is reset once, and the list is emptied so the next round starts fresh.
        /// </summary>
        public void InvokeCancelItem()
        {
            for (int i = 0; i < CancelLands.Count; i++)
            {
                CancelLands[i].SetNormalSprite();
            }

            CancelLands.Clear();
        }

        #endregion

        #region 显示物品提示

        /// <summary>
        /// 显示物品的边框
        /// </summary>
        public void AddHintFrame(EntityBase parent)
        {
            if (parent == null)
            {
                return;
            }

            // An entity that already has a child is treated as already framed: its first child is
            // shown again only while the entity's sprite is visible, and no new frame is made.
            if (parent.EntityTransform.childCount > 0)
            {
                //如果图片显示在显示可见提示框
                if (parent.SpriteRenderer.enabled)
                {
                    parent.EntityTransform.GetChild(0).gameObject.SetActive(true);
                }


                return;
            }

            // The new frame is recorded so that RemoveHintFrame can hide it later.
            m_Hints.Add(m_HintFramePrefab.Instance(parent.EntityTransform, Vector3.zero, Vector3.one)); //达到了一个SetParent的作用
        }


        /// <summary>
        /// 关闭提示框
        /// </summary>
        public void RemoveHintFrame()
        {
            // Frames are deactivated, not destroyed, so AddHintFrame can show them again on a
            // later round.
            for (int i = 0; i < m_Hints.Count; i++)
            {
                m_Hints[i].SetActive(false);
            }
        }

        #endregion
    }
}
