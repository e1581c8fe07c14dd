/*
 * Declares animation event delegates: the clip callback adds an easeDelta float, while start,
 * update and end pass only the animator.
 */
using UnityEngine;

//
// Delegates Animator
//
public delegate void syvelinOnAnimationClipCallback(syvelinIAnimationClip sender, float easeDelta);
public delegate void syvelinOnAnimatorUpdate(syvelinIAnimatorBase sender);
public delegate void syvelinOnAnimatorEnd(syvelinIAnimatorBase sender);
public delegate void syvelinOnAnimatorStart(syvelinIAnimatorBase sender);
