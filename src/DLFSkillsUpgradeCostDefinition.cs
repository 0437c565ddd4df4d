/*
 * Parses a hash of skill upgrade rows into a list and answers cost queries for a given skill. A
 * lookup picks the row whose type matches the skill's element class and whose level equals the
 * skill's level. The cost copies that row's resources and adds the row's essence count to the
 * essence resource tied to the skill's element.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common.Models;

public class DLFSkillsUpgradeCostDefinition : BaseDefinition
{

	private const string ELEMENTAL_SKILL = "elemental";
	private const string PHYSICAL_SKILL = "physical";

	public DLFSkillsUpgradeCostDefinition(string typeId, AJSValue hash, IDefGenerator generator)
		: base(typeId, hash, generator)
	{
		Parse(hash);
	}

	public List<DLFSkillUpgradeDefinition> SkillUpgrades {get; private set;} = null;

	//--------------------------------------------------------------------------
	//
	//					Runtime Methods
	//
	//--------------------------------------------------------------------------

	#region Runtime Methods

	private void Parse(AJSValue hash)
	{
		SkillUpgrades = new List<DLFSkillUpgradeDefinition>();

		// Each property becomes one row, and the property names themselves are discarded.
		foreach (var key in hash.GetPropertyNames())
		{
			SkillUpgrades.Add(new DLFSkillUpgradeDefinition(hash[key]));
		}
	}

	public DLFSkillUpgradeDefinition UpgradeDefinitionForSkill(DLFSkillDefiition skill)
	{
		// Skills with no element use the physical rows, and every other element uses the elemental
		// rows.
		var typeToSearch = skill.ElementType == DLF_Elements.NONE ? PHYSICAL_SKILL : ELEMENTAL_SKILL;

		// If rows repeat a type and level, the first one listed wins; no match yields null.
		return SkillUpgrades.FirstOrDefault(upgrade => upgrade.type == typeToSearch && upgrade.skill_level == skill.SkillLevel);
	}

	public GameCurrency UpgradeCostForSkill(DLFSkillDefiition skill, DLFSkillUpgradeDefinition def = null)
	{
		// Callers that already hold the row can pass it in to skip the search.
		var defCost = def;

		if (defCost == null)
		{
			defCost = UpgradeDefinitionForSkill(skill);
		}

		var colloquialEssenceName = Locator.Def.Resources.EnumerateEssences().FirstOrDefault(e => e.Elements == skill.ElementType).TypeId;
		var cost = new GameCurrency(defCost.resources, false);
		// This adds to any amount of that essence already in the resources, so 5 listed plus 3
		// essences gives 8.
		cost.Set(colloquialEssenceName, cost.Get(colloquialEssenceName) + defCost.elementalEssences);

		return cost;
	}

	#endregion Runtime Methods

	public class DLFSkillUpgradeDefinition
	{
		public DLFSkillUpgradeDefinition(AJSValue hash)
		{
			skill_level = hash["skill_level"].AsInt;
			type = hash["type"].AsString;
			time_hours = hash["time_hours"].AsInt;
			resources = new GameCurrency(hash["resources"], false);
			elementalEssences = hash["elemental_essences"].AsInt;
		}

		public int skill_level { get; private set; } = 0;
		public string type { get; private set; } = null;
		public int time_hours { get; private set; } = 0;
		public GameCurrency resources { get; private set; } = null;
		public int elementalEssences { get; private set; } = 0;
	}
}
