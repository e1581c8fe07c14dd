using UnityEngine;

/// <summary>
/// It is supposed to be using with syvelinSelectionManager
///   When Unity selects this, it notify and sends the message
/// </summary>
public class syvelinSelectable : MonoBehaviour
{
    /*************************************************************************/
    /* Declarations */
    /*************************************************************************/
    /// <summary>
    /// A Selection Callback
    /// </summary>
    public delegate void syvelinOnSelection(syvelinSelectionManager.SelectionData oData);
    public delegate void syvelinOnChildrenNotify(syvelinSelectionManager.SelectionData oData);
    
    private syvelinOnSelection _onSelecitonCallBack;
    private syvelinOnChildrenNotify _onChildrentNotifyCallBack;

    #region UI Members
    
    private bool _parentNotify = false;

    #endregion UI Members
    
    #region UI Properties
    
    /// <summary>
    /// Selection callback function
    /// </summary>
    public syvelinSelectable.syvelinOnSelection onSelectionCallBack
    {
        get{ return _onSelecitonCallBack;}
        set{ _onSelecitonCallBack = value;}
    }

    public syvelinSelectable.syvelinOnChildrenNotify onChildrenNotify
    {
        get{ return _onChildrentNotifyCallBack;}
        set{ _onChildrentNotifyCallBack = value;}
    }

    public bool parentNotify
    {
        get{ return _parentNotify; }
        set{ _parentNotify = value;}
    }
    
    #endregion UI Properties
    
    #region UI Functions
    
    /// <summary>
    /// Awake this instance.
    /// </summary>
	void Awake()
    {
        
    }

    /// <summary>
    /// Call when Unity tells to select
    /// </summary>
    /// <param name="oData">
    /// syvelinSelectionManager.SelectionData
    /// </param>
    public void syvelinOnSelctionManager(syvelinSelectionManager.SelectionData oData)
    {
        if(enabled == false)
            return;
        
        if(_onSelecitonCallBack != null)
            _onSelecitonCallBack(oData);
        
        if(_parentNotify == true && transform.parent != null)
        {
            syvelinSelectable sel = transform.parent.GetComponent<syvelinSelectable>();
            if(sel != null && sel._onChildrentNotifyCallBack != null)
            {
                sel._onChildrentNotifyCallBack(oData);
            }
        }
    }
    #endregion UI Functions
}
