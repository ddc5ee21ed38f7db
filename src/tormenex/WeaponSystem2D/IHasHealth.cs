namespace tormenex.WeaponSystem2D
{
    /// <summary>
    /// Anything whose current health can be read, as by HealthLowerThanCondition.
    /// </summary>
    public interface IHasHealth
    {
        int GetHealth();
    }
}
