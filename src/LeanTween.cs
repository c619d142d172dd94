/*
 * Declares the loop modes and the named easing curves that animation settings can choose from.
 * Only enum values are defined here, with no behavior attached.
 */
using UnityEngine;
using UnityEngine.Events;

#region Enums
public enum LoopType
{
    loop, pingPong
}
/// <summary>
/// No explicit values are assigned, so members number in declaration order, from easeInQuad as 0 to
/// punch as 32.
/// </summary>
public enum EaseType
{
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeInCubic,
    easeOutCubic,
    easeInOutCubic,
    easeInQuart,
    easeOutQuart,
    easeInOutQuart,
    easeInQuint,
    easeOutQuint,
    easeInOutQuint,
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeInExpo,
    easeOutExpo,
    easeInOutExpo,
    easeInCirc,
    easeOutCirc,
    easeInOutCirc,
    linear,
    spring,
    easeInBounce,
    easeOutBounce,
    easeInOutBounce,
    easeInBack,
    easeOutBack,
    easeInOutBack,
    easeInElastic,
    easeOutElastic,
    easeInOutElastic,
    punch
}
#endregion
