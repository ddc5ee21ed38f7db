/*
 * Builds each scene of the build in code, one Action per build index in List, each making only the
 * objects and field values that scene needs. Every game scene follows the same order. Cam makes
 * the EventManager and the camera with its setters, then Look fills the game's visual setting and
 * adds the background; Hati and Tracer also call Look3D for bloom, depth of field and light. Next
 * Chain builds the chunk chain, and the game's in-game state machine is given that chain and a
 * level carrying the visual setting. The player and any game-specific objects come last, built
 * from the shared helpers under parts.
 */
using System;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityStandardAssets.ImageEffects;
using tormenex.ChunkSystem;
using tormenex.Essentials;
using tormenex.EventSystem;
using tormenex.ProCamera2DImplementation;
using tormenex.Visuals;
using tormenex.WeaponSystem2D;
using Syrotix.Essentials;
using Syrotix.Essentials.Enemies;
using Syrotix.Visuals;
using Hati.Essentials;
using Hati.GameMechanics;
using Hati.Visuals;
using Tracer.Essentials;
using Tracer.Visuals;
using Tacer.Essentials;
using SyrotixMachine = Syrotix.StateMashineIngame.StateMashineIngame;
using SyrotixState = Syrotix.StateMashineIngame.ProtoStateIngame;
using HatiMachine = Hati.StateMashineIngame.StateMashineIngame;
using HatiState = Hati.StateMashineIngame.ProtoStateIngame;
using TracerMachine = Tracer.StateMashineIngame.StateMashineIngame;
using TracerState = Tracer.StateMashineIngame.ProtoStateIngame;
using TracerPlayer = Tracer.TestPlayer;

namespace Example
{
    /// <summary>
    /// The build's scenes, built in code as their scene files would hold them: just the objects
    /// and field values the scripts need, the art a blank placeholder.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The build's scene list, by build index: the menu, then the four games.
        /// </summary>
        public static readonly Action[] List = { MenuScene, SyrotixScene, HatiScene, TracerScene, TacerScene };

        /// <summary>
        /// The camera setters of Hati and Tracer; Syrotix uses FxProSetter instead of BloomSetter
        /// and the depth of field pair.
        /// </summary>
        static readonly Type[] Setters3D = { typeof(BloomSetter), typeof(DepthOfField), typeof(DepthOfFieldSetter),
            typeof(FogSetter), typeof(CameraVisualSetter), typeof(AmbientLightSetter) };

        public static void MenuScene()
        {
            new GameObject("GameChooser").AddComponent<GameChooser.GameChooser>();
        }

        public static void SyrotixScene()
        {
            // FxProSetter stands in for bloom here, matching the fxProSetterEvent values set
            // below.
            Cam(typeof(FxProSetter), typeof(FogSetter), typeof(CameraVisualSetter), typeof(AmbientLightSetter));
            SyrotixVisualSetting look = ScriptableObject.CreateInstance<SyrotixVisualSetting>();
            Look(new Color(0.5f, 0.3f, 0.7f), look.materialSetterEvent, look.fogSetterEvent, look.cameraVisualSetterEvent, look.ambientLightSetterEvent);
            look.fxProSetterEvent.bloomIntensity = 1.6f;
            look.fxProSetterEvent.bloomThreshold = 0.4f;
            look.fxProSetterEvent.vignetting = 0.3f;
            ChunkChainController chain = Chain();
            SyrotixMachine machine = new GameObject("Ingame").AddComponent<SyrotixMachine>();
            // The state lives on the machine's own object and is assigned to protoStateIngame in
            // the same statement.
            SyrotixState state = machine.protoStateIngame = machine.gameObject.AddComponent<SyrotixState>();
            state.chunkChainController = chain;
            // LevelOf wraps look as the level's mainVisualSetting.
            state.inEditorLevelSet = LevelOf<SyrotixLevel>(look);

            // flies without gravity, pushed by WASD, and fires where the arrow keys aim
            GameObject player = Body(Go("Player", 0, 2), 0, 1);
            // The gun is a child at the player's origin, so it moves and turns with the player.
            GameObject gun = Go("Gun", 0, 0, player.transform);
            WeaponLauncher launcher = gun.AddComponent<WeaponLauncher>();
            // The muzzle is 0.9 up, so a 0.2 bullet spawned there spans 0.8 to 1.0, clear of the
            // 1-wide player's collider, which ends at 0.5.
            launcher.bulletSpawn = Go("Muzzle", 0, 0.9f, gun.transform).transform;
            launcher.instantiateInLocalSpace = true;
            GameObject bullet = Host.Prefab("Bullet");
            // The bullet template carries a damager, a 0.2 body with gravity scale 0, and the
            // WeaponBullet that the launcher holds.
            bullet.AddComponent<SimpleDamager>();
            Body(bullet, 0, 0.2f);
            launcher.bullet = bullet.AddComponent<WeaponBullet>();
            launcher.bullet.lifeTime = 2;
            SyrotixPlayer syrotix = player.AddComponent<SyrotixPlayer>();
            syrotix.weaponLauncher = launcher;
            syrotix.moveVelocity = new Vector2(3, 3);
            for (int i = 0; i < 3; i++)
            {
                // Enemies stand at x = 7, 11 and 15, at the player's starting height of 2, so they
                // lie in its flight line.
                GameObject enemy = Go("Enemy", 7 + 4 * i, 2);
                enemy.AddComponent<BoxCollider2D>();
                enemy.AddComponent<SimpleEnemy>().maxHealth = 20;
            }
            SyrotixLeaderPlayer leader = Go("Leader", 0, 0).AddComponent<SyrotixLeaderPlayer>();
            // Index 0 is the single chainer that Chain adds.
            leader.chunkChainerToFollow = chain.chunkChains[0];
            leader.velocity = 2;
            // the camera keeps to the player
            leader.cameraFocus.strengthX = leader.cameraFocus.strengthY = 0;
        }

        public static void HatiScene()
        {
            // The camera is kept so GravityRotator and ZRotationOffset can go on its object.
            Camera camera = Cam(Setters3D);
            camera.gameObject.AddComponent<GravityRotator>();
            HatiVisualSetting look = ScriptableObject.CreateInstance<HatiVisualSetting>();
            Look(new Color(0.2f, 0.6f, 0.6f), look.materialSetterEvent, look.fogSetterEvent, look.cameraVisualSetterEvent, look.ambientLightSetterEvent);
            Look3D(look.bloomSetterEvent, look.depthOfFieldSetterEvent, look.lightSetterEvent);
            HatiMachine machine = new GameObject("Ingame").AddComponent<HatiMachine>();
            HatiState state = machine.protoStateIngame = machine.gameObject.AddComponent<HatiState>();
            state.chunkChainController = Chain();
            state.inEditorLevelSet = LevelOf<HatiLevel>(look);

            // the arrow keys tilt gravity; pressing the other side too and letting it go jumps
            HatiGameplayController gameplay = Go("Gameplay", 0, 0).AddComponent<HatiGameplayController>();
            gameplay.gravityController = gameplay.gameObject.AddComponent<GravityController>();
            // ZRotationOffset sits on the camera's object, and the gameplay controller reaches it
            // through this field.
            gameplay.zRotationOffset = camera.gameObject.AddComponent<ZRotationOffset>();
            // A 1-wide box at y 0.5 has its bottom at 0, which is the top of the start chunk's
            // ground, so the player starts standing on it.
            GameObject player = Body(Go("Player", 0, 0.5f), 1, 1);
            player.AddComponent<JellyMesh>();
            player.AddComponent<HatiPlayer>().jumpForce = 500;
        }

        public static void TracerScene()
        {
            // Tracer and Tacer share the whole scene; only the player component differs, and
            // Tacer's also gets a moveForce.
            TracerWith(player =>
            {
                TracerPlayer ball = player.AddComponent<TracerPlayer>();
                ball.velocity = 0.2f;
                ball.jumpForce = 400;
            });
        }

        public static void TacerScene()
        {
            TracerWith(player =>
            {
                TacerPlayer ball = player.AddComponent<TacerPlayer>();
                ball.velocity = 0.2f;
                ball.moveForce = 3;
                ball.jumpForce = 400;
            });
        }

        /// <summary>
        /// Tracer's scene, with the player that addPlayer puts on the ball standing on the ground.
        /// </summary>
        static void TracerWith(Action<GameObject> addPlayer)
        {
            Cam(Setters3D);
            TracerVisualSetting look = ScriptableObject.CreateInstance<TracerVisualSetting>();
            Look(new Color(0.8f, 0.5f, 0.2f), look.materialSetterEvent, look.fogSetterEvent, look.cameraVisualSetterEvent, look.ambientLightSetterEvent);
            Look3D(look.bloomSetterEvent, look.depthOfFieldSetterEvent, look.lightSetterEvent);
            TracerMachine machine = new GameObject("Ingame").AddComponent<TracerMachine>();
            TracerState state = machine.protoStateIngame = machine.gameObject.AddComponent<TracerState>();
            state.chunkChainController = Chain();
            state.inEditorLevelSet = LevelOf<TracerLevel>(look);
            // The body is built before addPlayer runs, so the callback only adds and sets its
            // player component.
            addPlayer(Body(Go("Player", 0, 0.5f), 1, 1));
        }

        // -- parts

        static GameObject Go(string name, float x, float y, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            // With worldPositionStays false, the position set next is relative to the parent; a
            // null parent leaves the object at the root.
            go.transform.SetParent(parent, false);
            // z is always 0, so everything lies on one plane in front of the camera.
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// A square body of the given size and gravity scale.
        /// </summary>
        static GameObject Body(GameObject go, float gravityScale, float size)
        {
            // Gravity scale 0 is used for Syrotix's flying player and its bullet, and 1 for the
            // Hati and Tracer players.
            go.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
            return go;
        }

        static Material Art(string name, Color color)
        {
            // The shader's name is also the key that Look uses in the background's shader mapping.
            Material material = new Material(Shader.Find("Tormenex/Unlit"));
            material.name = name;
            material.color = color;
            return material;
        }

        /// <summary>
        /// A blank mesh drawn with the material.
        /// </summary>
        static void Draw(GameObject go, Material material)
        {
            // An empty mesh draws nothing, but the renderer still holds the material that
            // PrintVisuals reads.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
            go.AddComponent<MeshRenderer>().sharedMaterial = material;
        }

        /// <summary>
        /// The EventManager, made first so that it wakes before all that listen to it, then the
        /// camera that follows the players, with the given visual setters on it.
        /// </summary>
        static Camera Cam(params Type[] setters)
        {
            new GameObject("EventManager").AddComponent<EventManager>();
            GameObject go = new GameObject("Main Camera");
            // The camera sits 10 units behind the z = 0 plane that Go builds everything on.
            go.transform.position = new Vector3(0, 2, -10);
            Camera camera = go.AddComponent<Camera>();
            go.AddComponent<ProCamera2D>();
            go.AddComponent<CameraTargetSetter>();
            // Added by Type, so each scene chooses its setters without generics.
            foreach (Type setter in setters)
                go.AddComponent(setter);
            return camera;
        }

        static T LevelOf<T>(VisualSetting look) where T : Level
        {
            T level = ScriptableObject.CreateInstance<T>();
            // The level takes its type's name, for example "SyrotixLevel".
            level.name = typeof(T).Name;
            level.mainVisualSetting = look;
            return level;
        }

        /// <summary>
        /// What every game's visual setting sets, tinted per game, each value unlike its setter's
        /// default; its material goes to the background's MaterialSetter.
        /// </summary>
        static void Look(Color tint, MaterialSetterEvent material, FogSetterEvent fog, CameraVisualSetterEvent camera, AmbientLightSetterEvent ambient)
        {
            // For Syrotix's tint (0.5, 0.3, 0.7) the fog below becomes (0.75, 0.65, 0.85), the
            // clear color (0.2, 0.12, 0.28) and the ambient (0.6, 0.44, 0.76).
            material.materials.Add(Art("Sky", tint));
            fog.fogColor = Color.Lerp(tint, Color.white, 0.5f);
            fog.fogStart = 5;
            fog.fogEnd = 60;
            camera.clearColor = Color.Lerp(tint, Color.black, 0.6f);
            camera.fieldOfView = 40;
            ambient.ambientColor = Color.Lerp(tint, Color.white, 0.2f);

            // The background is drawn gray, unlike every tint, so the material value that
            // PrintVisuals reads tells whether the setting's color reached it.
            Material sky = Art("Sky", Color.gray);
            GameObject background = Go("Background", 0, 0);
            Draw(background, sky);
            MaterialSetter setter = background.AddComponent<MaterialSetter>();
            setter.shaderMappingContainer = ScriptableObject.CreateInstance<ShaderMappingContainer>();
            ShaderMapping mapping = new ShaderMapping();
            mapping.colorMappings.Add(new ColorMapping { materialProperty = "_Color" });
            // The mapping is keyed by the background material's shader name, and its single
            // ColorMapping targets the _Color property.
            setter.shaderMappingContainer.shaderMappings.Add(sky.shader.name, mapping);
        }

        /// <summary>
        /// The bloom, depth of field and light of Hati's and Tracer's settings.
        /// </summary>
        static void Look3D(BloomSetterEvent bloom, DepthOfFieldSetterEvent depthOfField, LightSetterEvent light)
        {
            // Hati and Tracer use the same values, so they differ only in tint.
            bloom.intensity = 1.2f;
            bloom.threshold = 0.3f;
            depthOfField.focalSize = 0.4f;
            depthOfField.apertureNew = 0.6f;
            light.intensity = 0.8f;
            light.rotation = new Vector3(50, -30, 0);
            // Only scenes that call Look3D get a light object with a LightSetter.
            new GameObject("Light").AddComponent<LightSetter>();
        }

        /// <summary>
        /// A chunk w wide whose ground's top is level with its anchors, its path point pathY above
        /// them.
        /// </summary>
        static Chunk ChunkOf(GameObject go, float w, float pathY, Material material)
        {
            // With w = 8 the anchors sit at x = -4 and 4, and the 8 by 1 ground is centred at y =
            // -0.5, so its top is at y = 0.
            Chunk chunk = go.AddComponent<Chunk>();
            chunk.beforeAnchor = Go("before", -w / 2, 0, go.transform).transform;
            chunk.nextAnchor = Go("next", w / 2, 0, go.transform).transform;
            chunk.pathPoints.Add(Go("path", 0, pathY, go.transform));
            GameObject ground = Go("ground", 0, -0.5f, go.transform);
            // The ground collider goes on the layer named "Ground", and the drawn mesh below is a
            // separate object.
            ground.layer = LayerMask.NameToLayer("Ground");
            ground.AddComponent<BoxCollider2D>().size = new Vector2(w, 1);
            GameObject mesh = Go("mesh", 0, -0.5f, go.transform);
            mesh.tag = "Static";
            Draw(mesh, material);
            mesh.AddComponent<ChunkContentScaleRandomizer>();
            return chunk;
        }

        /// <summary>
        /// The chain of chunks from the one standing at the origin, drawn at random from three
        /// prefabs.
        /// </summary>
        static ChunkChainController Chain()
        {
            // One rock material is shared by every chunk.
            Material rock = Art("Rock", new Color(0.4f, 0.35f, 0.3f));
            SimpleChunkListGenerator prefabs = Go("Chunks", 0, 0).AddComponent<SimpleChunkListGenerator>();
            // The three prefabs are 8, 12 and 6 wide, with path points 2, 3 and 1.5 above their
            // anchors.
            prefabs.chunkList.Add(ChunkOf(Host.Prefab("Flat"), 8, 2, rock));
            prefabs.chunkList.Add(ChunkOf(Host.Prefab("Wide"), 12, 3, rock));
            prefabs.chunkList.Add(ChunkOf(Host.Prefab("Narrow"), 6, 1.5f, rock));
            // It sits on the same object as the list it draws from, and 12 is set as its amount.
            PickRandomChunkListGenerator draw = prefabs.gameObject.AddComponent<PickRandomChunkListGenerator>();
            draw.source = prefabs;
            draw.amount = 12;

            ChunkChainer chainer = Go("Chainer", 0, 0).AddComponent<ChunkChainer>();
            chainer.chunkListGenerator = draw;
            // The start chunk is a scene object at the origin rather than a prefab, the same size
            // as Flat.
            chainer.initChunk = ChunkOf(Go("Start", 0, 0), 8, 2, rock);
            ChunkChainController controller = Go("ChunkChains", 0, 0).AddComponent<ChunkChainController>();
            controller.chunkChains.Add(chainer);
            // The controller is given one chainer, an areaSize of 20 and an areaCount of 3.
            controller.areaSize = 20;
            controller.areaCount = 3;
            return controller;
        }
    }
}
