// Service attribute: the container creates this MonoBehaviour service on
// the GameObject of the given name (made when missing), kept across scene loads when asked.
using System;

[AttributeUsage(AttributeTargets.Class)]
public class CreateMonoObjectAttribute : Attribute
{
    public CreateMonoObjectAttribute(string objectName, bool dontDestroyOnLoad)
    {
        ObjectName = objectName;
        DontDestroyOnLoad = dontDestroyOnLoad;
    }

    public string ObjectName { get; private set; }

    public bool DontDestroyOnLoad { get; private set; }
}
