/*
 * Plays the build's scenes through Host the way the program loads them, then drives input between
 * frames. Load registers Scenes.List, loads a scene by index and steps two frames. State finds the
 * ingame state by type name and returns it as dynamic, so the same calls work on each game's own
 * ProtoStateIngame. Input comes from Host.Hold, Host.Release and Host.SetTouches. The assertions
 * read physics bodies, the camera and render settings that the scene's components set.
 */
using System.Linq;
using Example;
using Hati.Essentials;
using Syrotix.Essentials;
using Syrotix.Essentials.Enemies;
using tormenex.ChunkSystem;
using tormenex.Essentials;
using tormenex.EventSystem;
using tormenex.Visuals;
using tormenex.WeaponSystem2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Chooser = GameChooser.GameChooser;

namespace Tests
{
    public class GameTests : SceneTest
    {
        /// <summary>
        /// Loads a scene of the build's list as the program does and runs its first frame.
        /// </summary>
        static void Load(int scene)
        {
            Host.SetScenes(Scenes.List);
            SceneManager.LoadScene(scene);
            Host.Frame(2);
        }

        /// <summary>
        /// The scene's ProtoStateIngame, whichever game's it is.
        /// </summary>
        static dynamic State()
        {
            // Single throws unless exactly one behaviour has that type name, so a scene with none
            // or two fails here.
            return Object.FindObjectsOfType<MonoBehaviour>().Single(b => b.GetType().Name == "ProtoStateIngame");
        }

        static Rigidbody2D Body<T>() where T : Component
        {
            return Object.FindObjectOfType<T>().GetComponent<Rigidbody2D>();
        }

        [Fact]
        public void MenuWakingLetsItsTargetFrameRateHold()
        {
            Host.Build(Scenes.MenuScene);
            // with vSync on, Unity would ignore the target frame rate
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.vSyncCount);
        }

        [Fact]
        public void MenuLoadsEachGameAndItsLoadLevelGoesBack()
        {
            Load(0);
            // Scene 0 is the menu. Each of scenes 1 to 3 is loaded through the menu's chooser,
            // which must be gone once the game is up.
            for (int scene = 1; scene <= 3; scene++)
            {
                Object.FindObjectOfType<Chooser>().LoadScene(scene);
                Host.Frame(2);
                Assert.Null(Object.FindObjectOfType<Chooser>());
                // The level the ingame state names as set in the editor is the one made current on
                // load.
                Assert.Same(State().inEditorLevelSet, Level.CurrentLevel);

                // LoadLevel(0) is expected to lead back to the menu: the chooser returns and no
                // Player remains from the game.
                State().LoadLevel(0);
                Host.Frame();
                Assert.NotNull(Object.FindObjectOfType<Chooser>());
                Assert.Empty(Object.FindObjectsOfType<Player>());
            }
        }

        [Fact]
        public void EachGameBeginsItsIngameState()
        {
            // Every scene after the menu in Scenes.List gets the same checks.
            for (int scene = 1; scene < Scenes.List.Length; scene++)
            {
                Load(scene);
                Assert.Same(State().inEditorLevelSet, Level.CurrentLevel);
                // At least three chunks must be linked to a chainer once the game has begun.
                Assert.True(Object.FindObjectsOfType<Chunk>().Count(c => c.ChunkChainer != null) >= 3);

                // the level's visual setting has reached its setters
                dynamic look = Level.CurrentLevel.mainVisualSetting;
                Camera camera = Object.FindObjectOfType<Camera>();
                Material background = Object.FindObjectOfType<MaterialSetter>().GetComponent<MeshRenderer>().sharedMaterial;
                Assert.Equal((Color)look.cameraVisualSetterEvent.clearColor, camera.backgroundColor);
                Assert.Equal((float)look.cameraVisualSetterEvent.fieldOfView, camera.fieldOfView);
                Assert.Equal((Color)look.fogSetterEvent.fogColor, RenderSettings.fogColor);
                Assert.Equal((Color)look.ambientLightSetterEvent.ambientColor, RenderSettings.ambientLight);
                Assert.Equal((Color)look.materialSetterEvent.materials[0].color, background.color);
                // Scene 1 sets bloom through FxPro, while the other games use the standard-assets
                // Bloom, so each is compared against its own component.
                if (scene == 1)
                    Assert.Equal((float)look.fxProSetterEvent.bloomIntensity, Object.FindObjectOfType<FxPro>().BloomParams.BloomIntensity);
                else
                    Assert.Equal((float)look.bloomSetterEvent.intensity, Object.FindObjectOfType<Bloom>().bloomIntensity);
            }
        }

        [Fact]
        public void SyrotixShotDestroysTheEnemyAheadAndTheLeaderKeepsToThePath()
        {
            Load(1);
            Transform player = Object.FindObjectOfType<SyrotixPlayer>().transform;
            SimpleEnemy nearest = Object.FindObjectsOfType<SimpleEnemy>().OrderBy(e => e.transform.position.x).First();
            SyrotixLeaderPlayer leader = Object.FindObjectOfType<SyrotixLeaderPlayer>();
            // This offset is what the path check below subtracts from x and adds back to y.
            leader.offset = new Vector3(1, 0.5f, 0);
            Host.Frame();
            // The leader's x is taken after one frame with the new offset, as the start of the
            // ninety-frame run.
            float leaderX = leader.transform.position.x;

            // D pushes the player right; the right arrow aims and fires to the right
            Host.Hold(KeyCode.D);
            Host.Hold(KeyCode.RightArrow);
            // Ninety frames make the 1.5 seconds used to predict the leader's x below.
            Host.Frame(90);
            Assert.True(player.position.x > 0.5f);
            Assert.All(Object.FindObjectsOfType<WeaponBullet>(), b => Assert.True(b.GetComponent<Rigidbody2D>().velocity.x > 0));
            // Unity's == is true for a destroyed object, so this means the leftmost enemy was
            // shot, leaving two.
            Assert.True(nearest == null);
            Assert.Equal(2, Object.FindObjectsOfType<SimpleEnemy>().Length);

            // the leader moves at its velocity along the chainer's path, offset from it
            Vector3 at = leader.transform.position;
            // At velocity v, the leader covers v × 1.5 along x in the ninety frames.
            Assert.Equal(leaderX + leader.velocity * 1.5f, at.x, 3);
            // The path is sampled at at.x - 1, undoing the x offset, and the 0.5 y offset is added
            // back, to three decimal places.
            Assert.Equal(leader.chunkChainerToFollow.GetInterpolatedPath().GetInterpoationAt(at.x - 1).y + 0.5f, at.y, 3);
        }

        [Fact]
        public void HatiKeysTiltGravityAndLettingTheSecondGoJumpsWhenGrounded()
        {
            Load(2);
            Rigidbody2D player = Body<HatiPlayer>();
            Host.Hold(KeyCode.RightArrow);
            Host.Frame(60);
            // gravity has eased to 45 degrees right, and the camera has turned with it
            Assert.Equal(45, Mathf.Atan2(Physics2D.gravity.x, -Physics2D.gravity.y) * Mathf.Rad2Deg, 0);
            Assert.Equal(45, Object.FindObjectOfType<Camera>().transform.eulerAngles.z, 0);
            Assert.Equal(0, player.velocity.y);

            // holding the other side loads the jump; letting it go jumps up, against the tilt
            Host.Hold(KeyCode.LeftArrow);
            Host.Frame(10);
            Host.Release(KeyCode.LeftArrow);
            Host.Frame(2);
            Vector2 jump = player.velocity;
            Assert.True(jump.y > 5);

            // in the air, the same again does not jump
            Host.Hold(KeyCode.LeftArrow);
            Host.Frame();
            Host.Release(KeyCode.LeftArrow);
            Host.Frame(2);
            // The second release comes while the player is airborne and must add no jump, so the y
            // velocity is below the first jump's.
            Assert.True(player.velocity.y < jump.y);
        }

        [Fact]
        public void TracerAndTacerBallsRollClockwiseOnTheirKeysAndJump()
        {
            // Tracer's ball spins on the arrow keys; Tacer's is also pushed right on D
            foreach (int scene in new[] { 3, 4 })
            {
                KeyCode right = scene == 3 ? KeyCode.RightArrow : KeyCode.D;
                Load(scene);
                Rigidbody2D ball = Body<Player>();
                Host.Hold(right);
                Host.Frame(30);
                Host.Release(right);
                // A negative angular velocity in Unity 2D is a clockwise turn, which holding right
                // is expected to produce.
                Assert.True(ball.angularVelocity < 0);
                if (scene == 4)
                    Assert.True(ball.velocity.x > 0);

                // the press is kept for the next physics step
                Host.Hold(KeyCode.UpArrow);
                Host.Frame();
                Host.Release(KeyCode.UpArrow);
                Host.Frame();
                Assert.True(ball.velocity.y > 5);
            }
        }

        [Fact]
        public void SyrotixTestPlayerMovesByTheArrowKeysAndByATouch()
        {
            Rigidbody2D body = null;
            Host.Build(() =>
            {
                new GameObject("EventManager").AddComponent<EventManager>();
                body = new GameObject("Player").AddComponent<Rigidbody2D>();
                body.gravityScale = 0;
                body.gameObject.AddComponent<Syrotix.TestPlayer>();
            });
            Host.Hold(KeyCode.RightArrow);
            Host.Frame(30);
            Host.Release(KeyCode.RightArrow);
            // x is kept after thirty frames on the right arrow as the baseline for the touch
            // check.
            float x = body.position.x;
            Assert.True(x > 0.4f);

            // a touch in the left half pulls it left
            Host.SetTouches(new Vector2(480, 540));
            Host.Frame(30);
            Assert.True(body.position.x < x - 0.2f);
            // The touch moves the body only along x, and gravity is off, so y stays at 0.
            Assert.Equal(0, body.position.y);

            // W raises z, Q puts back the z kept in Awake
            Host.SetTouches();
            Host.Hold(KeyCode.W);
            Host.Frame(30);
            Host.Release(KeyCode.W);
            Assert.True(body.transform.position.z > 0.4f);
            Host.Hold(KeyCode.Q);
            Host.Frame();
            Assert.Equal(0, body.transform.position.z);
        }
    }
}
