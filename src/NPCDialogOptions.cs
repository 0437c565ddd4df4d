// Stand-in for the game's NPCDialogOptions: the options of an NPC dialog (INpcData.NpcDialogOptions). No caller reads any option yet.
public class NPCDialogOptions
{
}
