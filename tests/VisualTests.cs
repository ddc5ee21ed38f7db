/*
 * Drives visual setting assets through an event hub into the setter components of a small scene,
 * then reads the engine components back. Scene builds the camera with its setters, a sun, a ground
 * material setter with shader mappings and a clone, and a player. Hati fills one setting from a
 * single colour, float and int, and Check undoes Hati's scaling so each value it reads should
 * equal them. The first two tests apply settings at once or tweened and advance frames between
 * checks, while the catalog test needs no scene.
 */
using System.Linq;
using Hati.Visuals;
using Syrotix.Visuals;
using tormenex.Essentials;
using tormenex.EventSystem;
using tormenex.Visuals;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
    public class VisualTests : SceneTest
    {
        /// <summary>
        /// A player whose reset does nothing, so the scene has a player for the fog and the depth
        /// of field to work from.
        /// </summary>
        class Hero : Player
        {
            public override void OnReset(bool immediately) { }
        }

        /// <summary>
        /// Set inside the build callback of Scene and read afterwards by Check and the tests, so
        /// Scene must run before either.
        /// </summary>
        GameObject cam, hero;
        Light sun;
        Material slot, cloneTarget;

        // the hub first, the setters, and a player 10 units in front of the camera
        void Scene()
        {
            Host.Build(() =>
            {
                new GameObject("events").AddComponent<EventManager>();
                cam = new GameObject("camera");
                // Both depth of field components are added so Check can hold the new and the
                // deprecated fields to the same value.
                foreach (System.Type type in new[] { typeof(CameraVisualSetter), typeof(FogSetter), typeof(BloomSetter),
                    typeof(DepthOfFieldDeprecated), typeof(DepthOfField), typeof(DepthOfFieldSetter), typeof(SunShaftsSetter),
                    typeof(FxProSetter), typeof(AmbientLightSetter) })
                    cam.AddComponent(type);
                // The sun field keeps the Light on the light setter's object, which Check reads
                // for colour, intensity, shadow strength and rotation.
                sun = new GameObject("sun").AddComponent<LightSetter>().GetComponent<Light>();

                MaterialSetter ground = new GameObject("ground").AddComponent<MaterialSetter>();
                slot = new Material(Shader.Find("Ground"));
                ground.GetComponent<MeshRenderer>().sharedMaterials = new[] { slot };
                // The mapping named all covers the colour, float and int properties of the ground
                // material, while colour gets only the colour list.
                ShaderMapping all = new ShaderMapping(), colour = new ShaderMapping();
                all.colorMappings.Add(new ColorMapping { materialProperty = "_Color" });
                all.floatMappings.Add(new FloatMapping { materialProperty = "_Glow" });
                all.intMappings.Add(new IntMapping { materialProperty = "_Mode" });
                // Assigning the list shares one list object, so the clone mapping holds only the
                // _Color entry and Check expects the clone target's _Glow to stay 0.
                colour.colorMappings = all.colorMappings;
                ground.shaderMappingContainer = ScriptableObject.CreateInstance<ShaderMappingContainer>();
                // The key is the same name passed to Shader.Find for slot's shader.
                ground.shaderMappingContainer.shaderMappings["Ground"] = all;
                cloneTarget = new Material(Shader.Find("Sky"));
                // The clone source is a Preset, so it carries the name Night, like the material
                // each Hati setting lists.
                ground.clones.Add(new MaterialSetter.Clone { source = Preset(Color.clear, 0, 0), cloneMapping = colour });
                ground.clones[0].targets.Add(cloneTarget);

                hero = new GameObject("hero");
                // This 10 is the offset Check subtracts from the fog distances.
                hero.transform.position = new Vector3(0, 0, 10);
                hero.AddComponent<Hero>();
            });
        }

        // its shader is not the ground's, its name is the clone source's
        static Material Preset(Color colour, float glow, int mode)
        {
            Material m = new Material(Shader.Find("Preset"));
            m.name = "Night";
            m.SetColor("_Color", colour);
            m.SetFloat("_Glow", glow);
            m.SetInt("_Mode", mode);
            return m;
        }

        /// <summary>
        /// The floats it sets are v and the colours c, except that the sun's z rotation and the
        /// field of view are 100 times v and the fog end is 10 times v, which Check divides back;
        /// for v 0.4 that gives a field of view of 40 and a fog end of 4.
        /// </summary>
        static HatiVisualSetting Hati(Color c, float v, int mode)
        {
            HatiVisualSetting s = ScriptableObject.CreateInstance<HatiVisualSetting>();
            s.tweenDuration = 0.5f;
            // This material's _Mode carries the int that Check compares with the ground slot, and
            // its _Glow the float.
            s.materialSetterEvent.materials.Add(Preset(c, v, mode));
            BloomSetterEvent bloom = s.bloomSetterEvent;
            (bloom.intensity, bloom.threshold, bloom.thresholdColor) = (v, v, c);
            DepthOfFieldSetterEvent dof = s.depthOfFieldSetterEvent;
            (dof.focalSize, dof.apertureNew, dof.smoothnessDepr) = (v, v, v);
            LightSetterEvent light = s.lightSetterEvent;
            (light.color, light.intensity, light.shadowStrength, light.rotation) = (c, v, v, new Vector3(0, 0, 100 * v));
            FogSetterEvent fog = s.fogSetterEvent;
            (fog.fogColor, fog.fogStart, fog.fogEnd) = (c, v, 10 * v);
            (s.cameraVisualSetterEvent.clearColor, s.cameraVisualSetterEvent.fieldOfView) = (c, 100 * v);
            s.ambientLightSetterEvent.ambientColor = c;
            return s;
        }

        /// <summary>
        /// For v 0.4 the fog start should read 10.4, the player's 10 plus 0.4, and the fog end 14,
        /// which (14 - 10) / 10 turns back into 0.4.
        /// </summary>
        void Check(Color c, float v, int mode)
        {
            Bloom bloom = cam.GetComponent<Bloom>();
            DepthOfField dof = cam.GetComponent<DepthOfField>();
            DepthOfFieldDeprecated old = cam.GetComponent<DepthOfFieldDeprecated>();
            Camera camera = cam.GetComponent<Camera>();
            float[] values =
            {
                bloom.bloomIntensity, bloom.bloomThreshold, dof.focalSize, dof.aperture, old.focalSize, old.smoothness,
                sun.intensity, sun.shadowStrength, sun.transform.eulerAngles.z / 100, camera.fieldOfView / 100,
                // the fog's distances start at the player's
                RenderSettings.fogStartDistance - 10, (RenderSettings.fogEndDistance - 10) / 10, slot.GetFloat("_Glow")
            };
            // Both sides are rounded to three decimal places before comparing.
            Assert.All(values, x => Assert.Equal(v, x, 3));
            Color[] colours =
            {
                bloom.bloomThresholdColor, sun.color, RenderSettings.fogColor, camera.backgroundColor,
                RenderSettings.ambientLight, slot.GetColor("_Color"), cloneTarget.GetColor("_Color")
            };
            Assert.All(colours, x => Assert.True(x == c));
            Assert.Equal(mode, slot.GetInt("_Mode"));
            // the clone takes the colour only, through its own mapping
            Assert.Equal(0, cloneTarget.GetFloat("_Glow"));
            // the depth of field focuses on the player
            Assert.Same(hero.transform, dof.focalTransform);
            Assert.Same(hero.transform, old.objectFocus);
        }

        [Fact]
        public void VisualSettingReachesEverySetterAtOnceAndTweened()
        {
            Scene();
            Host.Frame();
            Hati(Color.red, 0.4f, 1).ApplySetting(true);
            Host.Frame();
            Check(Color.red, 0.4f, 1);

            // A tween of 0.5 seconds from 0.4 to 0.8; at the 60 frames a second the other timings
            // assume, 15 frames reach its middle, where bloom reads 0.6 to one decimal.
            Hati(Color.blue, 0.8f, 2).ApplySetting(false);
            // ints are set at once
            Assert.Equal(2, slot.GetInt("_Mode"));
            Host.Frame(15);
            Assert.Equal(0.6f, cam.GetComponent<Bloom>().bloomIntensity, 1);
            // Thirty-five frames in all outlast the 0.5 second tween, so Check sees the end
            // values.
            Host.Frame(20);
            Check(Color.blue, 0.8f, 2);
        }

        [Fact]
        public void FxProSunShaftsAndFogWithoutAFocusTakeTheirEvents()
        {
            Scene();
            FxPro fx = cam.GetComponent<FxPro>();
            SunShafts shafts = cam.GetComponent<SunShafts>();
            SyrotixVisualSetting setting = ScriptableObject.CreateInstance<SyrotixVisualSetting>();
            setting.tweenDuration = 0.5f;
            FxProSetterEvent e = setting.fxProSetterEvent;
            (e.bloomTint, e.bloomThreshold, e.bloomIntensity, e.bloomSoftness) = (Color.red, 0.2f, 0.3f, 0.4f);
            (e.focalLengthMultiplier, e.dOFStrength, e.lensDirt, e.vignetting) = (0.6f, 0.7f, 0.8f, 0.9f);
            setting.ApplySetting(true);
            // The dOFStrength value lands in DOFBlurSize and lensDirt in LensDirtIntensity; the
            // tint is a colour and is checked on its own.
            Assert.Equal(new[] { 0.2f, 0.3f, 0.4f, 0.6f, 0.7f, 0.8f, 0.9f }, new[] { fx.BloomParams.BloomThreshold, fx.BloomParams.BloomIntensity,
                fx.BloomParams.BloomSoftness, fx.DOFParams.FocalLengthMultiplier, fx.DOFParams.DOFBlurSize, fx.LensDirtIntensity, fx.VignettingIntensity });
            Assert.Equal(Color.red, fx.BloomParams.BloomTint);

            // tweened, FxPro follows the tween; disabled, it ignores settings
            (e.bloomIntensity, e.vignetting) = (1, 0);
            setting.ApplySetting(false);
            // Thirty-five frames pass the 0.5 second tween, so the final 1 and 0 are reached.
            Host.Frame(35);
            Assert.Equal((1, 0), (fx.BloomParams.BloomIntensity, fx.VignettingIntensity));
            // With FxPro disabled, the immediate setting of 5 leaves the intensity at 1.
            fx.enabled = false;
            e.bloomIntensity = 5;
            setting.ApplySetting(true);
            Assert.Equal(1, fx.BloomParams.BloomIntensity);

            // without a focus the fog keeps its own distances
            Object.Destroy(hero);
            EventManager.G.Raise(new FogSetterEvent { immediately = true, fogStart = 3, fogEnd = 30 });
            Host.Frame(2);
            Assert.Equal((3f, 30f), (RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));

            // no setting raises the sun shafts' event: raised as a setting would
            EventManager.G.Raise(new SunShaftsSetterEvent { immediately = true, color = Color.red, thresholdColor = Color.blue, intensity = 2 });
            Assert.Equal((Color.red, Color.blue, 2f), (shafts.sunColor, shafts.sunThreshold, shafts.sunShaftIntensity));
            // Tweened over 0.5 seconds from intensity 2 to 4, so 15 frames in it reads 3 to one
            // decimal, and 35 frames in it holds the end colours and 4.
            EventManager.G.Raise(new SunShaftsSetterEvent { tweenDuration = 0.5f, color = Color.green, thresholdColor = Color.red, intensity = 4 });
            Host.Frame(15);
            Assert.Equal(3, shafts.sunShaftIntensity, 1);
            Host.Frame(20);
            Assert.True(shafts.sunColor == Color.green && shafts.sunThreshold == Color.red && shafts.sunShaftIntensity == 4);
        }

        [Fact]
        public void GetRandomByTagRepeatsForASeedAndKeepsRandomsState()
        {
            // Two tags, each with six separate setting instances; the picks use seeds 1 to 12,
            // first for the day tag alone, then for both tags.
            VisualSettingCatalog catalog = new VisualSettingCatalog();
            string[] tags = { "day", "night" };
            foreach (string tag in tags)
                catalog.visualSettings[tag] = new VisualSettingCatalog.VisualSettingArray
                {
                    settings = Enumerable.Range(0, 6).Select(i => ScriptableObject.CreateInstance<HatiVisualSetting>()).ToArray()
                };
            int[] seeds = Enumerable.Range(1, 12).ToArray();
            VisualSetting[] Pick() => seeds.Select(s => catalog.GetRandomByTag("day", s))
                .Concat(seeds.Select(s => catalog.GetRandomByTag(tags, s))).ToArray();

            // Seeding with 5 and noting the next value, then reseeding and picking, shows that the
            // seeded picks leave the global Random sequence where it was.
            Random.InitState(5);
            float next = Random.value;
            Random.InitState(5);
            VisualSetting[] picks = Pick();
            Assert.Equal(next, Random.value);
            // The same seeds give the same picks a second time.
            Assert.Equal(picks, Pick());
            // the seeds pick several settings of the tag, or of either tag
            Assert.True(picks.Take(12).Distinct().Count() > 2);
            Assert.All(picks.Take(12), v => Assert.Contains(v, catalog.visualSettings["day"].settings));
            // At least one pick over both tags comes from night.
            Assert.Contains(picks.Skip(12), v => catalog.visualSettings["night"].settings.Contains(v));
        }
    }
}
