/*
 * Parse switches on the state in the selection data and calls the matching delegate fields,
 * skipping any that are null. Down resets the drag flag and sets the origin for the pixel
 * tolerance. A Move becomes a drag start once the tolerance reports an exit, and later Moves
 * become drags. Up also ends a drag. Clicked turns into a lost event when a drag happened and
 * lostClickIfDragged is set. The drag flag belongs to the instance, so it follows one press at a
 * time.
 */
using UnityEngine;

/// <summary>
/// Turns the selection data of an object into down, up, clicked, lost, move and drag events
/// </summary>
public class syvelinSelectionCallbacks
{
	public delegate void syvelinOnDownCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnUpCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnClickedCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnLostCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnFocusCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnMoveCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnDragStartCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnDragCallback(syvelinSelectionManager.SelectionData oData);
	public delegate void syvelinOnDragEndCallback(syvelinSelectionManager.SelectionData oData);

	public syvelinOnDownCallback onDownCallback;
	public syvelinOnUpCallback onUpCallback;
	public syvelinOnClickedCallback onClickedCallback;
	public syvelinOnLostCallback onLostCallback;
	public syvelinOnFocusCallback onFocusCallback;
	public syvelinOnMoveCallback onMoveCallback;
	public syvelinOnDragStartCallback onDragStartCallback;
	public syvelinOnDragCallback onDragCallback;
	public syvelinOnDragEndCallback onDragEndCallback;

	// a click after a drag is lost
	public bool lostClickIfDragged = false;

	private syvelinPixelTolerance m_tolerance = new syvelinPixelTolerance();
	private bool m_dragging;


	public void Parse(syvelinSelectionManager.SelectionData oData, GameObject oObj)
	{
		switch (oData.eState)
		{
			case syvelinSelectionManager.EState.Down:
				m_tolerance.Init(oData.position);
				m_dragging = false;
				// The focus callback fires before the down callback on every press.
				if (onFocusCallback != null) onFocusCallback(oData);
				if (onDownCallback != null) onDownCallback(oData);
				break;
			case syvelinSelectionManager.EState.Move:
				// The move callback fires on every Move, before the tolerance is updated.
				if (onMoveCallback != null) onMoveCallback(oData);
				m_tolerance.Update(oData.position);
				// The Move that starts a drag sends only the drag start; drag callbacks begin with
				// the next Move.
				if (!m_dragging && m_tolerance.toleranceExit != 0)
				{
					m_dragging = true;
					if (onDragStartCallback != null) onDragStartCallback(oData);
				}
				else if (m_dragging && onDragCallback != null)
				{
					onDragCallback(oData);
				}
				break;
			case syvelinSelectionManager.EState.Up:
				if (onUpCallback != null) onUpCallback(oData);
				// m_dragging is not cleared on Up, so the Clicked that follows still sees the
				// drag; only the next Down resets it.
				if (m_dragging && onDragEndCallback != null) onDragEndCallback(oData);
				break;
			case syvelinSelectionManager.EState.Clicked:
				if (m_dragging && lostClickIfDragged)
				{
					if (onLostCallback != null) onLostCallback(oData);
				}
				else if (onClickedCallback != null)
				{
					onClickedCallback(oData);
				}
				break;
			case syvelinSelectionManager.EState.LostFocus:
				if (onLostCallback != null) onLostCallback(oData);
				break;
		}
	}
}
