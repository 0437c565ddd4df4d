// User with avatar: the user's info (with its own Loaded) and the avatar texture; Loaded turns true when the avatar load has ended.
using Parsing;
using UnityEngine;

public class DelayedLoadableUserWithTexture : INotifyingEntity, IDelayedLoadable
{
    public DelayedLoadableUserWithTexture(UserInfo user)
    {
        User = user;
    }

    public UserInfo User { get; private set; }

    public Texture Texture { get; set; }

    public bool Loaded { get; set; }
}
