// Dragon book: the content shown on one page, moved onto whichever page shows it.
using UnityEngine;

public class PageContent : MonoBehaviour
{
    public void ShowOn(Transform page)
    {
        transform.parent = page;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }
}
