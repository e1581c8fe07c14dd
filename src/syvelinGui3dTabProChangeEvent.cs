/*
 * Tab event with arrays of indices, deltas, positions and rotations.
 */
using UnityEngine;

public delegate void syvelinGui3dTabProChangeEvent(syvelinIGui3dTabProController sender, int[] indices, float[] deltas, float[] positions, Quaternion[] rotations);
