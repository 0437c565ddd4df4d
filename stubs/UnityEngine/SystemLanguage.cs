// Stand-in for the Unity engine: SystemLanguage, the device's language.
namespace UnityEngine
{
    public enum SystemLanguage { English = 10 }
}
