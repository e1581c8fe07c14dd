/*
 * Declares a resize controller that is attached to another controller through AttachTo.
 */
using UnityEngine;

public interface syvelinIGui3dResizeProController : syvelinIGui3dBaseController
{
    void AttachTo(syvelinIGui3dBaseController oItem);
    void Update();
}
