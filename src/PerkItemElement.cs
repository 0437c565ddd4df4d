/*
 * Shows one count next to either a star sprite or, when flagged as a token, a token sprite, so
 * exactly one of the two is active.
 */
using UnityEngine;

public class PerkItemElement : MonoBehaviour {

    [SerializeField]
    private UILabel countLabel;
    [SerializeField]
    private UISprite starSprite;
    [SerializeField]
    private UISprite tokenSprite;

    public void Init(int _count, bool _isToken = false)
    {
        countLabel.text = _count.ToString();
        NGUITools.SetActive(starSprite.gameObject, !_isToken);
        NGUITools.SetActive(tokenSprite.gameObject, _isToken);
    }
}
