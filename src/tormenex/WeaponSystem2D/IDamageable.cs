namespace tormenex.WeaponSystem2D
{
    /// <summary>
    /// Anything a Damager can hurt.
    /// </summary>
    public interface IDamageable
    {
        void OnDamage(int damageAmount);
    }
}
