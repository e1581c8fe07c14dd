/// <summary>
/// Callback receiving the deselected button and its integer id.
/// </summary>
public delegate void syvelinButtonsBoxDeselectCallback(syvelinIGui3dButtonController oBtn, int id);
