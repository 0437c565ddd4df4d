// Dragon book: the two page contents of one spread.
public class BookSpreadViewModel
{
    public BookSpreadViewModel(PageContent leftContent, PageContent rightContent)
    {
        this.leftContent = leftContent;
        this.rightContent = rightContent;
    }

    public PageContent leftContent;
    public PageContent rightContent;
}
