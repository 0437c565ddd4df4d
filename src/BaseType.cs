// Creature base type: an entry of CreatureOptions.mTypes; no caller reads one yet.
public class BaseType
{
}
