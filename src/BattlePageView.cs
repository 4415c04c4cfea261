/*
 * Runs the battle screen. Tile events from EventManager arrive in MouseResponseEntity and go to
 * the pick-up, put-down, hover and leave handlers, which move items between map tiles, the four
 * SGUIGrid slots and the cursor image. The MouseGridState setter is the state machine behind those
 * moves: None means an empty hand and Selete means an item follows the mouse. OpenPage must run
 * before Update or any handler, because it builds the grids, the guide queue and the save and map
 * references they use. Refresh events dequeue guide steps one at a time, and each element cast
 * advances achievement counters held in the save object.
 */
using VeltaVan;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BattlePageView : PageViewBase
{
    /// <summary>
    /// Only the Cancel branch of MouseGridState reads this, putting the held item back into it, so
    /// it must be non-null whenever Cancel runs.
    /// </summary>
    [HideInInspector]
    public SGUIGrid CurrentGrid;

    private ItemBase m_CurrentItem;
    private SGUIGrid[] m_Grids;
    /// <summary>
    /// Tiles showing placement hints. After a put-down or cancel, monster hints get the monster
    /// sprite again and every other hint is hidden.
    /// </summary>
    public List<LandBase> LandHints = new List<LandBase>();
    private MouseGridState m_MouseGridState = MouseGridState.None;
    private DSGameButton m_SkipButton;
    private DSGameButton m_ResetButton;
    private Label m_HeadLineLable;
    private Image m_ItemImage;
    private Transform m_ElementGroupContentTran;
    private Image m_ShowEntityInfo;
    /// <summary>
    /// Static, so every reader sees the mask found by the most recent Init, and OpenPage hides it.
    /// </summary>
    public static Image m_Mask;

    private Label m_ShowEntityInfoLabel ;

    private SaveObject SaveObject;
    /// <summary>
    /// Screen position of the cursor item image when the page opens. The image snaps back here
    /// after a put-down or cancel.
    /// </summary>
    private Vector3 m_InitPos;
    /// <summary>
    /// Position of the info panel when the page opens. UILeaveItem and LeaveItem use it to move the
    /// panel back.
    /// </summary>
    private Vector3 m_InfoInitPos;
    private const int GridAmount = 4;
    private GameObject m_GuideFrame;
    /// <summary>
    /// Guide steps for this scene. OpenPage fills it only while the scene's hint is unfinished.
    /// </summary>
    private Queue<SGGuide> m_GuideQueue;
    private Dictionary<int, HasLandBase> m_HasLands;

    public Queue<SGGuide> GuideQueue { get { return m_GuideQueue; } }

    /// <summary>
    /// Counts guide steps dequeued by GuideCalling, and is reset to zero on each open.
    /// </summary>
    public int GuridCounter { get; private set; } = 0;

    /// <summary>
    /// While true, MouseResponseEntity ignores tile events. The helper buttons set it, and the
    /// GuideCalling and GuideCalled refreshes clear it.
    /// </summary>
    public bool PageColse = false;

    /// <summary>
    /// Set by the K key. Once true, Update returns at once until the next OpenPage resets it.
    /// </summary>
    private bool IsPass = false;

    public int SceneId { get; private set; }
    /// <summary>
    /// 当前页面被关闭时
    /// </summary>
    protected override void OnRelease()
    {
        // Autosave runs first, while SaveObject still holds this battle's hint flags and cast
        // counters.
        Singletone<SaveWrite>.Instance.AutoSave();

        // Pairs with the registration in OpenPage, so a closed page stops receiving tile events.
        EventManager.UnRgisterEvent(EventTypeName.UIBattle_MouseResponseEntity, MouseResponseEntity);

        m_SkipButton.RemoveEvent();
        m_ResetButton.RemoveEvent();
        CurrentGrid = null;
        m_GuideQueue.Clear();
        m_GuideQueue = null;
        m_HasLands = null;
        base.OnRelease();
    }
    /// <summary>
    /// 初始化当前页面
    /// </summary>
    /// <param name="option"></param>
    public override void Init(params object[] option)
    {
        base.Init(option);
        m_SkipButton = transform.Find("Content/SkipButton").GetComponent<DSGameButton>();
        m_ResetButton = transform.Find("Content/ResetButton").GetComponent<DSGameButton>();
        m_HeadLineLable = transform.Find("Content/Headline/Text").GetComponent<Label>();
        m_ItemImage = transform.Find("Content/ItemImage").GetComponent<Image>();
        m_ShowEntityInfo = transform.Find("Content/ShowEntityInfo").GetComponent<Image>();
        m_ShowEntityInfoLabel = transform.Find("Content/ShowEntityInfo/Text").GetComponent<Label>();
        m_Mask = transform.Find("Mask").GetComponent<Image>();
        m_ElementGroupContentTran = transform.Find("Content/ElementGroup/Content");
        m_GuideFrame = transform.Find("Content/UIHintFrame").gameObject;
        // gu starts as an empty SGGuide, so the LandID checks in the handlers have an object to
        // compare before the first step is dequeued.
        gu = new SGGuide();
    }
    /// <summary>
    /// 打开当前页面
    /// </summary>
    public override void OpenPage()
    {
        base.OpenPage();
        m_GuideFrame.SetActive(false);
        // Captured on every open, so the cursor image and info panel can return to their layout
        // positions.
        m_InitPos = m_ItemImage.transform.position;
        m_InfoInitPos = m_ShowEntityInfo.transform.position;
        m_GuideQueue = new Queue<SGGuide>();
        m_HasLands = GameRoot.Instance.map.HasLands;
        SaveObject = Singletone<SaveLoad>.Instance.CurrentSaveObject;
        SceneId = GameRoot.Instance.GetSceneId;
        //设置战局关卡数
        m_HeadLineLable.SetLable(18000, SceneId);
        PageColse = false;
        IsPass = false;
        m_Mask.enabled = false;
        GameMain.Instance.IsHelper = false;
        
 
        //设置按钮监听
        m_SkipButton.AddEvent(OnClickSkipButton);
        m_ResetButton.AddEvent(OnClickResetButton);

        // Unregistering before registering leaves exactly one subscription, however many times the
        // page opens.
        EventManager.UnRgisterEvent(EventTypeName.UIBattle_MouseResponseEntity, MouseResponseEntity);
        EventManager.RegisterEvent(EventTypeName.UIBattle_MouseResponseEntity, MouseResponseEntity);
        //设置格子数量
        m_Grids = new SGUIGrid[GridAmount];
        for (int i = 0; i < m_Grids.Length; i++)
        {
            m_Grids[i] = Singletone<UIManager>.Instance.LoadDynamicWidget(this, "Grid", m_ElementGroupContentTran).GetOrAddComponent<SGUIGrid>();
            m_Grids[i].OnInit(i, this);
        }
        // The scene row is matched by ID, and its SoundName picks the background music.
        SGScene SGScenedata = DataToObject<SGScene>.GetDataForMatch(a =>
        {
            return a.ID == GameRoot.Instance.GetSceneId;
        });
        PlayBGM(SGScenedata.SoundName);
        GuridCounter = 0;
        m_GuideQueue.Clear();
        // HintFinish is indexed from zero while scene ids start at one, so scene 1 uses slot 0.
        // Steps are queued only while that slot is 0, in the order GetDataListForMatch returns
        // them, and the UIBattle_HintFinish refresh sets the slot to 1.
        if (SaveObject.HintFinish[SceneId - 1] == 0)
        {
            SGGuide[] guid = DataToObject<SGGuide>.GetDataListForMatch(a =>
            {
                return a.SceneID == SceneId;
            }).ToArray();
            for (int i = 0; i < guid.Length; i++)
            {
                m_GuideQueue.Enqueue(guid[i]);
            }
        }
    }
    public void Update()
    {
        // Input is ignored once the level is passed and while the game state is Gameing.
        if (IsPass || GameRoot.Instance.GameState == GameState.Gameing)
            return;
        // While an item is held, the image follows the mouse and a right-click cancels. The return
        // stops K and Space from acting mid-drag.
        if (m_MouseGridState == MouseGridState.Selete)
        {
            m_ItemImage.transform.position = Input.mousePosition;
            if (Input.GetMouseButtonDown(1) && m_MouseGridState != MouseGridState.None)
            {
                MouseGridState = MouseGridState.Cancel;
            }
            return;
        }
        // K forces GameSucceed and sets IsPass, which ends all further Update processing.
        if (Input.GetKeyDown(KeyCode.K))
        {
            GameRoot.Instance.GameState = GameState.GameSucceed;
            IsPass = true;
        }
        if (GameRoot.Instance.CurrentBoutState != BoutState.PlayerControll)
            return;
        // Unlike the button, Space then throws away all remaining guide steps and tile hints, even
        // when the current step has LandID -2.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            OnClickSkipButton();
            m_GuideQueue.Clear();
            LandHints.Clear();
        }
    }
    /// <summary>
    /// 当UI需要更改的
    /// </summary>
    /// <param name="option"></param>
    protected override void OnRefreshUI(params object[] option)
    {
        // The event kind travels in option[0]. A call with no arguments does nothing.
        if (option.Length == 0)
            return;
        switch ((UIRefreshEvent)option[0])
        {
            case UIRefreshEvent.UIBattle_GuideStart:
                GuideCalling();
                break;
            case UIRefreshEvent.UIBattle_GuideCalling:
                GuideCalling();
                // GuideCalling can open the helper page, which sets PageColse to true. Clearing it
                // right afterwards keeps tile events flowing during a guide.
                PageColse = false;
                break;
            case UIRefreshEvent.UIBattle_CutBoutRole:
                break;
            case UIRefreshEvent.UIBattle_CutBoutMonster:
                break;
            case UIRefreshEvent.UIBattle_GuideCalled:
                PageColse = false;
                break;
            case UIRefreshEvent.UIBattle_HintFinish:
                // Marks this scene's guide as done, so the next OpenPage queues no steps.
                SaveObject.HintFinish[SceneId - 1] = 1;
                break;
        }
    }

    /// <summary>
    /// 当前手中的Item
    /// </summary>
    public ItemBase CurrentItem
    {
        get { return m_CurrentItem; }
        // A non-null value is also stored in the first empty slot, in m_Grids order. If all four
        // slots are full, no slot changes. Null only empties the hand.
        set
        {
            m_CurrentItem = value;
            if (m_CurrentItem != null)
            {
                foreach (var grid in m_Grids)
                {
                    if (grid.Item != null)
                        continue;
                    grid.Item = m_CurrentItem;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Sets the hand without touching any slot.
    /// </summary>
    public void SetCurrentItem(ItemBase item)
    {
        m_CurrentItem = item;
    }
    /// <summary>
    /// Works on the field m_CurrentItem, not the parameter. It stores the held item in the first
    /// empty slot and returns true, or returns false when the hand is empty or all four slots are
    /// taken.
    /// </summary>
    public bool ItemGridFull(ItemBase CurrentItem)
    {
        if (m_CurrentItem != null)
        {
            foreach (var grid in m_Grids)
            {
                if (grid.Item != null)
                    continue;
                grid.Item = m_CurrentItem;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 当前鼠标的状态
    /// </summary>
    public MouseGridState MouseGridState
    {
        get { return m_MouseGridState; }
        set
        {
            // The field is assigned first. The PutDown, Cancel and Skip branches then overwrite it
            // with None through the field, so the setter is not re-entered and always ends in
            // None.
            m_MouseGridState = value;
            switch (m_MouseGridState)
            {
                case MouseGridState.None:
                    CurrentItem = null;
                    break;
                case MouseGridState.Selete:
                    m_ItemImage.transform.position = Input.mousePosition;
                    break;
                case MouseGridState.PutDown:
                    // Marks the placed item, so PickUpItem refuses to lift it again. CurrentItem
                    // must be non-null here.
                    CurrentItem.PickUp = true;
                    m_MouseGridState = MouseGridState.None;
                    m_ItemImage.transform.position = m_InitPos;
                    CurrentItem = null;
                    break;
                case MouseGridState.Cancel:
                    m_MouseGridState = MouseGridState.None;
                    m_ItemImage.transform.position = m_InitPos;
                    // Returns the held item to the slot it was dragged from. The hand is then
                    // cleared through the field.
                    CurrentGrid.Item = CurrentItem;
                    m_CurrentItem = null;
                    // Same hint reset as in PutDownItem, but LandHints keeps its entries here.
                    foreach(var r in LandHints)
                    {
                        if (r.IsMonsterHint == true)
                        {
                            r.SetHintSprite("Battle_Mouse_Monster");
                            r.SetEnbale(true);
                        }
                        else
                            r.SetEnbale(false);
                    }
                    break;
                case MouseGridState.Skip:
                    m_MouseGridState = MouseGridState.None;
                    // Skip passes the turn straight to HeroAction.
                    GameRoot.Instance.TransitionBout(BoutState.HeroAction);
                    break;
            }
        }
    }
    /// <summary>
    /// 设置item的图标
    /// </summary>
    /// <param name="item"></param>
    public void SetItemImageSprite(ItemBase item)
    {
        if (m_ItemImage == null)
        {
            Log.Warning("current " + this.GetType().Name + " on m_ItemImage field is null refenerce ");
            return;
        }
        //资源同步加载全部改成从资源缓存中拿
        m_ItemImage.overrideSprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Item/", item.m_DragAssetName);
        m_ItemImage.SetNativeSize();
    }
    /// <summary>
    /// 点击Item
    /// </summary>
    /// <param name="args"></param>
    public void PickUpItem(object args)
    {
        // Acts only on the player's turn with an empty hand.
        if (GameRoot.Instance.CurrentBoutState == BoutState.PlayerControll && m_MouseGridState == MouseGridState.None)
        {
            HasLandBase item = args as HasLandBase;
            if (item != null)
            {
                m_CurrentItem = item.GetOnEntity() as ItemBase;
                // Refuses when the tile holds no ItemBase, when the item was already placed once
                // (PickUp), or when every slot is taken. When ItemGridFull returns true, it has
                // already stored the item in a slot.
                if (m_CurrentItem == null || m_CurrentItem.PickUp == true || !ItemGridFull(m_CurrentItem))
                    return;
                // Picking up from any tile other than the current guide step's LandID drops the
                // rest of the guide.
                if (gu != null && gu.LandID != item.ID)
                    m_GuideQueue.Clear();
                Singletone<AudioManager>.Instance.PlaySound("EffectMagic");
                // Hides the item's map sprite, shows its drag sprite on the cursor image, passes
                // the turn to HeroAction and empties the tile.
                CurrentItem.SetSpriteEnabled(false);
                SetItemImageSprite(CurrentItem);
                GameRoot.Instance.TransitionBout(BoutState.HeroAction);
                item.SetOnEntity(null);
            }
        }
    }
    /// <summary>
    /// 放置Item
    /// </summary>
    /// <param name="args"></param>
    public void PutDownItem(object args)
    {
        // Acts only while an item is held during the player's turn, and only if the tile's
        // StopLayDown accepts it.
        if (GameRoot.Instance.CurrentBoutState == BoutState.PlayerControll && m_MouseGridState == MouseGridState.Selete)
        {
            HasLandBase item = args as HasLandBase;
            if (item != null && item.StopLayDown(m_CurrentItem))
            {
                // UnReplace is a one-shot flag. When set, the item is not attached as the tile's
                // entity and the flag is cleared, but the sound, animation, counters and turn
                // change below still run.
                if (!item.UnReplace)
                {
                    item.SetOnEntity(m_CurrentItem);
                }
                else
                    item.UnReplace = false;
                if (CurrentItem.EntityType == EntityType.FireBall)
                    Singletone<AudioManager>.Instance.PlaySound("Effcet_Fire");
                else if (CurrentItem.EntityType == EntityType.SoilBall)
                    Singletone<AudioManager>.Instance.PlaySound("Effcet_Earth");
                else if (CurrentItem.EntityType == EntityType.WaterBall)
                    Singletone<AudioManager>.Instance.PlaySound("Effcet_Water");
                else if (CurrentItem.EntityType == EntityType.WindBall)
                    Singletone<AudioManager>.Instance.PlaySound("Effcet_Wind");
                // As in PickUpItem, a drop off the guided tile abandons the remaining guide steps.
                if (gu != null && gu.LandID != item.ID)
                    m_GuideQueue.Clear();
                m_CurrentItem.SetParent(item.EntityTransform, false);
                m_CurrentItem.PlayAnimation();
                item.NormalSpriteCutEffect(m_CurrentItem);
                foreach (var r in LandHints)
                {
                    if (r.IsMonsterHint == true)
                    {
                        r.SetHintSprite("Battle_Mouse_Monster");
                        r.SetEnbale(true);
                    }
                    else
                        r.SetEnbale(false);
                }
                // Hints are emptied only after each one has had its sprite reset or been hidden.
                LandHints.Clear();
                // Must run before the PutDown state, because PutDown sets CurrentItem to null and
                // CastingCounter reads its EntityType.
                CastingCounter(CurrentItem);
                MouseGridState = MouseGridState.PutDown;
                GameRoot.Instance.TransitionBout(BoutState.HeroAction);
            }
        }
    }
    /// <summary>
    /// 鼠标进入
    /// </summary>
    /// <param name="args"></param>
    public void OverItem(object args)
    {
        // Hover works only with an empty hand on the player's turn. It shows the HintId of the
        // tile's entity if the tile holds one, otherwise the tile's own HintId.
        if (GameRoot.Instance.CurrentBoutState == BoutState.PlayerControll && m_MouseGridState == MouseGridState.None)
        {
            HasLandBase item = args as HasLandBase;
            if (item != null)
            {
                if (item.HasEnity)
                    SetEntityInfoLabelAndPos(item.GetOnEntity().HintId, item.EntityTransform.position);
                else
                    SetEntityInfoLabelAndPos(item.HintId, item.EntityTransform.position);
            }
        }
    }
    /// <summary>
    /// 鼠标移出
    /// </summary>
    public void LeaveItem()
    {
        Log.Info("LeaveItem");
        // m_InfoInitPos is already a screen position, so it is set directly, as UILeaveItem does.
        SetInfoPos(m_InfoInitPos);
    }
    public void UILeaveItem()
    {
        Log.Info("LeaveItem");
        SetInfoPos(m_InfoInitPos);
    }

    private void MouseResponseEntity(params object[] args)
    {
        if (PageColse)
            return;
        // args[0] is the event kind. args[1] is the tile object for pick-up, put-down and hover.
        switch ((UIRefreshEvent)args[0])
        {
            case UIRefreshEvent.UIBattle_PickUpItem:
                PickUpItem(args[1]);
                break;
            case UIRefreshEvent.UIBattle_PutDownItem:
                PutDownItem(args[1]);
                break;
            case UIRefreshEvent.UIBattle_overItem:
                OverItem(args[1]);
                break;
            case UIRefreshEvent.UIBattle_LeaveItem:
                LeaveItem();
                break;
        }
    }
    public void OnClickSkipButton()
    {
        if (m_MouseGridState == MouseGridState.Selete)
            return;
        if (GameRoot.Instance.CurrentBoutState != BoutState.PlayerControll)
            return;
        // The guide queue is dropped unless the current step has LandID -2, so such a step
        // survives a button skip.
        if (gu != null && gu.LandID != -2)
            m_GuideQueue.Clear();
        MouseGridState = MouseGridState.Skip;
    }
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public void OnClickHelperButton()
    {
        Log.Info("帮助按钮功能");
        PageColse = true;
        // Unlike OnClickHelperButton1, this also sets IsHelper and calls AddPage without the true
        // argument.
        GameMain.Instance.IsHelper = true;
        Singletone<UIManager>.Instance.AddPage<HelperPageView, NoAnimationPageControl>();
    }
    public void OnClickHelperButton1()
    {
        Log.Info("帮助按钮功能");
        PageColse = true;
        Singletone<UIManager>.Instance.AddPage<HelperPageView, NoAnimationPageControl>(true);
    }
    public void OnClickResetButton()
    {
        if (m_MouseGridState == MouseGridState.Selete)
            return;
        GameRoot.Instance.GameState = GameState.GameReset;
    }
    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        keyUIEvent.key_UI_UIType = Key_UI_UIType.BattleGoSetting;
        keyUIEventList.Add(keyUIEvent);
    }

    public void GuideCalling()
    {
        // An empty queue hides the frame and returns without touching the counter.
        if (m_GuideQueue.Count <= 0)
        {
            OpenGuide(false);
            return;
        }
        gu = m_GuideQueue.Dequeue();
        // Type 1 points the frame at a position and type 0 opens the helper page. A step of any
        // other type is still dequeued and counted.
        if (gu.GuideType == 1)
            GuideHint(gu);
        else if (gu.GuideType == 0)
            OnClickHelperButton1();

        GuridCounter++;
    }

    public void GuideHint(SGGuide gu)
    {
        // LandID -1, -2 and -3 select fixed local frame positions. Any other id is looked up in
        // m_HasLands, and that tile's entity position is projected to screen space. An unknown id
        // only logs a warning and leaves the frame as it was.
        if (gu.LandID == -1)
        {
            OpenLocalGuide(true, Constant.Game.UIPOS1);
            return;
        }
        else if (gu.LandID == -2)
        {
            OpenLocalGuide(true, Constant.Game.UIPOS2);
            return;
        }
        else if (gu.LandID == -3)
        {
            OpenLocalGuide(true, Constant.Game.UIPOS3);
            return;
        }
        else if (m_HasLands.ContainsKey(gu.LandID))
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(m_HasLands[gu.LandID].EntityTransform.position);
            OpenGuide(true, pos);
            return;
        }
        Log.Warning($"Current hasHand none {gu.LandID} ID");
    }

    private SGGuide gu;

    public void OpenGuide(bool value)
    {
        m_GuideFrame.SetActive(value);
    }
    public void OpenGuide(bool value, Vector3 pos)
    {
        OpenGuide(value);
        m_GuideFrame.transform.position = pos;
    }
    public void OpenLocalGuide(bool value, Vector3 pos)
    {
        OpenGuide(value);
        // Sets the frame's localPosition, relative to its parent, while OpenGuide(value, pos) sets
        // its world position.
        m_GuideFrame.transform.localPosition = pos;
    }
    private void SetEntityInfoPos(Vector3 pos)
    {
        // Adds 1 on x and z in world units before projecting, so the panel sits beside the tile.
        // For example, a tile at (2,0,3) is projected from (3,0,4).
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos + new Vector3(1, 0, 1));
        m_ShowEntityInfo.transform.position = screenPos;
    }
    public void SetInfoPos(Vector3 pos)
    {
        m_ShowEntityInfo.transform.position = pos;
    }
    private void SetEntityInfoImage(string spriteName)
    {
    }
    private void SetEntityInfoImageAndPos(string spriteName, Vector3 pos)
    {
        // Returns with no change for a null or empty name, or a name made of exactly two
        // double-quote characters.
        if (string.IsNullOrEmpty(spriteName) || spriteName == "\"\"")
        {
            return;
        }
        SetEntityInfoImage(spriteName);
        SetEntityInfoPos(pos);
    }
    /// <summary>
    /// 对象的文字
    /// </summary>
    /// <param name="labelId"></param>
    /// <param name="pos"></param>
    public void SetEntityInfoLabelAndPos(int labelId, Vector3 pos)
    {
        // A label id of 0 means there is no text, so the panel stays as it is.
        if (labelId == 0)
            return;
        SetEntityInfoLable(labelId);
        SetEntityInfoPos(pos);
    }
    public void SetInfoLabelAndPos(int labelId, Vector3 pos)
    {
        if (labelId == 0)
            return;
        SetEntityInfoLable(labelId);
        SetInfoPos(pos);
    }
    private void SetEntityInfoLable(int id)
    {
        m_ShowEntityInfoLabel.Key = id;
    }

    /// <summary>
    /// 避免道具重复解锁
    /// </summary>
    private bool[] unlocked = new bool[5] { false, false, false, false, false };

    /// <summary>
    /// 成就系统触发计数器
    /// </summary>
    public void CastingCounter(ItemBase item)
    {
        // Each element cast raises its own counter toward 10, and every call raises AllCount
        // toward 30. Other entity types raise only AllCount.
        switch (item.EntityType)
        {
            case EntityType.FireBall:
                UnlockAchivement(1, 10, "NEW_ACHIEVEMENT_1_17" ,ref SaveObject.FireCount);       
                break;
            case EntityType.WaterBall:
                UnlockAchivement(2, 10 , "NEW_ACHIEVEMENT_1_18", ref SaveObject.WaterCount);
                break;
            case EntityType.WindBall:
                UnlockAchivement(3, 10, "NEW_ACHIEVEMENT_1_19", ref SaveObject.WindCount);
                break;
            case EntityType.SoilBall:
                UnlockAchivement(4, 10, "NEW_ACHIEVEMENT_1_20", ref SaveObject.SoilCount);
                break;
        }
        UnlockAchivement(0, 30, "NEW_ACHIEVEMENT_1_21", ref SaveObject.AllCount);
    }
    /// <summary>
    /// 解锁成就系统 根据index分配计数 index等于0是全计数 
    /// </summary>
    public void UnlockAchivement(int index, int count, string achievemwnt,ref int currentCount)
    {
        // The counter is passed by ref, so the increment lands in the SaveObject field. Example:
        // with FireCount at 9, a fire cast makes it 10, which meets 10, so unlocked[1] becomes true
        // and NEW_ACHIEVEMENT_1_17 unlocks, and later fire casts leave FireCount at 10. Because
        // unlocked starts all false for each new instance, a saved count already at its threshold
        // unlocks again on the next cast.
        if (unlocked[index] != true)
        {
            if (++currentCount >= count)
            {
                unlocked[index] = true;
                Singletone<AchivementManager>.Instance.UnlockAchivement(achievemwnt);
            }              
        }
    }
}
