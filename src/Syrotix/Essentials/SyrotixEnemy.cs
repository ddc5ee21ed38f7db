/*
 * Base for Syrotix enemies, with integer health that is filled to maxHealth on reset and lowered
 * by damage; reaching zero or below destroys the game object.
 */
using UnityEngine;
namespace Syrotix.Essentials
{
    using tormenex.Essentials;
    using tormenex.WeaponSystem2D;

    public abstract class SyrotixEnemy : Entity, IDamageable, IHasHealth
    {
        int health;
        public int maxHealth = 50;
        public void OnDamage(int damageAmount)
        {
            // Damage counts only while IsVisible is true; other hits are ignored.
            if (IsVisible())
            {
                health -= damageAmount;
                if(health <= 0)
                {
                    Die();
                }
            }
        }

        public int GetHealth()
        {
            return health;
        }

        public override void OnReset(bool immediately)
        {
            health = maxHealth;
        }

        protected virtual void Start()
        {
            OnReset(true);
        }

        protected virtual void Die()
        {
            Destroy(gameObject);
        }
    }
}
