using UnityEngine;

public static class ClampAngle
{
    /// <summary>
    /// Reads an angle in [0, 360), as Unity reports it, as -180..180 and clamps it to min..max.
    /// </summary>
    public static float Clamp(float angle, float min, float max)
    {
        if (angle > 180f)
        {
            angle -= 360f;
        }

        return Mathf.Clamp(angle, min, max);
    }
}
