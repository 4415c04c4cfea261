/// <summary>
/// A page that a window has made: its name (the view type's, which is also the prefab's), its view
/// and the control that opens and closes it, and whether it opens over the page below.
/// </summary>
public class PageData
{
    public string PageName;
    public PageViewBase PageViewBase;
    public PageControlBase PageControlBase;
    public bool IsAddPage;

    public PageData(string pageName, PageViewBase pageViewBase, PageControlBase pageControlBase, bool isAddPage)
    {
        PageName = pageName;
        PageViewBase = pageViewBase;
        PageControlBase = pageControlBase;
        IsAddPage = isAddPage;
    }
}
