/*
 * Damages only the object collided with: a null collision or an ignored layer does nothing, and an
 * object without an IDamageable component is skipped.
 */
using UnityEngine;

namespace tormenex.WeaponSystem2D
{
    public class SimpleDamager : Damager
    {
        public override void DoDamage(Collision2D collision2D)
        {
            if(collision2D != null && CheckLayer(collision2D.gameObject.layer))
            {
                //does damage
                IDamageable damageable = collision2D.gameObject.GetComponent<IDamageable>();
                if (damageable != null)
                {
                    damageable.OnDamage(this.damage);
                }
            }
        }
    }
}
