using UnityEngine;



/// <summary>
/// Provides image id.
/// </summary>
public interface IImageProxy
{
    /// <summary>
    /// Settable, so the image can be switched by assigning a new id.
    /// </summary>
    string ImageId { get; set; }
}
