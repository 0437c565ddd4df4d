using UnityEngine;

/// <summary>
/// A list element view that a CarouselHandler fills with one item and may reuse for another.
/// </summary>
public interface ICarouselItem<T>
{
	void SetItem(T item, bool isOptimizationCall = false);

	bool IsVisible(Bounds inBounds, Transform relativeTo);

	void Clear();
}
