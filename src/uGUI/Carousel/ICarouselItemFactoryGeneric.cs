using UnityEngine;

/// <summary>
/// Creates the element views of a CarouselHandler under the parent it is given.
/// </summary>
public interface ICarouselItemFactory<T>
{
	ICarouselItem<T> CreateElementMediator(GameObject parent, T item, GameObject pref = null);
}
