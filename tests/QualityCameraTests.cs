/*
 * Checks the quality and camera components in built scenes. Level changes made with
 * SetQualityLevel are read back through QualityComponentSwitcher and
 * QualityDepthRenderingDisabler, which the assertions expect to react before the call returns.
 * CameraSetting is checked against a CameraManager carrying a counting module. Hero players are
 * placed for CameraTargetSetter, and gravity is set for GravityRotator, RotateToLook and
 * ZRotationOffset. The helpers build marker transforms and compare vectors within 0.01.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using tormenex.CameraSystem;
using tormenex.Essentials;
using tormenex.EventSystem;
using tormenex.ProCamera2DImplementation;
using tormenex.Quality;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
    public class QualityCameraTests : SceneTest
    {
        /// <summary>
        /// initialized keeps the camera given to Initialize and processed counts Process calls, so
        /// the camera test can tell when the module was set up and how often it ran.
        /// </summary>
        class CountingModule : CameraModule
        {
            public Camera initialized;
            public int processed;

            public override void Initialize(Camera cam)
            {
                initialized = cam;
            }

            public override void Process(Camera cam)
            {
                processed++;
            }
        }

        class Hero : Player
        {
            /// <summary>
            /// The empty override keeps a reset from running Player's own OnReset for these heroes.
            /// </summary>
            public override void OnReset(bool immediately)
            {
            }
        }

        static Transform At(Vector3 position)
        {
            Transform t = new GameObject("point").transform;
            t.position = position;
            return t;
        }

        static CameraSetting Setting(Vector3 position, Vector3 lookAt)
        {
            CameraSetting setting = new GameObject("setting").AddComponent<CameraSetting>();
            setting.targetPosition = At(position);
            setting.targetLookAt = At(lookAt);
            return setting;
        }

        static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Both vectors go into the failure message so a miss shows the actual distance.
            Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
        }

        [Fact]
        public void QualitySetterSetsLevelAndResolution()
        {
            QualitySetter setter = null;
            Bloom bloom = null;
            Camera cam = null;
            Host.Build(() =>
            {
                new GameObject("events").AddComponent<EventManager>();
                setter = new GameObject("quality").AddComponent<QualitySetter>();
                cam = new GameObject("camera").AddComponent<Camera>();
                // Depth starts on so that a level change can be seen turning it off.
                cam.depthTextureMode = DepthTextureMode.Depth;
                bloom = cam.gameObject.AddComponent<Bloom>();
                bloom.enabled = false;
                // bloom off, depth off at levels 0 and 1
                QualityComponentSwitcher switcher = cam.gameObject.AddComponent<QualityComponentSwitcher>();
                switcher.make = QualityComponentSwitcher.EableDisable.DISABLE;
                switcher.component = bloom;
                cam.gameObject.AddComponent<QualityDepthRenderingDisabler>();
            });
            Host.Frame(1);
            // woken at level 3
            Assert.True(bloom.enabled);
            Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);

            setter.SetQualityLevel(1);
            Assert.False(bloom.enabled);
            Assert.Equal(DepthTextureMode.None, cam.depthTextureMode);
            // Level 4 turns bloom back on but depth stays None, so the disabler only turns depth
            // off and never restores it.
            setter.SetQualityLevel(4);
            Assert.True(bloom.enabled);
            Assert.Equal(DepthTextureMode.None, cam.depthTextureMode);

            setter.SetResolution(800, 600);
            Assert.Equal((800, 600), (Screen.width, Screen.height));
            setter.SetResolution(0.5f);
            // SetResolution(0.5f) scales a base resolution rather than the 800 × 600 just set:
            // half gives 960 × 540, so the base is 1920 × 1080.
            Assert.Equal((960, 540), (Screen.width, Screen.height));
        }

        [Fact]
        public void SwitcherEnablesInRangeWhileActiveAndAlive()
        {
            QualitySetter setter = null;
            QualityComponentSwitcher[] switchers = new QualityComponentSwitcher[3];
            Host.Build(() =>
            {
                new GameObject("events").AddComponent<EventManager>();
                setter = new GameObject("quality").AddComponent<QualitySetter>();
                for (int i = 0; i < 3; i++)
                {
                    GameObject go = new GameObject("effect");
                    switchers[i] = go.AddComponent<QualityComponentSwitcher>();
                    switchers[i].component = go.AddComponent<Bloom>();
                }
                switchers[1].make = QualityComponentSwitcher.EableDisable.DISABLE;
                switchers[1].isActive = false;
            });
            // switchers[2] is destroyed before the first frame, but its Bloom stays behind and can
            // still be read.
            Object.Destroy(switchers[2]);
            Host.Frame(1);
            // At the level the setter wakes with, this enabling switcher leaves its Bloom off;
            // level 0 turns it on.
            Assert.False(switchers[0].component.enabled);
            setter.SetQualityLevel(0);
            Assert.True(switchers[0].component.enabled);
            // the inactive one never switches, the destroyed one stopped listening
            Assert.True(switchers[1].component.enabled);
            Assert.False(switchers[2].component.enabled);
        }

        [Fact]
        public void CameraSettingMovesTheManagersCameraAtOnceOrSmoothly()
        {
            CameraManager manager = null;
            CountingModule module = null;
            Host.Build(() =>
            {
                manager = new GameObject("camera").AddComponent<CameraManager>();
                module = manager.gameObject.AddComponent<CountingModule>();
                manager.cameraModules = new CameraModule[] { module };
            });
            CameraSetting a = Setting(new Vector3(0, 0, -10), new Vector3(0, 5, 0));
            // Both settings look at (0, 5, 0). From (0, 0, -10) the forward is (0, 5, 10)
            // normalized, and from (10, 0, -10) it is (-10, 5, 10) normalized.
            CameraSetting b = Setting(new Vector3(10, 0, -10), new Vector3(0, 5, 0));

            // the first setting holds at once
            a.Apply(false);
            AssertNear(a.targetPosition.position, manager.transform.position);
            AssertNear(new Vector3(0, 5, 10).normalized, manager.transform.forward);
            Host.Frame(1);
            // By the first frame, the module has been initialized with the manager's own Camera.
            Assert.Same(manager.GetComponent<Camera>(), module.initialized);

            b.Apply(false);
            Host.Frame(1);
            // One frame after the smooth apply, x has left 0 but is still below 1.
            Assert.InRange(manager.transform.position.x, 0.001f, 1);
            // After 600 frames in all, the move has settled on b's position and look.
            Host.Frame(599);
            AssertNear(b.targetPosition.position, manager.transform.position);
            AssertNear(new Vector3(-10, 5, 10).normalized, manager.transform.forward);

            a.Apply(true);
            AssertNear(a.targetPosition.position, manager.transform.position);
            // Process ran once per frame, 1 + 1 + 599 = 601, and the immediate Apply(true) adds
            // none.
            Assert.Equal(601, module.processed);
        }

        [Fact]
        public void CameraFollowsThePlayersFocus()
        {
            Hero[] heroes = new Hero[2];
            Transform cam = null;
            Host.Build(() =>
            {
                new GameObject("events").AddComponent<EventManager>();
                cam = new GameObject("camera").AddComponent<CameraTargetSetter>().transform;
                cam.position = new Vector3(0, 0, -10);
                heroes[0] = new GameObject("hero").AddComponent<Hero>();
                heroes[0].transform.position = new Vector3(2, 4, 0);
                heroes[1] = new GameObject("hero").AddComponent<Hero>();
                heroes[1].transform.position = new Vector3(6, 0, 0);
            });
            Host.Frame(1);
            // each focus adds a target
            AssertNear(new Vector3(4, 2, -10), cam.position);
            heroes[1].transform.position = new Vector3(10, 2, 0);
            Host.Frame(1);
            // Moving the second hero to (10, 2) moves the mean to (6, 3).
            AssertNear(new Vector3(6, 3, -10), cam.position);
        }

        [Fact]
        public void GravityRotatorRotateToLookAndZRotationOffsetTurnOrMoveTheCamera()
        {
            ZRotationOffset offset = null;
            Transform eye = null;
            Host.Build(() =>
            {
                GameObject cam = new GameObject("camera");
                cam.transform.position = new Vector3(0, 0, -10);
                cam.AddComponent<ProCamera2D>().AddCameraTarget(At(new Vector3(5, 0, 0)));
                cam.AddComponent<GravityRotator>().factor = 2;
                offset = cam.AddComponent<ZRotationOffset>();
                eye = new GameObject("eye").AddComponent<RotateToLook>().transform;
                eye.position = new Vector3(0, 0, -10);
            });
            Physics2D.gravity = new Vector2(1, -1);
            offset.SetOffset(2);
            offset.SetOffsetActive(true);
            Host.Frame(1);
            Transform cam = offset.transform;
            // Gravity (1, -1) lies 45 degrees from straight down, and factor 2 doubles that, so
            // the camera's z reaches 90 within the frame.
            Assert.Equal(90, cam.eulerAngles.z, 2);
            // This is the direction from the eye at (0, 0, -10) to the camera target at (5, 0, 0).
            Vector3 look = new Vector3(5, 0, 10).normalized;
            // partway after one frame
            Assert.InRange(eye.forward.x, 0.01f, 0.4f);

            // along the turned camera's up
            Host.Frame(119);
            // With the camera turned 90 degrees its up points along negative x, so an offset of 2
            // along it moves the camera from x 5 to 3.
            AssertNear(new Vector3(3, 0, -10), cam.position);
            AssertNear(look, eye.forward);
            offset.SetOffsetActive(false);
            Host.Frame(1);
            // With the offset turned off, the camera is back over the target at x 5 after one
            // frame.
            AssertNear(new Vector3(5, 0, -10), cam.position);
        }
    }
}
