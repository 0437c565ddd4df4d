// Dragon book: a page of the book, which shows one page content at a time.
using UnityEngine;

public class PageMediator : MonoBehaviour
{
    [SerializeField] private Transform mContentRoot;

    public PageContent Content { get; private set; }

    public void SetContent(PageContent content)
    {
        if (Content != null && Content != content && Content.transform.parent == mContentRoot)
            Content.gameObject.SetActive(false);
        Content = content;
        if (content != null)
            content.ShowOn(mContentRoot);
    }
}
