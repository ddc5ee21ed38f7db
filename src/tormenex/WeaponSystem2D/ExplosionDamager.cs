using UnityEngine;

namespace tormenex.WeaponSystem2D
{
    /// <summary>
    /// Adds an explosionRadius to the inherited layer mask and damage.
    /// </summary>
    public class ExplosionDamager : Damager
    {
        public float explosionRadius = 10;

        public override void DoDamage(Collision2D collision2D)
        {
        }
    }
}
