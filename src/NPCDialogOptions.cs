// Stand-in for the game's NPC dialog options: the options an INpcData carries to its dialog; no caller sets or reads any yet.
public class NPCDialogOptions
{
}
