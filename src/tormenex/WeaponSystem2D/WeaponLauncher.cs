/*
 * Fires copies of a bullet prefab from a spawn point at a fixed rate while shooting is on,
 * counting magazine and total ammo and pausing to reload when the magazine empties. Each Update
 * ticks the timers, then either finishes a reload or fires at most one shot, then measures the
 * launcher's world velocity for bullets to inherit. OnReset, called from Start, restores counters
 * from magazineSize and ammo; a negative value never reaches zero by decrementing, so it acts as
 * unlimited. In semi-automatic mode, one shot fires per SetShooting(true), and firing re-arms once
 * shooting is switched off.
 */
using System;
using tormenex.Essentials;
using UnityEngine;

namespace tormenex.WeaponSystem2D
{
    public class WeaponLauncher : Entity
    {
        public WeaponBullet bullet;
        public Transform bulletSpawn;
        public float fireRate = 10;
        /// <summary>
        /// Default -1: the magazine counter goes negative and never equals zero, so no reload
        /// starts.
        /// </summary>
        public int magazineSize = -1;
        public int ammo = -1;
        public float reloadTime = 1;
        public float angleOffset = 0;
        public float spreadAngle = 0;
        public bool semiAutomatic = false;
        public bool instantiateInLocalSpace = false;

        bool isShooting;
        bool isReloading;
        int currentMagazineAmount;
        int currentAmmoAmount;
        bool semiAutomaticWasShot;

        //time counters
        float timeToNextShot;
        float timeToReloadFinish;
        Vector3 oldpos = new Vector3();
        Vector3 velocity = new Vector3();

        public void SetShooting(bool shooting)
        {
            this.isShooting = shooting;
            // Switching off re-arms a semi-automatic launcher for the next SetShooting(true).
            if (!shooting && semiAutomatic)
            {
                semiAutomaticWasShot = false;
            }
        }

        public void SetAngle(float angle)
        {
            Vector3 tmpEuler = transform.rotation.eulerAngles;
            // Stores -angle in z, so reading back -eulerAngles.z gives the angle modulo 360.
            tmpEuler.z = -angle;
            transform.rotation = Quaternion.Euler(tmpEuler);
        }

        // IResetable

        public override void OnReset(bool immediately)
        {
            this.isShooting = false;
            this.isReloading = false;
            this.currentMagazineAmount = magazineSize;
            this.currentAmmoAmount = ammo;
            this.timeToNextShot = 0;
            this.timeToReloadFinish = 0;
            this.semiAutomaticWasShot = false;
            this.oldpos = this.transform.position;
        }

        // Start is called before the first frame update
        void Start()
        {
            this.OnReset(true);
        }

        // Update is called once per frame
        void Update()
        {
            // Both timers keep falling while idle, so the first shot after a pause fires at once.
            this.timeToNextShot -= Time.deltaTime;
            this.timeToReloadFinish -= Time.deltaTime;

            if (isReloading)
            {
                if (timeToReloadFinish <= 0)
                {
                    isReloading = false;

                    //check if number of ammo is less than mag size
                    if (currentAmmoAmount > magazineSize || currentAmmoAmount < 0)
                    {
                        currentMagazineAmount = magazineSize;
                    }
                    else
                    {
                        currentMagazineAmount = currentAmmoAmount;
                    }
                }
            }
            else
            {
                // Zero remaining ammo stops firing; negative ammo keeps firing.
                if (isShooting && currentAmmoAmount != 0)
                {
                    if (!semiAutomatic || !semiAutomaticWasShot)
                    {
                        if (timeToNextShot <= 0)
                        {
                            Shoot();

                            // Reset rather than accumulated, and at most one shot per frame, so a
                            // fireRate above the frame rate is capped by it. Example: fireRate 10
                            // waits 0.1 s.
                            timeToNextShot = 1 / fireRate;
                            currentMagazineAmount--;
                            currentAmmoAmount--;

                            // Only exactly zero starts a reload, so a negative magazine never
                            // reloads.
                            if (currentMagazineAmount == 0)
                            {
                                isReloading = true;
                                timeToReloadFinish = reloadTime;
                            }

                            if (semiAutomatic)
                            {
                                semiAutomaticWasShot = true;
                            }

                        }
                    }
                }
            }

            // speed calcs
            var position = this.transform.position;
            // Measured after the shooting logic each frame. Moving 0.5 units in a 0.02 s frame
            // gives 25 units per second. A paused frame, with no time passed, keeps the last one.
            Vector3 diff = position - oldpos;
            if (Time.deltaTime > 0)
                this.velocity = diff / Time.deltaTime;
            oldpos = position;
        }

        private void Shoot()
        {
            // The clone's Start runs later, after SetMotherWeaponLauncher below has given it this
            // launcher.
            GameObject bulletObject = Instantiate(this.bullet.gameObject);
            WeaponBullet bulletClone = bulletObject.GetComponent<WeaponBullet>();

            bulletClone.gameObject.transform.position = this.bulletSpawn.transform.position;
            bulletClone.gameObject.transform.rotation = this.bulletSpawn.transform.rotation;

            // Spread of 0.1 degrees or less is skipped; otherwise the bullet turns about z by a
            // random angle between -spreadAngle and spreadAngle.
            if (this.spreadAngle > 0.1f)
            {
                bulletClone.gameObject.transform.Rotate(Vector3.forward, UnityEngine.Random.Range(-this.spreadAngle, this.spreadAngle));
            }
            bulletClone.SetMotherWeaponLauncher(this);
        }

        /// <summary>
        /// Value from the last Update; zero until a frame with elapsed time has run.
        /// </summary>
        public Vector3 GetVelocity()
        {
            return this.velocity;
        }
    }
}
