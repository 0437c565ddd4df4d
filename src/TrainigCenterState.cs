// Training center state ids: Disobey, the center's dragon still learning a skill (the screen opens in its learning state).
public static class TrainigCenterState
{
    public const int Disobey = 1;
}
