/*
 * Declares the data an NPC exposes: a big icon key, its dialog lines and its dialog options.
 */
namespace Assets.Scripts.Common.Managers {
    public interface INpcData {

        string BigIcon { get; }

        string[] NpcDialogs { get; }

        NPCDialogOptions NpcDialogOptions { get; }
    }
}
