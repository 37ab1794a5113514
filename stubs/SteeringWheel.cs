// Stand-in for the on-screen steering wheel control: the start turns it by setting angle.
using System;
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    public float angle;
    public float maximum_angle = 200;

    /// <summary>
    /// The angle over the maximum angle, clamped to -1..1.
    /// </summary>
    public float GetClampedValue()
    {
        return Math.Clamp(angle / maximum_angle, -1, 1);
    }
}
