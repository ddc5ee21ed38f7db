/*
 * Drives small scenes of entity components through Host: objects are created inside Host.Build,
 * frames are stepped with Host.Frame, and then transforms, velocities and health are checked. The
 * static helpers build the shared fixtures. Every object gets a 2D box collider. Players also get
 * a Rigidbody2D and a tag. Pads are rotated trigger Jumpers with a force of 900. Angles are read
 * through Z, so assertions compare signed degrees rather than the 0 to 360 euler range.
 */
using Syrotix.Essentials.Enemies;
using tormenex.ChunkSystem;
using tormenex.Entities;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EntityTests : SceneTest
    {
        static GameObject Box(string name, float x, float y)
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, y, 0);
            go.AddComponent<BoxCollider2D>();
            return go;
        }

        /// <summary>
        /// The tag set here decides which Jumper pads act on the body, as the tag test below shows.
        /// </summary>
        static Rigidbody2D Player(string tag, float x, float y)
        {
            GameObject go = Box("player", x, y);
            go.tag = tag;
            return go.AddComponent<Rigidbody2D>();
        }

        /// <summary>
        /// The pad sits at y 0, and z is its rotation about z, which turns the pad's up. A rotation
        /// of 90 sends up from (0, 1) to (-1, 0), so that pad pushes toward negative x.
        /// </summary>
        static Jumper Pad(float x, float z)
        {
            GameObject go = Box("jumper", x, 0);
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            go.transform.rotation = Quaternion.Euler(0, 0, z);
            Jumper jumper = go.AddComponent<Jumper>();
            jumper.force = 900;
            return jumper;
        }

        /// <summary>
        /// DeltaAngle maps an euler z of 315 to -45, so a rotator turning at -45 can be compared
        /// with -45 directly.
        /// </summary>
        static float Z(Component c)
        {
            return Mathf.DeltaAngle(0, c.transform.eulerAngles.z);
        }

        [Fact]
        public void CogsRotatorsAndJumpersWork()
        {
            Cog cog = null;
            SimpleRotator rotator = null;
            Rigidbody2D player = null;
            Host.Build(() =>
            {
                cog = new GameObject("cog").AddComponent<Cog>();
                cog.velocity = 90;
                rotator = new GameObject("rotator").AddComponent<SimpleRotator>();
                rotator.velocity = -45;
                Pad(0, 0);
                player = Player("Player", 0, 1.2f);
                player.gameObject.AddComponent<VelocityRotator>();
                // The sideways velocity of 1 gives the VelocityRotator a heading before the pad's
                // push.
                player.velocity = new Vector2(1, 0);
            });
            // The assertions treat these sixty frames as one second of turning: velocity 90 ends
            // at 90 degrees and -45 at -45.
            Host.Frame(60);
            Assert.Equal(90, Z(cog), 1);
            Assert.Equal(-45, Z(rotator), 1);
            // thrown up, and tilted up as it rises
            Assert.True(player.velocity.y > 0 && player.position.y > 2, player.position.ToString());
            Assert.InRange(Z(player), 1, 90);
        }

        [Fact]
        public void JumperPushesWhatBearsItsTagAlongItsUp()
        {
            Rigidbody2D hero = null, other = null;
            Host.Build(() =>
            {
                // Both pads carry the Hero tag, but only the Hero-tagged body over the first pad
                // is expected to move. Gravity is off on both bodies, so any velocity comes from a
                // pad.
                Pad(0, 90).tag = "Hero";
                hero = Player("Hero", 0, 1);
                hero.gravityScale = 0;
                Pad(5, 0).tag = "Hero";
                other = Player("Player", 5, 1);
                other.gravityScale = 0;
            });
            Host.Frame(2);
            // The first pad is rotated 90 degrees, so its up is negative x, and with force 900 the
            // hero must be moving left faster than 14 after two frames.
            Assert.True(hero.velocity.x < -14, hero.velocity.ToString());
            Assert.Equal(Vector2.zero, other.velocity);
        }

        [Fact]
        public void RigidbodyPathsTurnAsTheTransformPathsDo()
        {
            Cog cog = null;
            SimpleRotator rotator = null;
            Host.Build(() =>
            {
                cog = new GameObject("cog").AddComponent<Cog>();
                rotator = new GameObject("rotator").AddComponent<SimpleRotator>();
                foreach (MonoBehaviour turner in new MonoBehaviour[] { cog, rotator })
                    turner.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
                // With useRigidbody set, both turners are expected to reach the same 90 degrees
                // through their bodies that the transform path reaches in the first test.
                cog.useRigidbody = rotator.useRigidbody = true;
                cog.velocity = rotator.velocity = 90;
            });
            Host.Frame(60);
            Assert.Equal(90, Z(cog), 1);
            Assert.Equal(90, Z(rotator), 1);
        }

        /// <summary>
        /// Gravity is off, so the velocity stays at (vx, 2.5) for the whole run and the
        /// VelocityRotator sees one fixed heading and speed.
        /// </summary>
        static Rigidbody2D Drifter(float vx)
        {
            Rigidbody2D body = new GameObject("drifter").AddComponent<Rigidbody2D>();
            body.gameObject.AddComponent<VelocityRotator>();
            body.gravityScale = 0;
            body.velocity = new Vector2(vx, 2.5f);
            return body;
        }

        [Fact]
        public void VelocityRotatorTiltsByHeadingAndSpeed()
        {
            Rigidbody2D forward = null, backward = null;
            Host.Build(() =>
            {
                forward = Drifter(2.5f);
                backward = Drifter(-2.5f);
            });
            Host.Frame(60);
            // half the top speed: 45 degrees by the forward 0.5, 135 by the backward 0.1, and a
            // spin of 9 about x
            Assert.Equal(11.25f, Z(forward), 0.05f);
            // The backward heading (-2.5, 2.5) lies at 135 degrees, and 135 × 0.1 × 0.5 = 6.75,
            // just as 45 × 0.5 × 0.5 = 11.25 for the forward one.
            Assert.Equal(6.75f, Z(backward), 0.05f);
            // Both drifters have the same speed and get the same x spin, so the spin does not
            // depend on the sign of vx.
            Assert.Equal(9, forward.transform.eulerAngles.x, 0.05f);
            Assert.Equal(9, backward.transform.eulerAngles.x, 0.05f);
        }

        [Fact]
        public void ChunkResetsItsActiveEntitiesAndEntitiesFollowTheirRenderers()
        {
            Chunk chunk = null;
            SimpleEnemy active = null, inactive = null;
            Cog cog = null;
            Host.Build(() =>
            {
                chunk = new GameObject("chunk").AddComponent<Chunk>();
                active = new GameObject("active").AddComponent<SimpleEnemy>();
                active.gameObject.AddComponent<MeshRenderer>();
                inactive = new GameObject("inactive").AddComponent<SimpleEnemy>();
                cog = new GameObject("cog").AddComponent<Cog>();
                cog.velocity = 90;
                // The cog's renderer starts disabled, so the cog is expected to stay unturned
                // through the first sixty frames.
                cog.gameObject.AddComponent<MeshRenderer>().enabled = false;
                // SetParent with worldPositionStays false places each child at the chunk's own
                // origin.
                foreach (Component c in new Component[] { active, inactive, cog })
                    c.transform.SetParent(chunk.transform, false);
            });
            Host.Frame(60);
            chunk.ModifyChunkContent(1, 1);
            active.OnDamage(20);
            inactive.OnDamage(20);
            // Only the active enemy should be restored by the reset: it returns to 50, while the
            // switched-off one keeps 50 - 20 = 30.
            inactive.gameObject.SetActive(false);
            chunk.OnReset(true);
            Assert.Equal(50, active.GetHealth());
            Assert.Equal(30, inactive.GetHealth());

            // hidden, an entity neither turns nor takes damage
            Assert.Equal(0, Z(cog));
            // Disabling the active enemy's renderer makes it ignore the next 20 damage, so it
            // stays at 50.
            active.GetComponent<MeshRenderer>().enabled = false;
            active.OnDamage(20);
            Assert.Equal(50, active.GetHealth());
            // Once its renderer is enabled, the cog turns again, reaching 90 after another sixty
            // frames.
            cog.GetComponent<MeshRenderer>().enabled = true;
            Host.Frame(60);
            Assert.Equal(90, Z(cog), 1);
        }
    }
}
