/*
 * Static helpers for skill widgets in a dialog. They fill a skill item widget from the skill
 * definition whose SkillId matches, or blank it as a vacant slot. They also compute a dragon's
 * percent damage change between two skills, order skills by element and then level, and turn a
 * model's remaining time into a speed-up cost in hours. Every skill lookup scans all values of
 * Locator.Def.DLFSkillsDefinition.Skills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class DLFDialogTCHelper
{
    public static void FillSkillItem(int _targetSkillId, DLFSkillItemMediator _targetItemWidget, bool _vacant = true)
    {
        DLFSkillDefiition lSkillDef = Locator.Def.DLFSkillsDefinition.Skills.Values.FirstOrDefault(skill => skill.SkillId == _targetSkillId);
        // When no definition has this id, the widget is left exactly as it was.
        if (lSkillDef != null)
        {
            _targetItemWidget.SkillID = _targetSkillId;
            _targetItemWidget.SkillName.text = Locale.Instance.GetString(lSkillDef.SkillName);
            
            if (_targetItemWidget.SkillIcon != null)
            {
                _targetItemWidget.SkillIcon.gameObject.SetActive(true);
            }
            
            if (_targetItemWidget.SkillIconLocked != null)
            {
                // The locked overlay is shown only when the slot is not vacant.
                _targetItemWidget.SkillIconLocked.gameObject.SetActive(!_vacant);
            }
            
            _targetItemWidget.UpdateSkillTexture(lSkillDef.IconId);
        }
    }

    public static void FillVacantSlotItem(DLFSkillItemMediator _targetItemWidget, bool _locked = false)
    {
        _targetItemWidget.SkillIcon.gameObject.SetActive(false);
        _targetItemWidget.SkillIconLocked.gameObject.SetActive(_locked);
        _targetItemWidget.SkillName.text = string.Empty;
        _targetItemWidget.SkillIcon.gameObject.SetActive(false);
        _targetItemWidget.SkillIconLoader.gameObject.SetActive(false);
        _targetItemWidget.SkillTexture.gameObject.SetActive(false);
    }

    public static int CalculateSkillsImprovement(DragonObjectModel _dragon, int _replacedItemId, int _learnedItemId)
    {
        DLFSkillDefiition lLearnedSkillDef =
            Locator.Def.DLFSkillsDefinition.Skills.Values.FirstOrDefault(skill => skill.SkillId == _learnedItemId);

        DLFSkillDefiition lReplacedSkillDef =
            Locator.Def.DLFSkillsDefinition.Skills.Values.FirstOrDefault(skill => skill.SkillId == _replacedItemId);

        float lLearnedSkillDamage = _dragon.ResultSkillDamage(lLearnedSkillDef);
        float lReplacedSkillDamage = _dragon.ResultSkillDamage(lReplacedSkillDef);
        // Example: learned damage 150 against replaced damage 120 gives 150/120 - 1 = 0.25, which
        // becomes 25. Learned 100 against replaced 120 gives -16.67, which CeilToInt rounds to
        // -16.
        float lRatio = lLearnedSkillDamage / lReplacedSkillDamage - 1;
        return Mathf.CeilToInt(lRatio * 100f);
    }

    public static List<int> SortSkillIdsByElements(List<int> _ids)
    {
        List<DLFSkillDefiition> skills = new List<DLFSkillDefiition>();
        
        foreach (var skillId in _ids)
        {
            // Each id resolves to the Value of the first dictionary entry with that SkillId. Input
            // order is irrelevant because the list is re-sorted next.
            skills.Add(Locator.Def.DLFSkillsDefinition.Skills.FirstOrDefault(x=>x.Value.SkillId==skillId).Value);
        }
        
        skills = SortSkillsByElements(skills);
        
        return skills.Select(x=>x.SkillId).ToList();
    }
    
    public static List<DLFSkillDefiition> SortSkillsByElements(List<DLFSkillDefiition> _skills)
    {
        // The position in this list sets the order, not the numeric value. For example, element 4
        // (index 2) sorts before element 2 (index 3). An element type absent from the list gets
        // IndexOf -1 and sorts before every listed one.
        List<int> sortedElements = new List<int>()
        {
            0, 
            1, 
            4, 
            2, 
            8, 
            16, 
            32, 
            64, 
            128
        };
        
        // Ties on element are broken by ascending SkillLevel. List.Sort is unstable, so equal
        // element and level may swap. The caller's list is sorted in place and returned.
        _skills.Sort((_skillA, _skillB) => sortedElements.IndexOf(_skillA.ElementType).CompareTo(sortedElements.IndexOf(_skillB.ElementType))== 0 ? _skillA.SkillLevel.CompareTo(_skillB.SkillLevel) : sortedElements.IndexOf(_skillA.ElementType).CompareTo(sortedElements.IndexOf(_skillB.ElementType)));
        return _skills;
    }

    public static int CalculateSpeedUpCost(DLFSkillDefiition _skill, IObjectModel _trainingCenterModel)
    {
        // The difference is divided by 1000 and then read as seconds. Example: 5,400,000 remaining
        // gives 5400 s, which is 1.5 h, and Ceil makes it 2.
        long lRemainTimeTicks = (long)(_trainingCenterModel.StateExpiresDate - TimeProvider.Instance.GetTime()) / 1000;
        TimeSpan lRemainTimeSpan = TimeSpan.FromSeconds(lRemainTimeTicks);
        int lDurationinHours = (int) Mathf.Ceil((float) lRemainTimeSpan.TotalHours);
        // Expired or near-zero time still costs 1.
        return Mathf.Max(1, lDurationinHours);
    }
}
