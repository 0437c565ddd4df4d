/*
 * Fills one skill row of a dragon info list. Init finds the skill definition by id, then shows the
 * localized name and icon and wires up the armor arrow. UpdateModifiers recomputes the damage text
 * from the dragon model and shows the arrow only when the dragon has armor with positive attack,
 * re-anchoring the damage label to fit. Clicking the arrow opens an OK dialog describing the armor
 * attack bonus.
 */
using System;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[Garsatia.Gui.PlatformSpecificView(RunPlatform.All, typeof(DLFDragonInfoListSkillsElementMediator), "DLFDragonInfoListSkillsElement")]
public class DLFDragonInfoListSkillsElementMediator : View<ViewModelBase>
{
	[SerializeField]
	UILabel mSkillName;
	[SerializeField]
	UILabel mSkillDamage;
	[SerializeField]
	UIButton mArmorModifierArrow;
	[SerializeField]
	GameObject mBG;
	[SerializeField]
	TextureLoaderMediator mSkillIcon;

	DragonObjectModel _dragon;
	int _skill_Id;

	public void Init(int skill_Id, DragonObjectModel dragon)
	{
		_dragon = dragon;
		_skill_Id = skill_Id;

		// This is a linear search over every skill definition; an unknown id throws.
		DLFSkillDefiition def = Locator.Def.DLFSkillsDefinition.Skills.Values.FirstOrDefault(skill => skill.SkillId == _skill_Id);
		if (def == null)
		{
			throw new Exception("DLFDragonInfoListSkillsElementMediator skill_Id is not exist:" + _skill_Id);
		}

		mSkillName.text = Locale.Instance.GetString(def.SkillName);
		// UpdateModifiers reads _dragon and _skill_Id, so both must be assigned before this call.
		UpdateModifiers();

		Events.Map(mArmorModifierArrow.onClick, OnArmorModifierArrowClick);

		mSkillIcon.LoadTexture(def.IconId);
	}

	public void UpdateModifiers()
	{
		double dmg = _dragon.ResultSkillDamage(_skill_Id);
		// Damage is truncated toward zero through int before formatting, so 1234.9 is formatted as
		// 1234.
		mSkillDamage.text = ToolHelper.StringifyValue((long)((int)dmg));

		if (_dragon.HasArmor && _dragon.ArmorAttack > 0)
		{
			SetArmorModifierArrow(true);
		}
		else
		{
			SetArmorModifierArrow(false);
		}
	}

	void SetArmorModifierArrow(bool _active)
	{
		mSkillDamage.rightAnchor.target = _active ? mArmorModifierArrow.transform : mBG.transform;
		// The label's right edge sits 45 units inside the arrow when it is shown, or 23 units
		// inside the background otherwise; ResetAnchors applies the change.
		mSkillDamage.rightAnchor.absolute = _active ? -45 : -23;
		NGUITools.SetActive(mArmorModifierArrow.gameObject, _active);
		mSkillDamage.ResetAnchors();
	}

	void OnArmorModifierArrowClick()
	{
		GuiManager.I.ShowDialog<DialogYesNoMediator>().InitOK(Locale.Get("dragon_info_armor_bonus_title"), Locale.Get("dragon_info_armor_bonus_text", _dragon.ArmorAttack), "close");
	}

	public override ViewType ViewType
	{
		get { return ViewType.Dialog; }
	}
}
