<<<<<<< HEAD
// Stand-in for the game's LoginData: what a social receiver hands on after a sign-in; nobody reads its fields.
=======
// Stand-in for the game's web sign-in data, as the social receivers hand it on (OnLoginDataRecieved); no caller reads it yet.
>>>>>>> main
public class LoginData
{
}
