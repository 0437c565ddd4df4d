// Carousel item with an avatar: the user it shows and where its loaded avatar goes (CarouselAvatarController).
using UnityEngine;

public interface IAvatarCarouselItem
{
    UserInfo UserInfo { get; }

    void SetAvatar(Texture tex, bool forceUninit = false);
}
