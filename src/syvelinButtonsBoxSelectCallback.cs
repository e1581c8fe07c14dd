/// <summary>
/// Callback receiving the selected button and its integer id.
/// </summary>
public delegate void syvelinButtonsBoxSelectCallback(syvelinIGui3dButtonController oBtn, int id);
