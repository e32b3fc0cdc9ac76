/// <summary>
/// Two values; InGun comes first, so it is the default value, 0.
/// </summary>
public enum BulletStatus
{
    InGun,
    Shooted
}
