// NPC dialog options: the options an INpcData carries to its dialog; no caller sets or reads any yet.
public class NPCDialogOptions
{
}
