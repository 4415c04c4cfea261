/*
 * The page SpecialGame opens on the talk layer when the rune fragment scene starts; the scene's
 * runes are shown by SpecialGame itself.
 */
public class SpecialPageView : PageViewBase
{
}
