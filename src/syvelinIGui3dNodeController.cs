/*
 * Declares a node with named, colored input and output ports of the anchor-point type. Adding a
 * port takes a name and a color, removing takes a port, both return an anchor point, and ports are
 * fetched by int index.
 */
using UnityEngine;


public interface syvelinIGui3dNodeController : syvelinIGui3dBaseController
{
    // Input Interface
    syvelinIGui3dAnchorPointController AddInputPort(string name, Color color);
    syvelinIGui3dAnchorPointController RemoveInputPort(syvelinIGui3dAnchorPointController anchor);
    syvelinIGui3dAnchorPointController GetInputPort(int index);
    // Output Interface
    syvelinIGui3dAnchorPointController AddOutputPort(string name, Color color);
    syvelinIGui3dAnchorPointController RemoveOutputPort(syvelinIGui3dAnchorPointController anchor);
    syvelinIGui3dAnchorPointController GetOutputPort(int index);

    void Update();
}
