/// <summary>
/// Loading screen page that only runs PageViewBase's own OpenPage.
/// </summary>
public class LoadingPageView : PageViewBase
{
    public override void OpenPage()
    {
        base.OpenPage();
    }
}
