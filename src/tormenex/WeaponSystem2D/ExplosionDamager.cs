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
            // Centred on this object, so the null collision of a bullet's life end explodes too.
            foreach (Collider2D hit in Physics2D.OverlapCircleAll(transform.position, explosionRadius))
            {
                IDamageable damageable = hit.GetComponent<IDamageable>();
                if (damageable != null && CheckLayer(hit.gameObject.layer))
                {
                    damageable.OnDamage(this.damage);
                }
            }
        }
    }
}
