/*
 * Runs one level of the grid puzzle. The constructor reads the scene, map and path-line data. It
 * then walks the map grid to spawn an object for every cell and for any hero, companion, monster,
 * laser or item standing on it, and registers each with its controller. Play advances through
 * TransitionBoutState, which stores the new BoutState and calls the matching phase method; most
 * phases end by requesting the next state, so a round runs as nested calls until PlayerControll,
 * which waits. Hero and monster phases resume only when HeroAction is requested or monster
 * completions are counted, and each round ends by counting it and clearing spent items.
 */
using AudioDefine;
using DG.Tweening;
using VeltaVan;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static UnityEngine.EventSystems.EventTrigger;

namespace VeltaVan
{
    public class SurvivalGame : GameBase
    {

        public SGGuide CurrentSGGuide = new SGGuide();




        public override GameMode GameMode => GameMode.Survival;

        /// <summary>
        /// Scene name from the SGScene record; GameReset reloads the level by this name.
        /// </summary>
        private string CurrentSceneName;

        public int SceneId { get; private set; }

        /// <summary>
        /// Copied from the scene record during map setup.
        /// </summary>
        public int CameraScaleSize { get; private set; }

        public BoutState CurrentBoutState { get; private set; }

        public Map map { get; private set; }

        public CharactorController CharacterController { get; private set; }

        public ItemController ItemController { get; private set; }

        public MachineController MachineController { get; private set; }

        public BoutController BoutController { get; private set; }

        public GuideController GuideController { get; private set; }

        public List<SGPathline> Pathlines { get; private set; }

        /// <summary>
        /// Completed rounds; JudgeOverBout adds one per round and OnInitData resets it to zero.
        /// </summary>
        public int m_BoutAmount { get; private set; }
        /// <summary>
        /// Scene record loaded in OnInitMap; GameSuccess reads its AchieveName.
        /// </summary>
        public VeltaVan.SGScene sgScenes;

        /// <summary>
        /// 怪物完成行动计数器
        /// </summary>
        public int MonsterFinishAmount;

        /// <summary>
        /// Tells the map and each listed controller to release before dropping its reference; once
        /// this returns, map, Pathlines and those controllers are null, so no bout or spawn method
        /// may run afterwards.
        /// </summary>
        public override void OnRelease()
        {
            map.OnRelease();
            CharacterController.OnRelease();
            ItemController.OnRelease();
            BoutController.OnRelease();
            GuideController.OnRelease();
            Pathlines.Clear();
            map = null;
            Pathlines = null;
            CharacterController = null;
            ItemController = null;
            BoutController = null;
            GuideController = null;
        }

        /// <summary>
        /// The initial None transition falls into the switch's default case, so it only records the
        /// state and starts no phase. The assignment inside the argument sets SceneId before
        /// OnInitMap reads it. OnEntityMapInit must come after OnDataInit because it walks the map
        /// built there.
        /// </summary>
        public SurvivalGame(int sceneId,Transform mapRoot) 
        {
            TransitionBoutState(BoutState.None);

            OnDataInit(SceneId = sceneId);
            OnEntityMapInit(mapRoot);
        }

        public void OpenBattlePage()
        {
            UIManager.Instance.GoPage<BattlePageView, PageControlBase>(UILayer.HudLevel,SceenManager.Instance.IsDestory);
            // GameStart() resets this flag to None itself when it begins the first round.
            GameState = GameState.GameStart;
        }

        #region //data初始化 和 entity地图组件初始化

        /// <summary>
        /// 数据和引用类型初始化
        /// </summary>
        /// <param name="sceneId"></param>
        public void OnDataInit(int sceneId)
        {
            // Controllers must exist before OnEntityMapInit fills them. The map load comes last
            // because it replaces the empty Pathlines list with the scene's own list.
            OnInitNew();
            OnInitData();
            OnInitMap(sceneId);
        }

        private void OnInitNew()
        {
            CharacterController = new CharactorController();
            ItemController = new ItemController();
            BoutController = new BoutController();
            Pathlines = new List<SGPathline>();
            MachineController = new MachineController();
            GuideController=new GuideController();
        }

        private void OnInitData()
        {
            MonsterFinishAmount = 0;
            m_BoutAmount = 0;
            // Cleared so that the first HeroAction is not rejected by PlayerBout's guard.
            BoutDoing = false;
        }

        private void OnInitMap(int sceneId)
        {
            // Looks the record up by the SceneId property, which the constructor has already set
            // to the same value as sceneId.
            sgScenes = DataToObject<SGScene>.GetDataForID(SceneId);
            var sgMap = DataToObject<SGMap>.GetDataForID(sgScenes.MapID);
            CurrentSceneName = sgScenes.Name;
            SceneId = sceneId;
            CameraScaleSize= sgScenes.CameraScaleSize;
            // Keeps only path lines whose MapID matches this scene's map; characters later take
            // their own lines from this list by CharID.
            OnInitPathLine(sgScenes.MapID);

            map = new Map(sgMap);

            map.InitMachine();
        }

        public void SetOriginParentLocalPosition(Transform originParent)
        {
            // Moves the map root to the offsets stored on the map, with z left at 0.
            originParent.localPosition = new Vector3(map.RootXAsix, map.RootYAsix);
        }

        private void OnInitPathLine(int MapID)
        {
            Pathlines= DataToObject<SGPathline>.GetDataListForMatch(a=>a.MapID==MapID);
        }

        /// <summary>
        /// entity地图数据初始化
        /// 默认创建player girl 两个基础角色
        /// 创建地图墙和陆地
        /// </summary>
        /// <param name="mapRoot"></param>
        public void OnEntityMapInit(Transform mapRoot)
        {
            #region //地图预制体
            // Both prefabs are loaded once and reused for every cell.
            GameObject entityPrefab = ResourceLoadManager.Instance.ResourceLoadEntity("Entity");
  
            GameObject HintEntityPrefab= ResourceLoadManager.Instance.ResourceLoadEntity("HintEntity");
           
            #endregion

            // i indexes rows up to HeightID and j indexes columns up to WidthID; null cells get no
            // object, which leaves holes in the grid.
            for (int i = 0; i < map.SGMap.HeightID; i++)
            {
                for (int j = 0; j < map.SGMap.WidthID; j++)
                {
                    //创建地图
                    if (map.MapData[i, j] != null)
                    {
                        LandBase MapData = map.MapData[i, j];

                        // The column (YPoint) becomes world x and the row (XPoint) becomes world
                        // y, each centred in its cell. With Unit 3, a cell at XPoint 1, YPoint 2
                        // is placed at (7.5, 4.5).
                        Vector3 pos = new Vector3(MapData.YPoint * map.Unit + map.Unit / 2f, MapData.XPoint * map.Unit + map.Unit / 2f, 0);
                        GameObject instance = UnityExtension.Instance(entityPrefab, mapRoot, pos, Vector3.one);

                        // Every cell gets a collider, walls included.
                        SetBoxCollider(instance);

                        MapData.EntityTransform = instance.transform;

                        // Each ground type gets its sprite, its occupant, its name and a hint
                        // overlay. A Wall gets only a sprite and a name, so it has no click
                        // handler, no occupant and no hint. Any other EntityType keeps the bare
                        // instance with just the collider.
                        switch (MapData.EntityType)
                        {
                            case EntityType.Land:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                HasEntity(MapData, instance, entityPrefab);
                                instance.name = MapData.Name;
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.Wall:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                break;
                            case EntityType.Trap:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.WaterLand:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.FireLand:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.SoilLand:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.Grass:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.Stab:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                            case EntityType.Pedal:
                                SetSpriteRenderer(instance, MapData.Layer, "Map/", MapData.AssetName);
                                instance.name = MapData.Name;
                                HasEntity(MapData, instance, entityPrefab);
                                InstanceHint(HintEntityPrefab, instance.transform, MapData);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 地图是否拥有实体
        /// true=创建实体
        /// </summary>
        /// <param name="MapData"></param>
        /// <param name="parent"></param>
        private void HasEntity(LandBase MapData, GameObject parent, GameObject prefab)
        {
            #region //实体预制体
            // All six prefabs are loaded again on every call, which means once per non-wall cell,
            // whether or not the cell has an occupant.
            GameObject MainPlayerPrefab = ResourceLoadManager.Instance.ResourceLoadEntity("Player");
            GameObject MonstetPrefab = ResourceLoadManager.Instance.ResourceLoadEntity("Monster");
            GameObject FireItemPrefab = ResourceLoadManager.Instance.ResourceLoadEntity("ItemFire");
            GameObject WaterItemPrefab = ResourceLoadManager.Instance.ResourceLoadEntity("ItemWater");
            GameObject WinbItem = ResourceLoadManager.Instance.ResourceLoadEntity("ItemWind");
            GameObject SoilItemPrefab = ResourceLoadManager.Instance.ResourceLoadEntity("ItemSoil");
            #endregion

            //陆地绑定点击事件侦测
            MapData.EntityClickHandel = parent.GetOrAddComponent<EntityClickHandel>();

            // The click handler is attached before this check, so empty cells also get one.
            // HasEnity must only be true on HasLandBase cells, because the as cast yields null for
            // any other LandBase.
            if (MapData.HasEnity)
            {
                var hasLand = MapData as HasLandBase;
                var tran = parent.transform;

                // Each occupant is instantiated under the cell object and takes its sprite from
                // Character/ or Item/. It is then handed to the controller that drives it.
                switch (hasLand.GetOnEntity().EntityType)
                {
                    case EntityType.Player:
                        var playerObject = UnityExtension.Instance(MainPlayerPrefab, tran, hasLand.GetOnEntity().Name);

                        // The hero sits 1.2 units above the cell centre.
                        playerObject.transform.localPosition = Vector3.up * 1.2f;
                        SetSpriteRenderer(playerObject, hasLand.GetOnEntity().Layer, "Character/", hasLand.GetOnEntity().AssetName);

                        var _player = hasLand.GetOnEntity() as Player;
                        // OnInit receives this game and the new transform before the hero fills
                        // the single CharacterController.Player slot; a second Player cell would
                        // overwrite it.
                        _player.OnInit(this, playerObject.transform);

                        CharacterController.Player = _player;
                        break;
                    case EntityType.Monster:
                        var monsterObject = UnityExtension.Instance(MonstetPrefab, tran, hasLand.GetOnEntity().Name);
                        SetSpriteRenderer(monsterObject, hasLand.GetOnEntity().Layer, "Character/", hasLand.GetOnEntity().AssetName);

                        var _monster = hasLand.GetOnEntity() as Monster;
                        _monster.OnInit(this, monsterObject.transform);
                        // Monsters sit 0.4 units up, and the offset is applied after OnInit.
                        monsterObject.transform.localPosition = Vector3.up * 0.4f;

                        CharacterController.AddMonster(_monster);
                        break;
                    case EntityType.Girl:
                        // The companion uses the plain cell prefab and gets no OnInit call, only
                        // its transform. Like the hero, it fills a single slot.
                        var girlObject = UnityExtension.Instance(prefab, tran, hasLand.GetOnEntity().Name);

                        var _girl = hasLand.GetOnEntity() as Girl;

                        girlObject.transform.localPosition = Vector3.up * 1.2f;
                        CharacterController.Girl = _girl;
                        SetSpriteRenderer(girlObject, hasLand.GetOnEntity().Layer, "Character/", hasLand.GetOnEntity().AssetName);
                        CharacterController.Girl.EntityTransform = girlObject.transform;

                        break;
                    case EntityType.Laster:
                        // Lasers also use the plain prefab. LandInit links each one to this game
                        // before MachineController collects it for MachineBout.
                        var laserObject = UnityExtension.Instance(prefab, tran, hasLand.GetOnEntity().Name);
                        SetSpriteRenderer(laserObject, hasLand.GetOnEntity().Layer, "Character/", hasLand.GetOnEntity().AssetName);

                        var _laser = hasLand.GetOnEntity() as Laser;
                        _laser.EntityTransform = laserObject.transform;
                        _laser.LandInit(this);

                        MachineController.AddLaser(_laser);
                        break;

                    case EntityType.WaterBall:
                        // Element balls use their own prefabs and are placed 0.4 up at creation.
                        // SetMaterial runs before the sprite is set, and each ball is stored in
                        // ItemController under its own EntityType.
                        var waterBallObject = UnityExtension.Instance(WaterItemPrefab, tran, Vector3.up * 0.4f, Vector3.one, hasLand.GetOnEntity().Name);
                        var waterBall = hasLand.GetOnEntity() as WaterItem;
                        waterBall.EntityTransform = waterBallObject.transform;
                        waterBall.SetMaterial();
                        SetSpriteRenderer(waterBallObject, hasLand.GetOnEntity().Layer, "Item/", hasLand.GetOnEntity().AssetName);
                        ItemController.AddItem(EntityType.WaterBall, waterBall);
                        break;

                    case EntityType.SoilBall:

                        var soilBallObject = UnityExtension.Instance(SoilItemPrefab, tran, Vector3.up * 0.4f, Vector3.one, hasLand.GetOnEntity().Name);
                        var soilBall = hasLand.GetOnEntity() as SoilItem;
                        soilBall.EntityTransform = soilBallObject.transform;
                        soilBall.SetMaterial();
                        SetSpriteRenderer(soilBallObject, hasLand.GetOnEntity().Layer, "Item/", hasLand.GetOnEntity().AssetName);
                        ItemController.AddItem(EntityType.SoilBall, soilBall);
                        break;

                    case EntityType.WindBall:
                        var windBallObject = UnityExtension.Instance(WinbItem, tran, Vector3.up * 0.4f, Vector3.one, hasLand.GetOnEntity().Name);
                        var windBall = hasLand.GetOnEntity() as WindItem;
                        windBall.EntityTransform = windBallObject.transform;
                        windBall.SetMaterial();
                        SetSpriteRenderer(windBallObject, hasLand.GetOnEntity().Layer, "Item/", hasLand.GetOnEntity().AssetName);
                        ItemController.AddItem(EntityType.WindBall, windBall);
                        break;

                    case EntityType.FireBall:
                        var fireBallObject = UnityExtension.Instance(FireItemPrefab, tran, Vector3.up * 0.4f, Vector3.one, hasLand.GetOnEntity().Name);
                        var fireBall = hasLand.GetOnEntity() as FireItem;
                        fireBall.EntityTransform = fireBallObject.transform;
                        fireBall.SetMaterial();
                        SetSpriteRenderer(fireBallObject, hasLand.GetOnEntity().Layer, "Item/", hasLand.GetOnEntity().AssetName);
                        ItemController.AddItem(EntityType.FireBall, fireBall);
                        break;

                    case EntityType.DebrisItem:
                        var debrisItem = hasLand.GetOnEntity() as DebrisItem;
                        // Debris whose ID is already in the saved DebrisIDList is skipped
                        // entirely: no object is created and ItemController never receives it, so
                        // collected pieces do not return on replay.
                        if (!Singletone<SaveLoad>.Instance.DebrisIDList.Contains(debrisItem.ID))
                        {
                            var debrisObject = UnityExtension.Instance(prefab, tran, hasLand.GetOnEntity().Name);
                            debrisItem.EntityTransform = debrisObject.transform;
                            SetSpriteRenderer(debrisObject, hasLand.GetOnEntity().Layer, "Item/", hasLand.GetOnEntity().AssetName);
                            ItemController.AddItem(EntityType.DebrisItem, debrisItem);
                        }
                        break;

                }
            }

        }

        private void SetBoxCollider(GameObject instance)
        {
            // One cell, Unit by Unit, with zero depth, centred on the cell.
            var box = instance.GetOrAddComponent<BoxCollider>();

            box.center = Vector3.zero;
            box.size = new Vector3(map.Unit, map.Unit, 0);
        }

        /// <summary>
        /// Sets the draw order and tint. The object must already carry a SpriteRenderer, because
        /// GetComponent does not add one.
        /// </summary>
        private void SetSpriteRenderer(GameObject instance, int layer, Color color)
        {
            var sp = instance.GetComponent<SpriteRenderer>();
            sp.sortingOrder = layer;
            sp.color = color;
        }

        /// <summary>
        /// Loads the sprite by its full resource name.
        /// </summary>
        private void SetSpriteRenderer(GameObject instance, int layer, string SpriteName)
        {
            var sp = instance.GetComponent<SpriteRenderer>();
            sp.sortingOrder = layer;
            sp.sprite = ResourceLoadManager.Instance.ResourceLoadSprite(SpriteName);
        }

        /// <summary>
        /// Joins the folder prefix and asset name into one resource path, for example "Map/" plus
        /// the cell's AssetName.
        /// </summary>
        private void SetSpriteRenderer(GameObject instance, int layer, string path, string spriteName)
        {
            var sp = instance.GetComponent<SpriteRenderer>();
            sp.sortingOrder = layer;
            sp.sprite = ResourceLoadManager.Instance.ResourceLoadSprite(path + spriteName);
        }

        /// <summary>
        /// Adds a child named Hint drawn at sorting order 45 and hands its renderer and animator to
        /// the cell. It then gives the cell its default hint sprite.
        /// </summary>
        private void InstanceHint(GameObject prefab, Transform parentTran, LandBase landBase)
        {
            var obj = UnityExtension.Instance(prefab, parentTran, "Hint");
            SpriteRenderer spr=obj.GetComponent<SpriteRenderer>();
            Animator animator = obj.GetComponent<Animator>();
            spr.sortingOrder = 45;
            landBase.InitHint(spr,animator);
            landBase.SetHintSprite("Battle_Mouse_Monster");
            landBase.SetSpriteHint(spr);
        }

        #endregion

        #region //游戏行为实现 （成功,失败,重置,暂停,返回菜单）
        /// <summary>
        /// Clears the state flag and enters Animation, which passes straight through to
        /// PlayerControll, so the game ends up waiting for the hero's move, and the guide starts.
        /// </summary>
        public override void GameStart()
        {
            Log.Info("游戏开始");
            GameState = GameState.None;
            TransitionBoutState(BoutState.Animation);
            // The battle page then shows the stage's first guide step, if any.
            EventManager.SendEvent("BattlePageView", UIRefreshEvent.UIBattle_GuideStart);
        }

        public override void GameSuccess()
        {
            Log.Info("游戏成功");
            // The achievement named in the scene record is unlocked before the end page opens.
            Singletone<AchivementManager>.Instance.UnlockAchivement(sgScenes.AchieveName);
            UIManager.Instance.AddPage<PlayEndPageView, NoAnimationPageControl>(true);
        }

        public override void GameFail()
        {
            Log.Info("游戏失败");
            // Two-button prompt: the first callback marks the game for reset, and the second goes
            // back to stage selection.
            UIManager.Instance.OpenMessage(MessageBoxType.Double, 0, 19003, () =>
            {
                GameState = GameState.GameReset;
            }, () =>
            {
                UIManager.Instance.GoPage<StageSelectPageView, PageControlBase>(UILayer.TalkLevel, true);

            });
        }

        public override void GameReset()
        {
            Log.Info("游戏重置");
            // Reloads the same level by its stored scene name, then backs out of the open pages.
            SceenManager.Instance.LoadingScene(CurrentSceneName,false);
            UIManager.Instance.Back(-100);
        }


        public override void GamePause() 
        { 
            Log.Info("游戏暂停"); 
        }

        public override void BackMenu() 
        { 
            Log.Info("返回主菜单");
            // Loads the menu scene, then backs out of the current page.
            SceenManager.Instance.LoadMenuScene();
            UIManager.Instance.Back();
        }

        #endregion

        #region //回合触发（动画，角色回合，怪物回合，机关回合） 

        /// <summary>
        /// Plays nothing itself and moves straight on to PlayerControll.
        /// </summary>
        public void AnimatoinBout()
        {
            Log.Info("开始动画");
            TransitionBoutState(BoutState.PlayerControll);
        }

        /// <summary>
        /// Shows the monsters' path hints and signals the hero's turn to the battle page. No next
        /// state is requested here, so the round pauses until HeroAction is requested.
        /// </summary>
        public void PlayerControll()
        {
            Log.Info("人物控制回合");
            CharacterController.HintMonstersPath();
            EventManager.SendEvent("BattlePageView", UIRefreshEvent.UIBattle_CutBoutPlayer);
        }

        public void PlayerBout()
        {
            // BoutDoing blocks a second HeroAction while one is running; PlayerFinishBout clears
            // it.
            if (BoutDoing)
            {
                return;
            }
            BoutDoing = true;
            //黄色机关进一步走
            map.MachineAction();
            //移动时关闭怪物寻路提示
            
            CharacterController.ColseHintMonstersPath();
            // Path hints are hidden before the hero moves. Because the machines also step in
            // MachineBout, they advance twice per round: once at the start of the hero's move and
            // once in the machine phase.
            CharacterController.PlayerAction(this);
            Log.Info("角色回合");
            EventManager.SendEvent("BattlePageView", UIRefreshEvent.UIBattle_CutBoutRole);
        }

        public void PlayerFinishBout()
        {
            // BoutDoing is cleared before the monster phase starts so that the next round's hero
            // action is accepted.
            BoutDoing = false;
            TransitionBoutState(BoutState.MonsterAction);
            Log.Info("角色完成回合");
        }

        public void MonsterBout()
        {

            // Monsters act here, and the phase ends only once MonsterFinishCounter counts as many
            // completions as there are monsters.
            CharacterController.MonsterAction(this);
            Log.Info("怪物回合");
            EventManager.SendEvent("BattlePageView", UIRefreshEvent.UIBattle_CutBoutMonster);
        }

        public void MonsterFinishBout()
        {
            // Every monster is set back to CharactorState.None before the machine phase starts.
            foreach (var monster in CharacterController.Monsters)
            {
                monster.MonsterState = CharactorState.None;
            }
            Log.Info("怪物完成回合");
            TransitionBoutState(BoutState.MachineAction);
        }

        /// <summary>
        /// With value false the count grows by one before the check; with true it is only checked
        /// again. Example: with three monsters and a count of 2, a call with false raises it to 3,
        /// which reaches the total and ends the monster phase. With no monsters, any call ends it.
        /// </summary>
        public void MonsterFinishCounter(bool value=false)
        {
            MonsterFinishAmount = value?MonsterFinishAmount :MonsterFinishAmount+1;
            if (MonsterFinishAmount >= CharacterController.Monsters.Count)
            {
                TransitionBoutState(BoutState.MonsterActionFinish);
            }
        }

        /// <summary>
        /// A call with no arguments binds to this overload rather than to the optional-parameter
        /// one, so it never increments. It only ends the phase if the count has already caught up.
        /// </summary>
        public void MonsterFinishCounter()
        {
            if (MonsterFinishAmount >= CharacterController.Monsters.Count)
            {
                TransitionBoutState(BoutState.MonsterActionFinish);
            }
        }
        /// <summary>
        /// Machines step and lasers act, then the phase is finished immediately within the same
        /// call.
        /// </summary>
        public void MachineBout()
        {
            Log.Info("机关回合");
            map.MachineAction();
            MachineController.LasersAction(this);
            TransitionBoutState(BoutState.MachineActionFinish);
        }

        public void MachineFinishBout()
        {
            Log.Info("机关完成回合");
            TransitionBoutState(BoutState.JudgeBoutOver);
        }

        public void JudgeOverBout()
        {
            Log.Info("结束判断回合");
            // Counts the round and clears spent items, then restarts at Animation, which leads
            // back to PlayerControll.
            BoutCounter();
            CancelItemEffect();
            TransitionBoutState(BoutState.Animation);
        }


        public void BoutCounter()
        {
            m_BoutAmount++;
        }
        /// <summary>
        /// 回合制结束效果
        /// </summary>
        public void CancelItemEffect()
        {
            // Reset here so that the next monster phase counts from zero.
            MonsterFinishAmount = 0;
            
            ItemController.InvokeCancelItem();

            //维护地图上存在的道具状态
            foreach (var item in ItemController.GetAllItem())
            {
                // Only items that are not sustained and have been picked up (PickUp true) are
                // detached and removed. An item with PickUp false or null stays on the map.
                if (!item.Sustain)
                {
                    if (item.PickUp == true)
                    {
                        item.PickUp = null;
                        item.HasLand = null;
                        ItemController.RemoveItem(item);
                    }
                }
            }
        }



        /// <summary>
        /// The state is stored before the cancel check, so while m_CancelBout is set
        /// CurrentBoutState still follows each request but no phase runs. Phases call back into
        /// this method, so one request can run several phases as nested calls; JudgeBoutOver, for
        /// example, runs through Animation into PlayerControll before returning.
        /// </summary>
        public void TransitionBoutState(BoutState boutState)
        {
            CurrentBoutState = boutState;

            if (m_CancelBout)
            {
                return;
            }

            switch (boutState)
            {
                case BoutState.Animation:
                    AnimatoinBout();
                    break;
                case BoutState.PlayerControll:
                    PlayerControll();
                    break;
                // No phase method here requests HeroAction or HeroActionFinish; they run only when
                // another caller passes them in.
                case BoutState.HeroAction:
                    PlayerBout();
                    break;
                case BoutState.HeroActionFinish:
                    PlayerFinishBout();
                    break;
                case BoutState.MonsterAction:
                    MonsterBout();
                    break;
                case BoutState.MonsterActionFinish:
                    MonsterFinishBout();
                    break;
                case BoutState.MachineAction:
                    MachineBout();
                    break;
                case BoutState.MachineActionFinish:
                    MachineFinishBout();
                    break;
                case BoutState.JudgeBoutOver:
                    JudgeOverBout();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }


}
