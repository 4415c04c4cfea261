using LitJson;
using Xunit;

public class SaveObjectTests
{
    [Fact]
    public void ASlotKeepsItsProgressThroughTheJsonThatSaveFilesHold()
    {
        var save = new SaveObject();
        save.Init();
        save.SaveID = 3;
        save.PassCount = 7;
        save.DebrisID.Add(41);
        save.SaveStageInforList.Add(new SaveStage { StageID = 2, StageState = 2, StageAttribute = 0 });
        save.cGInforList.Add(new CGInfor { talkevent = 5, CGStep = 3 });
        save.HintFinish[13] = 1;

        var back = JsonMapper.ToObject<SaveObject>(JsonMapper.ToJson(save));

        Assert.Equal(3, back.SaveID);
        Assert.Equal(7, back.PassCount);
        Assert.Equal(new[] { 41 }, back.DebrisID);
        Assert.Equal(2, back.SaveStageInforList[0].StageState);
        Assert.Equal(3, back.cGInforList[0].CGStep);
        Assert.Equal(1, back.HintFinish[13]);
    }
}
