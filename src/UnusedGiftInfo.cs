// UnusedGiftInfo: one received gift the player has not used yet.
public class UnusedGiftInfo
{
}
