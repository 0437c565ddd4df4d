// Dragon book: the turning sheet, front and back page; a flip takes mFlipTime seconds of frames and then reports the direction it turned.
using System;
using System.Collections;
using UnityEngine;

public class ListedPageMediator : MonoBehaviour
{
    [SerializeField] private PageMediator mFront;
    [SerializeField] private PageMediator mBack;
    [SerializeField] private float mFlipTime = 0.5f;

    public event Action<bool> OnCompleteFlip;

    public bool IsFlipping { get; private set; }

    public void Init()
    {
        IsFlipping = false;
        gameObject.SetActive(false);
    }

    public void SetViewData(BookSpreadViewModel spread)
    {
        mFront.SetContent(spread.leftContent);
        mBack.SetContent(spread.rightContent);
    }

    public void StartList(bool listDirection)
    {
        IsFlipping = true;
        gameObject.SetActive(true);
        StartCoroutine(Flip(listDirection));
    }

    private IEnumerator Flip(bool listDirection)
    {
        yield return new WaitForSeconds(mFlipTime);
        IsFlipping = false;
        gameObject.SetActive(false);
        if (OnCompleteFlip != null)
            OnCompleteFlip(listDirection);
    }
}
