/// <summary>
/// Callback carrying a parameter id and an untyped value object.
/// </summary>
public delegate void syvelinEdenConponentGuiViewCallback(uint prmID, object value);
