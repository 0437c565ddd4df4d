using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI list: one element view per item under the grid, made by the factory, and the scroll view
/// moved to show the items from a scroll offset along ScrollType.
/// </summary>
public class CarouselHandler<T> : IDisposable
{
	private readonly UIScrollView mScrollView;
	private readonly UIGrid mGrid;
	private readonly ICarouselItemFactory<T> mFactory;
	private readonly bool mCenterOnItems;
	private readonly bool mReuseViews;
	private readonly List<ICarouselItem<T>> mViews = new List<ICarouselItem<T>>();
	private T[] mItems = new T[0];
	private float mScroll;

	/// <summary>Cells that fit in the scroll view's clip region at once.</summary>
	public int mPageSize = 1;

	public ScrollType ScrollType { get; set; }
	public bool ReverseDirection { get; set; }
	public CarouselAlign AlignIfFits { get; set; }
	public bool UsePrefabOptimization { get; set; }

	/// <summary>Raised with the item a GotoElement brought to the start of the view (centreing carousels only).</summary>
	public event Action<T> CenterOnItem;

	public CarouselHandler(UIScrollView scrollView, UIGrid grid, ICarouselItemFactory<T> factory, bool centerOnItems, bool reuseViews)
	{
		mScrollView = scrollView;
		mGrid = grid;
		mFactory = factory;
		mCenterOnItems = centerOnItems;
		mReuseViews = reuseViews;
	}

	public UIScrollView DraggablePanel
	{
		get { return mScrollView; }
	}

	public T[] Items
	{
		get { return mItems; }
	}

	/// <summary>
	/// Shows the items: views already made are refilled (when reused), new ones made for the rest,
	/// and views left over cleared and hidden.
	/// </summary>
	public void SetItems(T[] items, bool resetPosition = false)
	{
		mItems = items ?? new T[0];
		if (!mReuseViews)
		{
			DestroyViews();
		}
		for (int i = 0; i < mItems.Length; i++)
		{
			ICarouselItem<T> view;
			bool reused = i < mViews.Count;
			if (reused)
			{
				view = mViews[i];
			}
			else
			{
				view = mFactory.CreateElementMediator(mGrid.gameObject, mItems[i]);
				mViews.Add(view);
			}
			SetActive(view, true);
			view.SetItem(mItems[i], reused && UsePrefabOptimization);
		}
		for (int i = mItems.Length; i < mViews.Count; i++)
		{
			mViews[i].Clear();
			SetActive(mViews[i], false);
		}
		mGrid.Reposition();
		UpdatePageSize();
		if (resetPosition)
		{
			GotoElement(0, 0f, 0f);
		}
		else
		{
			ScrollTo(mScroll);
		}
	}

	/// <summary>The view showing the item, or null when none does.</summary>
	public ICarouselItem<T> GetVisibleItem(T item)
	{
		int index = Array.IndexOf(mItems, item);
		return index >= 0 && index < mViews.Count ? mViews[index] : null;
	}

	public void GotoElement(T item, float strength)
	{
		int index = Array.IndexOf(mItems, item);
		if (index >= 0)
		{
			GotoElement(index, strength, 0f);
		}
	}

	/// <summary>Scrolls so that the element at index (moved by offset) starts the view; the move is immediate.</summary>
	public void GotoElement(int index, float strength, float offset)
	{
		if (mItems.Length <= mPageSize)
		{
			ScrollTo(AlignIfFits == CarouselAlign.CENTER ? -(ClipSize - mItems.Length * CellSize) / 2f : 0f);
		}
		else
		{
			ScrollTo(Mathf.Clamp(index * CellSize + offset, 0f, MaxScroll));
		}
		if (mCenterOnItems && index >= 0 && index < mItems.Length && CenterOnItem != null)
		{
			CenterOnItem(mItems[index]);
		}
	}

	/// <summary>0 at the first element, 1 when the last page is shown.</summary>
	public float GetProgress()
	{
		return MaxScroll > 0f ? Mathf.Clamp01(mScroll / MaxScroll) : 0f;
	}

	public void Dispose()
	{
		DestroyViews();
		mItems = new T[0];
		CenterOnItem = null;
	}

	private float CellSize
	{
		get { return ScrollType == ScrollType.Vertical ? mGrid.cellHeight : mGrid.cellWidth; }
	}

	private float ClipSize
	{
		get
		{
			UIPanel panel = mScrollView != null ? mScrollView.panel : null;
			float size = panel == null ? 0f : (ScrollType == ScrollType.Vertical ? panel.baseClipRegion.w : panel.baseClipRegion.z);
			return size > 0f ? size : mItems.Length * CellSize;
		}
	}

	private float MaxScroll
	{
		get { return Mathf.Max(0f, mItems.Length * CellSize - ClipSize); }
	}

	private void UpdatePageSize()
	{
		mPageSize = CellSize > 0f ? Mathf.Max(1, Mathf.FloorToInt(ClipSize / CellSize)) : 1;
	}

	/// <summary>Moves the scroll view so that the content is shifted by scroll along the axis.</summary>
	private void ScrollTo(float scroll)
	{
		float delta = scroll - mScroll;
		mScroll = scroll;
		if (mScrollView == null || delta == 0f)
		{
			return;
		}
		if (ReverseDirection)
		{
			delta = -delta;
		}
		Vector3 move = ScrollType == ScrollType.Vertical ? new Vector3(0f, delta, 0f) : new Vector3(-delta, 0f, 0f);
		UIPanel panel = mScrollView.panel;
		if (panel != null)
		{
			panel.MoveRelative(move);
		}
		else
		{
			mScrollView.transform.localPosition += move;
		}
	}

	private static void SetActive(ICarouselItem<T> view, bool active)
	{
		Component component = view as Component;
		if (component != null)
		{
			NGUITools.SetActive(component.gameObject, active);
		}
	}

	private void DestroyViews()
	{
		foreach (ICarouselItem<T> view in mViews)
		{
			view.Clear();
			Component component = view as Component;
			if (component != null)
			{
				UnityEngine.Object.Destroy(component.gameObject);
			}
		}
		mViews.Clear();
	}
}
