// Stand-in for the game's LoginData: what a social receiver hands on after a sign-in; nobody reads its fields.
public class LoginData
{
}
