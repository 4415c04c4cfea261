/// <summary>
/// Pairs a text ID naming a language with an option value.
/// </summary>
public class GameLanguage
{

    public int NameID;
    public int LanguageOption;
}
