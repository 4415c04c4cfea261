using System.Collections.Generic;
using DefaultNamespace;
using LitJson;
using VeltaVan;
using Xunit;

public class LevelTests
{
    private const string Enter = "click BeginButton\nwait 120\nclick EnterButton\nwait 150\n";
    private const string Round = "wait 40\n";

    /// <summary>The line of a show that starts (after its indent) with the text, and the lines under it.</summary>
    private static string Under(string show, string start)
    {
        string[] lines = show.Split('\n');
        int i = Array.FindIndex(lines, l => l.TrimStart().StartsWith(start));
        if (i < 0)
        {
            return "";
        }
        int indent = lines[i].Length - lines[i].TrimStart().Length;
        var block = new List<string> { lines[i].Trim() };
        for (int j = i + 1; j < lines.Length && lines[j].Length - lines[j].TrimStart().Length > indent; j++)
        {
            block.Add(lines[j].Trim());
        }
        return string.Join("\n", block);
    }

    [Fact]
    public void EnteringStageOneBuildsItsMapAndOpensTheBattlePage()
    {
        string show = Game.Shows(Game.Run(Enter + "show\n"))[0];

        Assert.StartsWith("SGLevel1", show);
        Assert.Contains("Text [text: 关卡\t1]", show);
        Assert.Equal(4, show.Split('\n').Count(l => l.Trim() == "Grid"));
        Assert.Contains("Hero [sprite: Assets/Editor/ArtWork/Resources/Sprites/Character/Player/rightMove.png]", Under(show, "Land [grid: 0,0]"));
        Assert.Contains("Girl", Under(show, "Land [grid: 0,7]"));
        Assert.Contains("Soil", Under(show, "Land [grid: 1,0]"));
        Assert.Contains("Sprites/Map/TrapLand.png", Under(show, "Trap [grid: 0,6]"));
        Assert.Contains("Sprites/Map/Grass1.png", Under(show, "Grass [grid: 1,3]"));
        Assert.Contains("Wall [grid: 1,7]", show);
        Assert.Contains("MapBed [sprite: Assets/Editor/ArtWork/Resources/Sprites/Background/Map1.png]", show);
        Assert.Contains("BGM [playing: Assets/Editor/ArtWork/Resources/Sounds/BGM1.mp3 loop", show);
    }

    [Fact]
    public void AnOrbIsHintedRefusedReturnedToItsSlotAndPlaced()
    {
        string[] shows = Game.Shows(Game.Run(Enter + "click CloseButton\nclick Land@1,0\n" + Round
            + "click Grid\nshow\nclick Land@0,5\nshow\nclick Grid\nshow\nclick Grid\nclick Trap@0,6\n" + Round + "show\n"));

        // Picked up from the map into a slot (a round: the hero walks a step), then from the slot:
        // the trap and the soil land, which take soil, are hinted.
        Assert.Contains("Hero", Under(shows[0], "Land [grid: 0,1]"));
        Assert.Contains("Hint [sprite: Assets/Editor/ArtWork/Resources/Sprites/Map/Battle_Mouse_Earth.png]", Under(shows[0], "Trap [grid: 0,6]"));
        Assert.Contains("Hint [sprite: Assets/Editor/ArtWork/Resources/Sprites/Map/Battle_Mouse_Earth.png]", Under(shows[0], "SoilLand [grid: 1,6]"));
        Assert.Contains("Hint [hidden]", Under(shows[0], "Land [grid: 0,5]"));
        Assert.Equal(4, shows[0].Split('\n').Count(l => l.Trim() == "Item [hidden]"));
        // A plain land refuses soil: the orb stays in hand and the hero stays. The pointer has left
        // the land, and the info panel is back where it was.
        Assert.Contains("ShowEntityInfo\n", shows[1]);
        Assert.Equal(4, shows[1].Split('\n').Count(l => l.Trim() == "Item [hidden]"));
        Assert.Contains("Hero", Under(shows[1], "Land [grid: 0,1]"));
        // Dropped on the empty slot, it is back there.
        Assert.Equal(3, shows[2].Split('\n').Count(l => l.Trim() == "Item [hidden]"));
        Assert.Contains("Item [sprite: Assets/Editor/ArtWork/Resources/UI/Common/WandSoil.png]", shows[2]);
        // On the trap: the trap is filled and the hero walks on.
        Assert.Contains("Sprites/Map/TrapFloorLand.png", Under(shows[3], "Trap [grid: 0,6]"));
        Assert.Contains("Soil", Under(shows[3], "Trap [grid: 0,6]"));
        Assert.Contains("Hint [hidden]", Under(shows[3], "Trap [grid: 0,6]"));
        Assert.Contains("Hero", Under(shows[3], "Land [grid: 0,2]"));
    }

    [Fact]
    public void TheRoundsRunToTheGirlThenTheWinPageAndTheGallery()
    {
        string data = Game.NewDataFolder();
        try
        {
            string[] shows = Game.Shows(Game.Run(Enter + "click CloseButton\n"
                + "click Land@1,0\n" + Round + "click Grid\nclick Trap@0,6\n" + Round
                + "click Land@1,1\n" + Round + "click Grid\nclick Grass@1,3\n" + Round
                + "click Land@1,2\n" + Round + "click Grid\nclick FireLand@1,4\n" + Round + "show\n"
                + "click SkipButton\nwait 20\nshow\nwait 40\nshow\n", data));

            // Six rounds: the hero is on the filled trap; water stays on the grass; the fire is
            // spent at the round's end and the fire land is plain again.
            Assert.Contains("Hero", Under(shows[0], "Trap [grid: 0,6]"));
            Assert.Contains("Sprites/Map/Grass2.png", Under(shows[0], "Grass [grid: 1,3]"));
            Assert.Contains("Water", Under(shows[0], "Grass [grid: 1,3]"));
            Assert.Contains("Sprites/Map/MonsterWay1.png", Under(shows[0], "FireLand [grid: 1,4]"));
            // The seventh reaches the girl: the win image, then the gallery.
            Assert.Contains("Hero", Under(shows[1], "Land [grid: 0,7]"));
            Assert.DoesNotContain("Win [hidden]", Under(shows[1], "PlayEndPageView"));
            Assert.Contains("Lose [hidden]", Under(shows[1], "PlayEndPageView"));
            Assert.Contains("CGShowPageView", shows[2]);
            SaveObject save = Game.ReadSlot(data, 0);
            Assert.Equal((int)StageStateType.Pass, save.SaveStageInforList.First(s => s.StageID == 1).StageState);
            Assert.Equal(1, save.PassCount);
            Assert.Equal(1, save.HintFinish[0]);
            Assert.Equal(1, save.SoilCount);
            Assert.Equal(3, save.AllCount);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void TheHeroFallsIntoTheEmptyTrapThenRetriesOrGoesBack()
    {
        string skips = string.Concat(Enumerable.Repeat("click SkipButton\n" + Round, 6));
        string[] shows = Game.Shows(Game.Run(Enter + "click CloseButton\n" + skips + "wait 40\nshow\nclick LeftBtn\nwait 200\nshow\n"
            + "click CloseButton\n" + skips + "wait 40\nclick RightBtn\nwait 60\nshow\n"));

        Assert.Contains("Player/die4.png", Under(shows[0], "Trap [grid: 0,6]"));
        Assert.Contains("MegContent [text: 主角倒下了，要重新挑战吗]", shows[0]);
        // Retry: the stage again, the hero at the start.
        Assert.StartsWith("SGLevel1", shows[1]);
        Assert.Contains("Hero", Under(shows[1], "Land [grid: 0,0]"));
        Assert.DoesNotContain("MessagePageView", shows[1]);
        // The other button: stage select.
        Assert.Contains("StageSelectPageView", shows[2]);
    }

    [Fact]
    public void TheGuideShowsItsStepsInOrderAndTheHintPageWalksItsTargets()
    {
        string[] shows = Game.Shows(Game.Run(Enter + "show\nclick CloseButton\nshow\nclick Land@1,0\n" + Round + "click Grid\nshow\n"
            + "open HintPageView\nshow\nclick Target1\nclick Target2\nshow\nclick Target3\nshow\n"));

        // Step 1 opens the helper page; closing it shows step 2 over the soil, and taking the
        // soil from its slot shows step 3 over the trap.
        Assert.Contains("HelperPageView", shows[0]);
        Assert.DoesNotContain("UIHintFrame", shows[0]);
        Assert.DoesNotContain("HelperPageView", shows[1]);
        string soil = Under(shows[1], "UIHintFrame");
        string trap = Under(shows[2], "UIHintFrame");
        Assert.StartsWith("UIHintFrame [at: ", soil);
        Assert.StartsWith("UIHintFrame [at: ", trap);
        Assert.NotEqual(soil, trap);
        // The hint page's mask moves over its targets one click at a time, then closes.
        Assert.Contains("m_GuideMask [hole over: Target1]", shows[3]);
        Assert.Contains("m_GuideMask [hole over: Target3]", shows[4]);
        Assert.DoesNotContain("m_GuideMask", shows[5]);
    }

    [Fact]
    public void APickedFragmentIsSavedAndStageSelectShowsIt()
    {
        string data = Game.NewDataFolder();
        try
        {
            string[] shows = Game.Shows(Game.Run(Enter + "click CloseButton\n" + string.Concat(Enumerable.Repeat("click SkipButton\n" + Round, 3))
                + "show\nkey K\nwait 60\n", data));
            Assert.Contains("Debris [hidden]", Under(shows[0], "Land [grid: 0,3]"));
            Assert.Contains(105, Game.ReadSlot(data, 0).DebrisID);

            string select = Game.Shows(Game.Run("click BeginButton\nwait 120\nshow\n", data))[0];
            Assert.Contains("EtherImage1 [sprite: Assets/Editor/ArtWork/Resources/UI/Common/EtherImage1.png]", select);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void MonstersLasersAndSwitchesActInTheirPhases()
    {
        string data = Game.NewDataFolder();
        var save = new SaveObject();
        save.Init();
        save.SaveID = 0;
        save.GameTime = "00:00:00";
        save.SaveStageInforList.Add(new SaveStage { StageID = 1, StageState = (int)StageStateType.Pass });
        save.SaveStageInforList.Add(new SaveStage { StageID = 2, StageState = (int)StageStateType.UnlockUI });
        Game.WriteSlot(data, 0, save);
        try
        {
            string output = Game.Run("click BeginButton\nwait 120\nclick EnterButton#2\nwait 150\n"
                + "click SoilLand@3,2\n" + Round + "show\nclick Grid\nclick Land@1,0\n" + Round + "show\n"
                + "click Land@0,3\n" + Round + "show\nclick Grid\nclick Pedal@3,0\n" + Round + "show\n"
                + "click SkipButton\n" + Round + "click SkipButton\nwait 60\nshow\n", data);
            string[] shows = Game.Shows(output);

            // The laser facing up reaches the empty land and the empty pedal, and stops at the wall.
            Assert.Contains("Effectlaser3.png", Under(shows[0], "Land [grid: 2,0]"));
            Assert.Contains("Effectlaser1.png", Under(shows[0], "Pedal [grid: 3,0]"));
            Assert.Contains("Monster", Under(shows[0], "Grass [grid: 2,2]"));
            // Wind on the laser turns it clockwise.
            Assert.Contains("RobotRIGHT.png", Under(shows[1], "Land [grid: 1,0]"));
            // At the end of its path the monster turns back.
            Assert.Contains("Monster/leftIdle.png", Under(shows[2], "Land [grid: 2,3]"));
            // Taking the soil costs the round in which the hero meets it on the signpost's tile:
            // the hero jumps to the other branch.
            Assert.Contains("Hero", Under(shows[2], "Land [grid: 1,2]"));
            // Soil on the pedal raises the stab; the soil is spent at the round's end.
            Assert.Contains("SpearOnGear.png", Under(shows[3], "Stab [grid: 3,1]"));
            Assert.Contains("Sprites/Map/SwitchGear.png", Under(shows[3], "Pedal [grid: 3,0]"));
            // That branch leads to the girl.
            Assert.Contains("Hero", Under(shows[4], "Land [grid: 1,5]"));
            Assert.Contains("CGShowPageView", shows[4]);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    private static SGLand Row(int type)
    {
        var land = new SGLand();
        land.InitData(new Dictionary<string, string> { { "ID", "1" }, { "Name", "Cell" }, { "Type", type.ToString() }, { "XPoint", "0" }, { "YPoint", "0" },
            { "EntityID", "0" }, { "MapID", "1" }, { "Layer", "1" }, { "URL", "Cell" }, { "GuideImage", "None" }, { "HintId", "0" } });
        return land;
    }

    private static T Item<T>(int type) where T : ItemBase
    {
        var item = new SGItem();
        item.InitData(new Dictionary<string, string> { { "ID", "101" }, { "Name", "Orb" }, { "Type", type.ToString() }, { "Describe", "Orb" }, { "SceneID", "1" },
            { "Layer", "1" }, { "LandPosition", "0" }, { "URL", "Orb" }, { "GuideImage", "None" }, { "WandButton", "Wand" }, { "MouseMagic", "Magic" }, { "OffsetYAxis", "0" }, { "HintId", "0" } });
        return (T)Activator.CreateInstance(typeof(T), item, null);
    }

    private static Monster Walker()
    {
        var row = new SGCharacter();
        row.InitData(new Dictionary<string, string> { { "ID", "5" }, { "Name", "Monster" }, { "HP", "1" }, { "Speed", "5" }, { "Describe", "M" }, { "SceneID", "2" }, { "Layer", "1" },
            { "Type", "2" }, { "LandPosition", "0" }, { "Direction", "4" }, { "URL", "M" }, { "Route", "0" }, { "GuideImage", "None" }, { "OffsetYAxis", "0" }, { "HintId", "0" } });
        return new Monster(row, null);
    }

    private static HasLandBase With(HasLandBase land, EntityBase entity)
    {
        land.SetOnEntity(entity);
        return land;
    }

    [Fact]
    public void EachLandKindAnswersMovesAndOrbs()
    {
        var water = Item<WaterItem>(0);
        var soil = Item<SoilItem>(1);
        var fire = Item<FireItem>(2);
        var wind = Item<WindItem>(3);
        var walker = Walker();

        // Empty: grass takes water, fire land fire, soil land, pedal and trap soil; plain land,
        // wall and a lowered stab take nothing. A monster walks on, and into an empty trap dies.
        Assert.True(new Grass(Row(LandType.Grass)).StopLay(water));
        Assert.False(new Grass(Row(LandType.Grass)).StopLay(fire));
        Assert.True(new WaterLand(Row(LandType.WaterLand)).StopLayDown(water));
        Assert.True(new FireLand(Row(LandType.FireLand)).StopLayDown(fire));
        Assert.False(new FireLand(Row(LandType.FireLand)).StopLay(water));
        Assert.True(new SoilLand(Row(LandType.SoilLand)).StopLayDown(soil));
        Assert.True(new Pedal(Row(LandType.Pedal)).StopLayDown(soil));
        Assert.False(new Pedal(Row(LandType.Pedal)).StopLay(fire));
        Assert.True(new Trap(Row(LandType.Trap)).StopLay(soil));
        Assert.False(new Land(Row(LandType.Land)).StopLay(soil));
        Assert.False(new Wall(Row(LandType.Wall)).StopLay(wind));
        Assert.False(new Stab(Row(LandType.Stab)).StopLay(soil));
        Assert.True(new Land(Row(LandType.Land)).StopMove(walker));
        Assert.True(new Trap(Row(LandType.Trap)).StopMove(walker));
        Assert.Equal(CharactorState.ShutdownProccess, walker.MonsterState);
        Assert.False(new Wall(Row(LandType.Wall)).StopMove(walker));
        Assert.Equal(CharactorState.Turn, walker.MonsterState);
        // A monster walking onto the hero (here, a walker of the hero's type) on a trap ends him.
        var hero = Walker();
        hero.EntityType = EntityType.Player;
        Assert.True(With(new Trap(Row(LandType.Trap)), hero).StopMove(walker));
        Assert.Equal(CharactorState.EnemyShutDown, walker.MonsterState);

        // Grass that took water sustains it, and then takes fire on top, locking the cell.
        var grass = new Grass(Row(LandType.Grass));
        Assert.True(grass.StopLayDown(water));
        Assert.True(water.Sustain);
        With(grass, water);
        Assert.True(grass.StopLayDown(fire));
        Assert.True(grass.UnReplace);

        // Wind on a monster turns it on each kind that holds one; a monster meets a soil orb and
        // turns back, and walks over water two cells at a time.
        foreach (HasLandBase kind in new HasLandBase[] { new Land(Row(LandType.Land)), new Grass(Row(LandType.Grass)), new WaterLand(Row(LandType.WaterLand)),
            new FireLand(Row(LandType.FireLand)), new SoilLand(Row(LandType.SoilLand)), new Pedal(Row(LandType.Pedal)), new Stab(Row(LandType.Stab)) })
        {
            var monster = Walker();
            With(kind, monster);
            Assert.True(kind.StopLay(wind));
            Assert.False(kind.StopLay(water));
            Assert.True(kind.StopLayDown(wind));
            Assert.Equal(CharactorState.TurnProccess, monster.MonsterState);
            Assert.True(kind.UnReplace);
        }
        Assert.False(With(new SoilLand(Row(LandType.SoilLand)), soil).StopMove(walker));
        Assert.Equal(CharactorState.Turn, walker.MonsterState);
        Assert.True(With(new WaterLand(Row(LandType.WaterLand)), Item<WaterItem>(0)).StopMove(walker));
        Assert.Equal(CharactorState.Walk2, walker.MonsterState);
        // A fire orb just laid on fire land burns the monster that walks in.
        Assert.True(With(new FireLand(Row(LandType.FireLand)), Item<FireItem>(2)).StopMove(walker));
        Assert.Equal(CharactorState.ShutdownProccess, walker.MonsterState);
    }
}
