/*
 * Projectile that on Start launches along its up axis at velocity, adding the launcher's measured
 * velocity when that launcher spawns in local space. Damage goes through the required Damager on
 * collision and, optionally, when its lifetime expires; both paths can destroy the whole
 * GameObject. SetMotherWeaponLauncher has to be called before Start, because Start reads the
 * launcher.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.WeaponSystem2D
{
    [RequireComponent(typeof(Damager))]
    public class WeaponBullet : MonoBehaviour
    {
        public bool doDamageOnLifeTimeDie = false;

        public float velocity = 10;
        public float lifeTime = 5;
        public bool dieOnCollision = true;
        public bool doDamageOnCollision = true;

        private WeaponLauncher motherLauncher;
        Rigidbody2D rigidbody2D;
        private Damager damager;

        private Vector2 tempVector2 = new Vector2();
        private Vector3 tempVectorUp = new Vector3();
        private Vector3 tempVectorVelocity = new Vector3();

        public void SetMotherWeaponLauncher(WeaponLauncher motherLauncher)
        {
            this.motherLauncher = motherLauncher;
        }

        void Awake()
        {
            rigidbody2D = this.GetComponent<Rigidbody2D>();
            this.damager = this.GetComponent<Damager>();
        }

        // Start is called before the first frame update
        void Start()
        {
            tempVectorUp = this.transform.up;

            //get velocity in others objects
            if (this.motherLauncher.instantiateInLocalSpace)
            {
                this.tempVectorVelocity = this.motherLauncher.GetVelocity();
            }

            // tempVector2 starts at zero, so += acts as plain assignment. Example: up (0,1),
            // velocity 10 and launcher velocity (2,0,0) give (2,10).
            tempVector2.x += tempVectorUp.x * this.velocity + tempVectorVelocity.x;
            tempVector2.y += tempVectorUp.y * this.velocity + tempVectorVelocity.y;
            rigidbody2D.velocity = tempVector2;

            // With lifeTime zero or less no timed death is scheduled.
            if (lifeTime > 0)
            {
                StartCoroutine(LifeTimeDie(lifeTime));
            }
        }

        IEnumerator LifeTimeDie(float lifeTime)
        {
            yield return new WaitForSeconds(lifeTime);
            if(this.doDamageOnLifeTimeDie)
            {
                // Null because no collision exists; SimpleDamager then does nothing.
                this.damager.DoDamage(null);
            }
            this.Die();
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (this.doDamageOnCollision)
            {
                this.damager.DoDamage(other);
            }

            if (this.dieOnCollision)
            {
                this.Die();
            }
        }

        private void Die()
        {
            MonoBehaviour.Destroy(this.gameObject);
        }
    }
}
