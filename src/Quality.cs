/// <summary>
/// Two quality levels; Basic is zero and therefore the default value.
/// </summary>
public enum Quality
{
    Basic, Premium
}
