public static class MapValue
{
    /// <summary>
    /// Maps value linearly from the range fromMin..fromMax onto toMin..toMax, without clamping.
    /// </summary>
    public static float Map(float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);
    }
}
