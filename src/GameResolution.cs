/// <summary>
/// One selectable screen size, named as width X height, e.g. 1920X1080.
/// </summary>
public class GameResolution
{
    public string Name;
    public int Heigh;
    public int width;
}
