/*
 * Event passing the list that sent it and the content's Vector3 position.
 */
using UnityEngine;

public delegate void syvelinGui3dListProEvenContentUpdate(syvelinIGui3dListProController sender, Vector3 contentPosition);
