/*
 * Parses the command line into a scene index, a run length and key holds, then gives Scenes.List
 * to Host and loads build index 0, the menu. For any other scene it asks the menu's GameChooser to
 * load it, then steps seconds × 60 frames. Before each frame it presses or releases every held key
 * according to whether the frame lies inside any of that key's spans. After the first game frame
 * it prints the visual settings once, and it prints the player's state every 60 frames and on the
 * last frame. A bad argument returns exit code 2 before Host is touched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using tormenex.ChunkSystem;
using tormenex.Essentials;
using tormenex.Visuals;
using tormenex.WeaponSystem2D;
using Syrotix.Essentials;
using Object = UnityEngine.Object;
using static System.FormattableString;

namespace Example
{
    /// <summary>
    /// Does the engine's part: loads the menu, picks the game scene as the menu's button does, runs
    /// its frames with the keys held, and prints what the game does once a second.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Appended to every error that Parse returns.
        /// </summary>
        const string Usage = "usage: dotnet run --project example -- <scene> [seconds] [Key@from-to ...]";

        public static int Main(string[] args)
        {
            int scene;
            // Stays 3 unless Parse finds a time argument, which is why it goes in by ref rather
            // than out.
            float seconds = 3;
            var holds = new List<(KeyCode key, int from, int to)>();
            string problem = Parse(args, out scene, ref seconds, holds);
            if (problem != null)
            {
                Console.Error.WriteLine(problem + "; " + Usage);
                return 2;
            }

            Host.SetScenes(Scenes.List);
            SceneManager.LoadScene(0);
            // The menu gets one frame before its GameChooser is looked up.
            Host.Frame();
            if (scene != 0)
            {
                Object.FindObjectOfType<GameChooser.GameChooser>().LoadScene(scene);
                Host.Frame();
            }

            // For example, 2.5 seconds gives 150 frames; a time as small as 0.005 rounds to 0
            // frames, so nothing runs and nothing is printed.
            int frames = (int)Math.Round(seconds * 60);
            for (int frame = 0; frame < frames; frame++)
            {
                // Grouping by key lets a key with several spans stay held while any one of them
                // covers the frame; checking spans one by one would let a later span release it.
                // Spans are half-open, so W@0-1 holds frames 0 to 59 and releases W at frame 60.
                foreach (var key in holds.GroupBy(h => h.key))
                {
                    if (key.Any(h => h.from <= frame && frame < h.to))
                        Host.Hold(key.Key);
                    else
                        Host.Release(key.Key);
                }
                Host.Frame();
                // Only a game scene has visuals to print, and frame 0 is its first stepped frame.
                if (frame == 0 && scene != 0)
                    PrintVisuals();
                // With 150 frames this prints after frames 59, 119 and 149, labelled t=1.00, 2.00
                // and 2.50.
                if ((frame + 1) % 60 == 0 || frame == frames - 1)
                    PrintState((frame + 1) / 60f);
            }
            return 0;
        }

        /// <summary>
        /// Null when the arguments are good, else the problem.
        /// </summary>
        static string Parse(string[] args, out int scene, ref float seconds, List<(KeyCode key, int from, int to)> holds)
        {
            // NumberStyles.None rejects signs, spaces and an empty or missing first argument, so
            // only 0 up to the last build index passes.
            if (!int.TryParse(args.FirstOrDefault(), NumberStyles.None, CultureInfo.InvariantCulture, out scene) || scene >= Scenes.List.Length)
                return "scene '" + args.FirstOrDefault() + "' is not in the build's list (0-" + (Scenes.List.Length - 1) + ")";
            int next = 1;
            // The second argument counts as a time only when it has no '@'; otherwise the holds
            // start at index 1.
            if (args.Length > 1 && !args[1].Contains("@"))
            {
                if (!Seconds(args[1], out seconds) || seconds <= 0)
                    return "bad time: " + args[1] + " seconds";
                next = 2;
            }
            for (int i = next; i < args.Length; i++)
            {
                string[] parts = args[i].Split('@');
                // The span is split only when there are exactly two parts, so parts[1] is known to
                // exist.
                string[] span = parts.Length == 2 ? parts[1].Split('-') : new string[0];
                KeyCode key;
                float from, to;
                if (parts.Length != 2)
                    return "not Key@from-to: " + args[i];
                // Enum.TryParse also accepts numeric strings, so IsDefined keeps only values that
                // name a KeyCode member.
                if (!Enum.TryParse(parts[0], out key) || !Enum.IsDefined(typeof(KeyCode), key))
                    return "unknown key: " + args[i];
                // A span with from equal to to is allowed and is never held. A negative time
                // cannot get through, because '-' is the separator and Seconds accepts no sign.
                if (span.Length != 2 || !Seconds(span[0], out from) || !Seconds(span[1], out to) || from > to)
                    return "bad time: " + args[i];
                // Turns seconds into frames at 60 per second, so 0.5-1.25 becomes frames 30 to 75.
                holds.Add((key, (int)Math.Round(from * 60), (int)Math.Round(to * 60)));
            }
            return null;
        }

        static bool Seconds(string text, out float value)
        {
            // Only digits and one decimal point are accepted; signs, exponents, spaces and group
            // separators fail.
            return float.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
        }

        static string C(Color c)
        {
            // Red, green and blue to two decimals with alpha dropped, always with a decimal point
            // whatever the machine's culture.
            return Invariant($"({c.r:0.00}, {c.g:0.00}, {c.b:0.00})");
        }

        /// <summary>
        /// The z rotation from -180 to 180, counter-clockwise positive.
        /// </summary>
        static float RotZ(Transform t)
        {
            // For example, an euler z of 350 gives -10.
            return Mathf.DeltaAngle(0, t.eulerAngles.z);
        }

        /// <summary>
        /// What the level's visual setting set as the game scene started.
        /// </summary>
        static void PrintVisuals()
        {
            // The game scene must have a Camera and a MaterialSetter with a MeshRenderer;
            // Scenes.Cam and Scenes.Look put them in every game scene.
            Camera camera = Object.FindObjectOfType<Camera>();
            Material background = Object.FindObjectOfType<MaterialSetter>().GetComponent<MeshRenderer>().sharedMaterial;
            string line = Invariant($"visuals: fog={C(RenderSettings.fogColor)} {RenderSettings.fogStartDistance:0.00}-{RenderSettings.fogEndDistance:0.00} ambient={C(RenderSettings.ambientLight)} background={C(camera.backgroundColor)} fov={camera.fieldOfView:0.00} material={C(background.color)}");
            // Bloom and FxPro are optional, and each is appended only when found.
            Bloom bloom = Object.FindObjectOfType<Bloom>();
            if (bloom != null)
                line += Invariant($" bloom={bloom.bloomIntensity:0.00} threshold={bloom.bloomThreshold:0.00}");
            FxPro fxPro = Object.FindObjectOfType<FxPro>();
            if (fxPro != null)
                line += Invariant($" fxpro bloom={fxPro.BloomParams.BloomIntensity:0.00} threshold={fxPro.BloomParams.BloomThreshold:0.00} vignetting={fxPro.VignettingIntensity:0.00}");
            Console.WriteLine(line);
        }

        static void PrintState(float time)
        {
            // The leader is skipped, so a scene with no other Player counts as the menu.
            Player player = Object.FindObjectsOfType<Player>().FirstOrDefault(p => !(p is SyrotixLeaderPlayer));
            if (player == null)
            {
                Console.WriteLine(Invariant($"t={time:0.00} menu: targetFrameRate={Application.targetFrameRate} vSyncCount={QualitySettings.vSyncCount}"));
                return;
            }
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            Transform camera = Object.FindObjectOfType<Camera>().transform;
            // Counts only chunks that belong to a chainer, so the unlinked chunk prefabs are left
            // out.
            int chunks = Object.FindObjectsOfType<Chunk>().Count(c => c.ChunkChainer != null);
            string line = Invariant($"t={time:0.00} player={player.transform.position} velocity={body.velocity} rotZ={RotZ(player.transform):0.0} spin={body.angularVelocity:0.0} gravity={Physics2D.gravity} chunks={chunks} camera={camera.position} cameraRotZ={RotZ(camera):0.0}");
            SyrotixLeaderPlayer leader = Object.FindObjectOfType<SyrotixLeaderPlayer>();
            // Only SyrotixScene creates a leader, so only Syrotix lines carry leader, enemy and
            // bullet counts.
            if (leader != null)
                line += $" leader={leader.transform.position} enemies={Object.FindObjectsOfType<SyrotixEnemy>().Length} bullets={Object.FindObjectsOfType<WeaponBullet>().Length}";
            Console.WriteLine(line);
        }
    }
}
