/// <summary>
/// Callback taking the sending controller and a scene-graph tree node.
/// </summary>
public delegate void msButtonProEvent(syvelinIGui3dBaseController sender, syvelin.Tree<syvelin.Eden.SceneGraph.Base> node);
