// Battle skill slot: a skill's id and name, its icon loaded by id, the lock
// overlay and the cooldown overlay.
using UnityEngine;

public class DLFSkillItemMediator : MonoBehaviour
{
    public int SkillID;
    public UILabel SkillName;
    public UISprite SkillIcon;
    public UISprite SkillIconLocked;
    public GameObject SkillIconLoader;
    public UITexture SkillTexture;
    public GameObject CooldownRootGO;

    public void UpdateSkillTexture(string iconId)
    {
        // The loader shows until the icon has arrived.
        SkillIconLoader.SetActive(true);
        SkillTexture.gameObject.SetActive(false);
        ResourceStorage.Instance.GetUnsafe<Texture>(iconId, delegate(Texture texture)
        {
            SkillTexture.mainTexture = texture;
            SkillTexture.gameObject.SetActive(true);
            SkillIconLoader.SetActive(false);
        });
    }
}
