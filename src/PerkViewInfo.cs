// PerkViewInfo: what a perk row shows (icon, description key and value, perk and token counts, info text).
namespace Assets.Scripts.Gui.Dialog.MesageBox
{
    public class PerkViewInfo
    {
        public string PerkType;
        public string IconId;
        public string Description;
        public string Value;
        public string Info;
        public int PerkCount;
        public int TokenCount;
    }
}
