/// <summary>
/// One stage's ID, state and attribute as integers, written by SaveWrite for each stage.
/// </summary>
public class SaveStage
{
    public int StageID;
    public int StageState;
    public int StageAttribute;

}
