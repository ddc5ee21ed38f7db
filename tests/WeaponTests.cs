/*
 * Builds 2D launchers, bullets and enemies in a scene, pulls the triggers and, after runs of
 * frames, counts the bullets left or reads enemy health. Bullet makes a gravity-free bullet prefab
 * around a chosen damager, Launcher places a launcher with its spawn above it, Enemy places a
 * boxed enemy on a layer, and PullTriggers runs the first frame before shooting starts. Frame
 * counts assume 60 frames a second, as the test comments show: a 0.5 second reload is 30 frames
 * and 0.05 units a frame is 3 units a second. The assertions expect enemies to start at 50 health
 * and lose 5 a hit.
 */
using System.Linq;
using Syrotix.Essentials.Enemies;
using tormenex.WeaponSystem2D;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WeaponTests : SceneTest
    {
        /// <summary>
        /// Gravity is off so bullets fly straight from the spawn, and the 0.2 box is what meets
        /// enemy colliders.
        /// </summary>
        static WeaponBullet Bullet<T>() where T : Damager
        {
            GameObject go = Host.Prefab("bullet");
            go.AddComponent<T>();
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            return go.AddComponent<WeaponBullet>();
        }

        /// <summary>
        /// A launcher at x whose spawn is 1 above it.
        /// </summary>
        static WeaponLauncher Launcher(WeaponBullet bullet, float x)
        {
            WeaponLauncher launcher = new GameObject("launcher").AddComponent<WeaponLauncher>();
            launcher.transform.position = new Vector3(x, 0, 0);
            launcher.bullet = bullet;
            launcher.bulletSpawn = new GameObject("spawn").transform;
            // Parenting without keeping the world position, then a local offset of up, puts the
            // spawn at (x, 1, 0) and turns it with the launcher.
            launcher.bulletSpawn.SetParent(launcher.transform, false);
            launcher.bulletSpawn.localPosition = Vector3.up;
            return launcher;
        }

        /// <summary>
        /// The collider keeps its default size, 1 by 1, around (x, y).
        /// </summary>
        static SimpleEnemy Enemy(float x, float y, int layer)
        {
            GameObject go = new GameObject("enemy");
            go.transform.position = new Vector3(x, y, 0);
            go.layer = layer;
            go.AddComponent<BoxCollider2D>();
            return go.AddComponent<SimpleEnemy>();
        }

        /// <summary>
        /// Only bullets still in the scene are found, so the count drops as bullets are destroyed.
        /// </summary>
        static WeaponBullet[] Bullets()
        {
            return Object.FindObjectsOfType<WeaponBullet>();
        }

        /// <summary>
        /// Runs the first frame, which resets the launchers, then pulls every trigger.
        /// </summary>
        static void PullTriggers()
        {
            Host.Frame(1);
            foreach (WeaponLauncher launcher in Object.FindObjectsOfType<WeaponLauncher>())
                launcher.SetShooting(true);
        }

        [Fact]
        public void LauncherShootsBulletsThatKillAnEnemy()
        {
            SimpleEnemy enemy = null;
            Host.Build(() =>
            {
                // Fire rate 2, and an enemy straight above the spawn at y 5 with 10 health, so two
                // hits of 5 kill it.
                Launcher(Bullet<SimpleDamager>(), 0).fireRate = 2;
                enemy = Enemy(0, 5, 0);
                enemy.maxHealth = 10;
            });
            PullTriggers();
            Host.Frame(35);
            // One hit has landed after 36 frames.
            Assert.Equal(5, enemy.GetHealth());
            Host.Frame(35);
            // Unity's == reports a destroyed object as null, so this passes once the enemy is
            // destroyed.
            Assert.True(enemy == null);
        }

        [Fact]
        public void FireRateMagazineReloadAndAmmoLimitTheShots()
        {
            Host.Build(() =>
            {
                WeaponLauncher launcher = Launcher(Bullet<SimpleDamager>(), 0);
                launcher.magazineSize = 3;
                launcher.ammo = 5;
                launcher.reloadTime = 0.5f;
            });
            PullTriggers();
            // Five frames in, the first shot has gone.
            Host.Frame(4);
            Assert.Single(Bullets());
            // three, then a reload of 30 frames, then the last two
            Host.Frame(21);
            Assert.Equal(3, Bullets().Length);
            Host.Frame(50);
            Assert.Equal(5, Bullets().Length);
            // After 150 frames there are still five, since the 5 rounds of ammo are spent.
            Host.Frame(75);
            Assert.Equal(5, Bullets().Length);
        }

        [Fact]
        public void SemiAutomaticFiresOncePerPull()
        {
            WeaponLauncher launcher = null;
            Host.Build(() =>
            {
                launcher = Launcher(Bullet<SimpleDamager>(), 0);
                launcher.semiAutomatic = true;
            });
            PullTriggers();
            // Holding the trigger for 30 frames, and setting it again without a release, still
            // gives one bullet; only a release and a new pull fires the second.
            Host.Frame(30);
            launcher.SetShooting(true);
            Host.Frame(30);
            Assert.Single(Bullets());
            launcher.SetShooting(false);
            launcher.SetShooting(true);
            Host.Frame(30);
            Assert.Equal(2, Bullets().Length);
        }

        [Fact]
        public void BulletsFlyAlongTheTurnedSpawnWithTheLauncherVelocityForTheirLifetime()
        {
            WeaponLauncher moving = null, spread = null;
            Host.Build(() =>
            {
                WeaponBullet bullet = Bullet<SimpleDamager>();
                bullet.lifeTime = 1;
                moving = Launcher(bullet, 0);
                // The spawn turned -90 about z points its up along +x, and being semi-automatic
                // the launcher fires a single bullet.
                moving.bulletSpawn.rotation = Quaternion.Euler(0, 0, -90);
                moving.instantiateInLocalSpace = true;
                moving.semiAutomatic = true;
                spread = Launcher(bullet, 20);
                spread.spreadAngle = 30;
            });
            PullTriggers();
            for (int i = 0; i < 30; i++)
            {
                // 3 units a second upward
                moving.transform.position += new Vector3(0, 0.05f, 0);
                Host.Frame(1);
            }
            // along the spawn's up, turned right, plus the launcher's velocity
            WeaponBullet[] bullets = Bullets();
            // Bullets left of x 10 are the moving launcher's; a speed of 10 along +x plus the
            // launcher's 3 units a second upward gives a velocity of (10, 3).
            Rigidbody2D first = bullets.First(b => b.transform.position.x < 10).GetComponent<Rigidbody2D>();
            Assert.Equal(10, first.velocity.x, 3);
            Assert.Equal(3, first.velocity.y, 3);

            // turned at random within the spread, then flying along their up
            float[] angles = bullets.Where(b => b.transform.position.x > 10).Select(b => Mathf.DeltaAngle(0, b.transform.eulerAngles.z)).ToArray();
            Assert.All(angles, a => Assert.InRange(a, -30, 30));
            Assert.True(angles.Distinct().Count() > 2);
            WeaponBullet turned = bullets.First(b => b.transform.position.x > 10);
            // A speed of 10 along the bullet's own up should match its body's velocity.
            Vector2 along = turned.transform.up * 10;
            Assert.True((along - turned.GetComponent<Rigidbody2D>().velocity).magnitude < 0.01f);

            // With a lifetime of 1 second and firing stopped, 70 frames outlast each bullet.
            spread.SetShooting(false);
            Host.Frame(70);
            Assert.Empty(Bullets());
        }

        [Fact]
        public void SimpleDamagerSkipsItsIgnoredLayers()
        {
            SimpleEnemy hit = null, ignored = null;
            Host.Build(() =>
            {
                WeaponBullet bullet = Bullet<SimpleDamager>();
                // Bit 8 of the mask ignores layer 8, where the second enemy sits.
                bullet.GetComponent<SimpleDamager>().ignoreLayers = 1 << 8;
                Launcher(bullet, 0).semiAutomatic = true;
                Launcher(bullet, 5).semiAutomatic = true;
                hit = Enemy(0, 5, 0);
                ignored = Enemy(5, 5, 8);
            });
            PullTriggers();
            Host.Frame(60);
            // One hit of 5 takes 50 to 45, while the enemy on layer 8 keeps its 50.
            Assert.Equal(45, hit.GetHealth());
            Assert.Equal(50, ignored.GetHealth());
            // both bullets died on their collision
            Assert.Empty(Bullets());
        }

        [Fact]
        public void WeaponAIAimsAndFiresOnlyAtATargetInsideItsRadiusAndAngle()
        {
            WeaponAI ai = null;
            Host.Build(() =>
            {
                ai = new GameObject("ai").AddComponent<WeaponAI>();
                ai.weaponLauncher = Launcher(Bullet<SimpleDamager>(), 0);
                ai.aimSpeed = 4;
                ai.target = new GameObject("target");
                // heading 21.8, inside 25 to each side of up
                ai.target.transform.position = new Vector3(2, 5, 0);
            });
            Host.Frame(1);
            // the aim is still past the tolerance of 10
            Assert.Empty(Bullets());
            Host.Frame(60);
            // Turning from up toward +x is a negative z rotation, so after 61 frames at aim speed
            // 4 the aim sits within half a degree of -21.8.
            Assert.InRange(Mathf.DeltaAngle(0, ai.weaponLauncher.transform.eulerAngles.z), -22.3f, -21.3f);
            Assert.NotEmpty(Bullets());

            // past the radius of 10, then at heading 90
            foreach (Vector3 outside in new[] { new Vector3(0, 11, 0), new Vector3(5, 0, 0) })
            {
                // Point (0, 11) is 11 away, past the radius, and (5, 0) lies 90 from up, past the
                // 25 of the angle; one frame to react, then 30 frames with no new bullets.
                ai.target.transform.position = outside;
                Host.Frame(1);
                int shots = Bullets().Length;
                Host.Frame(30);
                Assert.Equal(shots, Bullets().Length);
            }
        }

        [Fact]
        public void ExplosionDamagesEveryDamageableInItsRadiusOnImpactAndAtLifeEnd()
        {
            SimpleEnemy[] enemies = null;
            Host.Build(() =>
            {
                WeaponBullet bullet = Bullet<ExplosionDamager>();
                ExplosionDamager damager = bullet.GetComponent<ExplosionDamager>();
                // Radius 2, layer 8 ignored, and speed 20 for 0.3 seconds, so a bullet that hits
                // nothing flies 6 units and explodes where it dies.
                damager.explosionRadius = 2;
                damager.ignoreLayers = 1 << 8;
                bullet.velocity = 20;
                bullet.lifeTime = 0.3f;
                bullet.doDamageOnLifeTimeDie = true;
                Launcher(bullet, 0).semiAutomatic = true;
                Launcher(bullet, 20).semiAutomatic = true;
                // hit, beside the hit, far from it, beside it on an ignored layer, beside the
                // second bullet's end
                enemies = new[] { Enemy(0, 5, 0), Enemy(1.5f, 5, 0), Enemy(5, 5, 0), Enemy(-1.5f, 5, 8), Enemy(21, 7, 0) };
            });
            PullTriggers();
            Host.Frame(60);
            // The first bullet hits (0, 5), and (1.5, 5) is 1.5 away so it also loses 5, while (5,
            // 5) is 5 away and (-1.5, 5) is on layer 8; the second bullet passes x 20 beside the
            // enemy at 21, whose 1 wide box starts at 20.5, dies at (20, 7) and hurts that enemy,
            // 1 away.
            Assert.Equal(new[] { 45, 45, 50, 50, 45 }, enemies.Select(e => e.GetHealth()));
        }
    }
}
