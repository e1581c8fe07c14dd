/*
 * Resize event passing the window that sent it and its list of child items.
 */
using System.Collections.Generic;

public delegate void syvelinGui3dWindowProResizeEvent(syvelinIGui3dWindowProController sender, List<syvelinIGui3dItem> children);
