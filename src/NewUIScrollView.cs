/*
 * ScrollRect subclass declaring callback delegate types and a top/bottom arrow enum.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUIScrollView : ScrollRect
{
	public delegate void DispositionCallback();

	public delegate float DragTolerance();

	public enum ArrowDirection
	{
		Top,
		Bottom
	}
}
