/*
 * Seven named easing kinds, from Step and Linear up to Quintic.
 */
using UnityEngine;
public enum EasingType
{
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
}
