// Web sign-in data, as the social receivers hand it on (OnLoginDataRecieved); no caller reads it yet.
public class LoginData
{
}
