// Super skill slot on the battle HUD: the skill's id, name, its price in real
// balance and the cooldown overlay.
using UnityEngine;

public class DLFSuperSkillItemMediator : MonoBehaviour
{
    public int SkillID;
    public UILabel SkillName;
    public UILabel CostLabel;
    public GameObject CooldownRootGO;

    public void Setup(DLFSuperSkillDefinition def, int coolDown)
    {
        SkillID = def.SkillId;
        SkillName.text = Locale.Instance.GetString(def.SkillName);
        CostLabel.text = def.CostRealBalance.ToString();
        NGUITools.SetActive(CooldownRootGO, coolDown > 0);
    }
}
