/*
 * Holds one skill definition for the spell selector, exposed read-only through mSkillDef.
 */
namespace DLFSpellsSelectorData
{
    public class SpellModelData
    {

        private readonly DLFSkillDefiition mDef;

        public SpellModelData(DLFSkillDefiition _skill)
        {
            mDef = _skill;
        }

        public DLFSkillDefiition mSkillDef
        {
            get { return mDef; }
        }
    }
}
