/// <summary>
/// A float kept for the level timer; cast from and to float and compared with one.
/// </summary>
[System.Serializable]
public struct SafeFloat
{
    private float value;

    public static explicit operator SafeFloat(float f)
    {
        SafeFloat s;
        s.value = f;
        return s;
    }

    public static explicit operator float(SafeFloat s)
    {
        return s.value;
    }

    public static bool operator <(SafeFloat s, float f)
    {
        return s.value < f;
    }

    public static bool operator >(SafeFloat s, float f)
    {
        return s.value > f;
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
