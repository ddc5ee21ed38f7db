/*
 * Drives the chunk generation pieces one at a time, with no chain controller. These are list
 * generators that build and reorder chunk lists, transform modifiers that move one chunk, content
 * modifiers run through Chunk.ModifyChunkContent, prefab composers with instantiators, and static
 * mesh combining. The helpers create bare GameObjects, optionally under a parent, and attach one
 * component each, so every test wires its own small graph by assigning public fields. Most calls
 * take an index and a seed. The tests expect the same pair to give the same output and a changed
 * index or seed to give a different one. Expected values come from fixed positions, linear curves
 * and small meshes, so each can be traced by hand.
 */
using System.Collections.Generic;
using System.Linq;
using Syrotix.Essentials;
using tormenex.ChunkSystem;
using UnityEngine;
using Xunit;
using D = tormenex.ChunkSystem.ChunkPositionFunctionModifier.BasedOnDirection;
using E = tormenex.ChunkSystem.LevelSpecificChunkListGenerator.Element;
using F = tormenex.ChunkSystem.ChunkPositionFunctionModifier.Function;

namespace Tests
{
    public class ChunkRulesTests : SceneTest
    {
        /// <summary>
        /// Builds one part. The local position is set after SetParent with worldPositionStays
        /// false, so x is measured from the parent. The active flag is applied last, which lets
        /// tests create inactive objects for switchers to enable.
        /// </summary>
        static GameObject Part(Component parent = null, float x = 0, bool active = true)
        {
            GameObject go = new GameObject("part");
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, 0, 0);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Attaches the requested component to a fresh part, so a generator or modifier becomes a
        /// child of a chunk in one call.
        /// </summary>
        static T Add<T>(Component parent = null, float x = 0, bool active = true) where T : Component
        {
            return Part(parent, x, active).AddComponent<T>();
        }

        static List<GameObject> Parts(Component parent, int count, bool active = true)
        {
            // Each element comes from its own Part call, so the list holds count distinct objects,
            // all at local x 0.
            return Enumerable.Range(0, count).Select(i => Part(parent, 0, active)).ToList();
        }

        /// <summary>
        /// Once an object has been destroyed, Unity's overloaded equality makes it compare equal to
        /// null, so each destroyed entry reads false here.
        /// </summary>
        static bool[] Alive(IEnumerable<GameObject> gos)
        {
            return gos.Select(go => go != null).ToArray();
        }

        /// <summary>
        /// Places a fresh chunk at the given position and z rotation. It then runs the modifier
        /// with the given index and seed 7, and returns the transform so the caller can read back
        /// the moved position or angles.
        /// </summary>
        static Transform Modified(ChunkTransformModifier modifier, Vector3 at, int index = 1, float turn = 0)
        {
            Chunk chunk = Add<Chunk>();
            chunk.transform.position = at;
            chunk.transform.rotation = Quaternion.Euler(0, 0, turn);
            modifier.ModifyChunkTransform(chunk, index, 7);
            return chunk.transform;
        }

        [Fact]
        public void ListGeneratorsJoinShuffleAndPickByLevel()
        {
            // Six prefab chunks named c0 to c5. Ordering any result by name restores this array,
            // which lets shuffled output be compared as a set.
            Chunk[] c = Enumerable.Range(0, 6).Select(i => Host.Prefab("c" + i).AddComponent<Chunk>()).ToArray();
            var first = Add<SimpleChunkListGenerator>();
            first.chunkList.AddRange(c.Take(4));
            var second = Add<SimpleChunkListGenerator>();
            second.chunkList.AddRange(c.Skip(4));

            // Combine concatenates in order, Duplicate repeats, Link forwards
            var combine = Add<CombineChunkListGenerator>();
            combine.sources = new List<ChunkListGenerator> { first, second };
            // Combine yields first's four chunks, then second's two, which is c in its original
            // order.
            Assert.Equal(c, combine.GenerateChunkList(1, 7));
            var duplicate = Add<DuplicateListGenerator>();
            duplicate.source = second;
            duplicate.duplicates = 3;
            var link = Add<LinkListGenerator>();
            link.source = duplicate;
            // Duplicate repeats second's two chunks three times, and Link hands back its source's
            // list unchanged, giving six entries.
            Assert.Equal(new[] { c[4], c[5], c[4], c[5], c[4], c[5] }, link.GenerateChunkList(1, 7));

            // Randomize shuffles and PickRandom draws amount, by the seed
            var randomize = Add<RandomizeChunkListGenerator>();
            randomize.source = combine;
            List<Chunk> shuffled = randomize.GenerateChunkList(1, 7);
            // Sorting by name must give back c, so the shuffle kept every chunk exactly once.
            Assert.Equal(c, shuffled.OrderBy(chunk => chunk.name));
            Assert.Equal(shuffled, randomize.GenerateChunkList(1, 7));
            // Only the second argument changes, from 7 to 8, and the order must differ; with 7
            // again it must match.
            Assert.NotEqual(shuffled, randomize.GenerateChunkList(1, 8));
            var pick = Add<PickRandomChunkListGenerator>();
            pick.source = randomize;
            pick.amount = 40;
            List<Chunk> picked = pick.GenerateChunkList(1, 7);
            Assert.Equal(40, picked.Count);
            // Forty draws from six chunks must repeat entries, yet every one of the six must
            // appear at least once.
            Assert.Equal(c, picked.Distinct().OrderBy(chunk => chunk.name));
            Assert.Equal(picked, pick.GenerateChunkList(1, 7));
            // a Simple source keeps its own order, so the same seed gives the same list again
            randomize.source = first;
            List<Chunk> fromFirst = randomize.GenerateChunkList(1, 7);
            Assert.Equal(fromFirst, randomize.GenerateChunkList(1, 7));
            // The shuffle must not reorder the source generator's own list: first.chunkList still
            // holds c0 to c3 in order.
            Assert.Equal(c.Take(4), first.chunkList);

            // LevelSpecific takes Level.CurrentLevel's generator, null if not listed
            var one = ScriptableObject.CreateInstance<SyrotixLevel>();
            var two = ScriptableObject.CreateInstance<SyrotixLevel>();
            var level = Add<LevelSpecificChunkListGenerator>();
            level.levelChoose.Add(new E { level = one, chunkListGenerator = first });
            level.levelChoose.Add(new E { level = two, chunkListGenerator = link });
            two.SetAsCurrentLevel();
            // With the second level current, the linked generator's six chunks come back.
            Assert.Equal(6, level.GenerateChunkList(1, 7).Count);
            one.SetAsCurrentLevel();
            Assert.Equal(c.Take(4), level.GenerateChunkList(1, 7));
            ScriptableObject.CreateInstance<SyrotixLevel>().SetAsCurrentLevel();
            // A level not listed in levelChoose gives null rather than an empty list.
            Assert.Null(level.GenerateChunkList(1, 7));
        }

        [Fact]
        public void PositionFunctionMovesByItsFunction()
        {
            var fn = Add<ChunkPositionFunctionModifier>();
            fn.Xscale = 2;
            fn.Yscale = 3;
            fn.Yoffset = 1;
            // A straight curve from (0, 0) to (10, 10), so the CUSTOM case reads the same as
            // LINEAR.
            fn.customFunction = AnimationCurve.Linear(0, 0, 10, 10);

            // y += f(x / 2) * 3 + 1; linear at 4 gives 7, the comment's example
            var cases = new (F f, float x, float y)[]
            {
                (F.LINEAR, 4, 7), (F.QUAD, 4, 13), (F.EXP, 0, 4), (F.SIN, Mathf.PI, 4), (F.COS, Mathf.PI, 1),
                (F.SINQUAD, Mathf.PI, 4), (F.COSQUAD, 0, 4), (F.GAUSSIAN, 0, 2.1968f), (F.CUSTOM, 4, 7),
            };
            // Each case expects y = f(x / 2) * 3 + 1. QUAD at 4 reads f(2) = 4, giving 13. SIN at
            // pi reads sin(pi / 2) = 1, giving 4. COS at pi reads 0, giving 1. GAUSSIAN at 0 reads
            // the standard normal density 0.3989, giving 2.1968.
            foreach (var (f, x, y) in cases)
            {
                fn.function = f;
                Assert.Equal(y, Modified(fn, new Vector3(x, 0, 0)).position.y, 4);
            }
            // Perlin noise follows the seed
            fn.function = F.PERLINNOISE;
            float noise = Modified(fn, Vector3.right).position.y;
            Assert.Equal(noise, Modified(fn, Vector3.right).position.y);
            // Repeating index 1 repeats the noise sample, while index 2 must give a different one.
            Assert.NotEqual(noise, Modified(fn, Vector3.right, 2).position.y);

            // MULTIPLY scales the target coordinate: based on z 4, x times 7
            fn.function = F.LINEAR;
            fn.basedOnDirection = D.Z;
            fn.targetDirection = D.X;
            fn.modifyMode = ChunkPositionFunctionModifier.ModifyMode.MULTIPLY;
            // The input is z 4, so f(4 / 2) * 3 + 1 = 7, and MULTIPLY turns x 2 into 14 while y
            // and z stay as they were.
            Assert.Equal(new Vector3(14, 5, 4), Modified(fn, new Vector3(2, 5, 4)).position);
            // repeat wraps by the period: x 7.5 reads 0.5
            fn.basedOnDirection = D.X;
            fn.targetDirection = D.Z;
            fn.modifyMode = ChunkPositionFunctionModifier.ModifyMode.ADD;
            fn.repeat = true;
            // With repeat on, x 7.5 reads as 0.5, so f(0.5 / 2) * 3 + 1 = 1.75, and ADD puts that
            // onto z 0.
            Assert.Equal(1.75f, Modified(fn, new Vector3(7.5f, 0, 0)).position.z, 4);
        }

        [Fact]
        public void FollowLinkAndRandomModifiersMoveTheChunk()
        {
            // the path interpolates, flat past its ends; a point at a known x replaces
            var baseChain = Add<ChunkChainer>();
            InterpolatedPathX path = baseChain.GetInterpolatedPath();
            // a chainer's fresh path reads zero until its first point
            Assert.Equal(Vector3.zero, path.GetInterpoationAt(3));
            path.AddPoint(Vector3.zero);
            path.AddPoint(new Vector3(10, 9, 2));
            // A second point at x 10 replaces the earlier one, leaving a path from (0, 0, 0) to
            // (10, 4, 2).
            path.AddPoint(new Vector3(10, 4, 2));
            // Linear between the points: at x 4, y is 4 * 4 / 10 = 1.6.
            Assert.Equal(1.6f, path.GetInterpoationAt(4).y, 4);
            Assert.Equal(0.4f, path.GetSlopeAt(5), 4);
            // Before the first point the path is flat, so the slope is 0.
            Assert.Equal(0, path.GetSlopeAt(-5));
            // PositionFollow adds shares of the base chain's path y and z
            var follow = Add<ChunkPositionFollowModifier>();
            follow.baseChunkChainer = baseChain;
            follow.strengthY = 0.5f;
            follow.strengthZ = 1;
            // At x 5 the path reads y 2 and z 1. Half of 2 is added to y 1, giving 2, and all of z
            // 1 is added to 0.
            Assert.Equal(new Vector3(5, 2, 1), Modified(follow, new Vector3(5, 1, 0)).position);
            // Past the last point the path holds y 4 and z 2, giving y 0 + 0.5 * 4 = 2 and z 0 +
            // 2.
            Assert.Equal(new Vector3(20, 2, 2), Modified(follow, new Vector3(20, 0, 0)).position);

            // Random moves within its bounds
            var random = Add<ChunkTransformRandomModifier>();
            random.posRandom = new Vector3(1, 0, 0);
            Transform moved = Modified(random, Vector3.zero, 5);
            // posRandom x 1 keeps the offset within plus or minus 1 of the start.
            Assert.InRange(moved.position.x, -1, 1);
            // a Link passes the chunk on through next, index plus 4; same seed, same moves
            var link = Add<ChunkTransformModifierLink>();
            link.next = random;
            // The link called with index 1 must match the random modifier called directly with
            // index 5, so the link forwards index plus 4 with the same seed.
            Assert.Equal(moved.position, Modified(link, Vector3.zero, 1).position);
            Assert.NotEqual(moved.position, Modified(random, Vector3.zero, 1).position);
            // the rotation varies around the chunk's own, not counted twice
            Assert.Equal(30, Modified(random, Vector3.zero, 1, 30).eulerAngles.z, 3);
            random.rotRandom = new Vector3(0, 0, 10);
            Assert.InRange(Modified(random, Vector3.zero, 1, 30).eulerAngles.z, 20, 40);
        }

        [Fact]
        public void ContentModifiersKeepDestroyOrMoveTheirObjects()
        {
            var kept = new HashSet<int>();
            var taken = new HashSet<int>();
            // Twenty seeds, each with a fresh chunk, so per-seed random outcomes accumulate in
            // kept and taken.
            for (int seed = 1; seed <= 20; seed++)
            {
                Chunk chunk = Add<Chunk>();
                var enable = Add<ChunkContentSimpleSwitcher>(chunk);
                var hidden = Add<ChunkContentScaleRandomizer>(chunk, 0, false);
                // The enabled object starts inactive and carries a scale randomizer, so a changed
                // scale shows that enabling it also ran its modifiers.
                enable.objects.Add(hidden.gameObject);
                var disable = Add<ChunkContentSimpleSwitcher>(chunk);
                disable.enableDisable = ChunkContentSimpleSwitcher.EnableDisable.DISABLE;
                disable.objects.Add(Part(chunk));
                var maybe = Add<ChunkContentProbabilitySwitcher>(chunk);
                maybe.objects = Parts(chunk, 3);
                var some = Add<ChunkContentRandomSwitcher>(chunk);
                some.activateBetween = 1;
                some.and = 2;
                some.of = Parts(chunk, 4, false);
                var firsts = Add<ChunkContentRandomSwitcher>(chunk);
                // Exactly two of three in fixed order, so the first two must be kept and the third
                // destroyed.
                firsts.activateBetween = firsts.and = 2;
                firsts.useFixedOrder = true;
                List<GameObject> three = Parts(chunk, 3, false);
                firsts.of = three.ToList();
                var noise = Add<ChunkContentNoiseSwitcher>(chunk);
                foreach (float over in new[] { -1, -0.5f, 2 })
                    noise.steps.Add(new ChunkContentNoiseSwitcher.StepElement { over = over, activate = Part(chunk) });
                var flip = Add<ChunkContentRandomMirrorer>(chunk);
                flip.probability = 1;
                flip.second = ChunkContentRandomMirrorer.Axis.Y;
                flip.third = ChunkContentRandomMirrorer.Axis.Z;
                var jitter = Add<ChunkContentTransformRandomizer>(chunk);
                // The world rotation is 30 degrees before the 10-degree random range applies, so
                // the result must lie between 20 and 40.
                jitter.transform.rotation = Quaternion.Euler(0, 0, 30);
                jitter.rotRandom = new Vector3(0, 0, 10);
                chunk.ChunkChainer = Add<ChunkChainer>();
                chunk.ChunkChainer.GetInterpolatedPath().AddPoint(Vector3.zero);
                chunk.ChunkChainer.GetInterpolatedPath().AddPoint(new Vector3(20, 10, 0));
                // Placed at local x 10 on a path from (0, 0) to (20, 10), where the slope is 10 /
                // 20 = 0.5.
                var slope = Add<ChunkContentSlopeRotator>(chunk, 10);
                slope.rotationAmount = 1;
                // Runs every content modifier under the chunk with index 1 and this iteration's
                // seed.
                chunk.ModifyChunkContent(1, seed);

                // ENABLE activates, running the object's modifiers; DISABLE destroys
                Vector3 s = hidden.transform.localScale;
                Assert.NotEqual(1, s.x);
                // The randomizer scales uniformly: all three axes get the same factor.
                Assert.Equal(new Vector3(s.x, s.x, s.x), s);
                // The DISABLE switcher destroys its object rather than only deactivating it.
                Assert.True(disable.objects[0] == null);
                // one roll keeps or destroys the whole list
                kept.Add(Alive(maybe.objects).Count(a => a));
                // between and and, inclusive, are activated, the rest destroyed
                int count = Alive(some.of).Count(a => a);
                Assert.InRange(count, 1, 2);
                taken.Add(count);
                // The survivor in the second position must also be active, not merely still in
                // existence.
                Assert.Equal(new[] { true, true, false }, Alive(three));
                Assert.True(three[1].activeSelf);
                // of the steps passed, only the last, the border, survives
                Assert.Equal(new[] { false, true, false }, Alive(noise.steps.Select(step => step.activate)));
                // Probability 1 mirrors all three axes, giving a scale of -1 on each.
                Assert.Equal(new Vector3(-1, -1, -1), flip.transform.localScale);
                Assert.InRange(jitter.transform.eulerAngles.z, 20, 40);
                // the slope 0.5 at x 10 turns by atan 0.5
                Assert.Equal(26.565f, slope.transform.eulerAngles.z, 3);
            }
            // Across twenty seeds, the probability switcher kept either all three objects or none,
            // and both outcomes occurred.
            Assert.Equal(new[] { 0, 3 }, kept.OrderBy(n => n));
            // Both allowed counts, 1 and 2, occurred for some seed.
            Assert.Equal(2, taken.Count);
        }

        [Fact]
        public void InstantiatorPlacesWhatComposersPick()
        {
            GameObject[] p = Enumerable.Range(0, 5).Select(i => Host.Prefab("rock" + i)).ToArray();
            // Local helper that returns a composer which always takes exactly the one prefab p[i].
            SimplePrefabComposer One(int i)
            {
                var one = Add<SimplePrefabComposer>();
                one.takeBetween = one.and = 1;
                one.of.Add(p[i]);
                return one;
            }
            Transform at = Part().transform;

            // Simple takes between and and, both inclusive, without repeats
            var some = Add<SimplePrefabComposer>();
            some.of.AddRange(p);
            some.takeBetween = 2;
            some.and = 4;
            // For each seed, the number of distinct prefabs lies from 2 to 4. Across twenty seeds,
            // all three counts must occur.
            var counts = Enumerable.Range(1, 20).Select(seed => some.GetPrefabs(at, 1, seed).Distinct().Count());
            Assert.Equal(new[] { 2, 3, 4 }, counts.Distinct().OrderBy(n => n));
            // TakeRandom joins its composers' picks, in order when it takes all;
            // Probability passes through or gives none
            var maybe = Add<ProbailityPrefabComposer>();
            maybe.prafabComposer = One(2);
            var take = Add<TakeRandomPrefabComposer>();
            take.of = new List<PrefabComposer> { One(0), One(1), maybe };
            take.takeBetween = take.and = 3;
            maybe.probability = 1;
            // Taking all three of three keeps list order, and the probability composer passes p2
            // through, giving p0, p1, p2.
            Assert.Equal(p.Take(3), take.GetPrefabs(at, 1, 3));
            maybe.probability = 0;
            // With probability 0 the third composer contributes nothing, leaving p0 and p1.
            Assert.Equal(p.Take(2), take.GetPrefabs(at, 1, 7));
            maybe.probability = 1;
            take.takeBetween = take.and = 2;
            // Taking two of the three composers gives two distinct prefabs.
            Assert.Equal(2, take.GetPrefabs(at, 1, 7).Distinct().Count());
            take.takeBetween = take.and = 3;
            // TakeNoise takes the border step, or all up to it, or none
            var noise = Add<TakeNoisePrefabComposer>();
            float[] over = { -1, -0.5f, 2 };
            for (int i = 0; i < 3; i++)
                noise.steps.Add(new TakeNoisePrefabComposer.StepElement { over = over[i], prefabComposer = One(i) });
            // By default only the border step's prefab, p1, is returned.
            Assert.Equal(new[] { p[1] }, noise.GetPrefabs(at, 1, 7));
            noise.activateAllStepsUntilBorder = true;
            // With activateAllStepsUntilBorder, every step up to and including the border is
            // taken: p0 and p1.
            Assert.Equal(p.Take(2), noise.GetPrefabs(at, 1, 7));
            noise.nothingProbability = 1;
            // nothingProbability 1 makes the composer return an empty list.
            Assert.Empty(noise.GetPrefabs(at, 1, 7));
            // the first of their composers gets a seed of its own too, so its pick follows the seed
            var pickOne = Add<SimplePrefabComposer>();
            pickOne.takeBetween = pickOne.and = 1;
            pickOne.of.AddRange(p);
            var takeBoth = Add<TakeRandomPrefabComposer>();
            takeBoth.of = new List<PrefabComposer> { pickOne, One(1) };
            takeBoth.takeBetween = takeBoth.and = 2;
            var noiseFirst = Add<TakeNoisePrefabComposer>();
            noiseFirst.steps.Add(new TakeNoisePrefabComposer.StepElement { over = -1, prefabComposer = pickOne });
            foreach (PrefabComposer composer in new PrefabComposer[] { takeBoth, noiseFirst })
                Assert.True(Enumerable.Range(1, 20).Select(seed => composer.GetPrefabs(at, 1, seed)[0]).Distinct().Count() > 1);

            // copies stand at the instantiator, or at prefab offsets from the composer
            for (int i = 0; i < 3; i++)
                p[i].transform.position = new Vector3(i, 0, 0);
            Add<ChunkContentScaleRandomizer>(p[0].transform);
            // p0 carries a scale randomizer child and a scale of 2, which the copies are checked
            // against below.
            p[0].transform.localScale = new Vector3(2, 2, 2);
            Chunk chunk = Add<Chunk>();
            var simple = Add<ChunkContentPrefabInstantiator>(chunk, 3);
            simple.transform.rotation = Quaternion.Euler(0, 0, 30);
            simple.considerParentRotation = true;
            var child = Add<ChunkContentPrefabInstantiator>(chunk, 6);
            child.setAsChild = true;
            var never = Add<ChunkContentPrefabInstantiator>(chunk);
            // Probability 0 means this instantiator never places a copy.
            never.probability = 0;
            simple.prefab = child.prefab = never.prefab = p[0];
            var composed = Add<ChunkContentPrefabInstantiator>(chunk, 10);
            composed.mode = ChunkContentPrefabInstantiator.Mode.Composer;
            composed.prefabComposer = take;
            // Runs all four instantiators once with index 1 and seed 7.
            chunk.ModifyChunkContent(1, 7);

            Transform[] copies = Object.FindObjectsOfType<Transform>().Where(t => t.name.Contains("Clone")).OrderBy(t => t.position.x).ToArray();
            // The simple and child instantiators place copies at x 3 and 6. The composed one at x
            // 10 places p0, p1 and p2 at their own x offsets 0, 1 and 2, giving 10, 11 and 12. The
            // probability-0 instantiator places nothing.
            Assert.Equal(new float[] { 3, 6, 10, 11, 12 }, copies.Select(t => t.position.x));
            // considerParentRotation carries the instantiator's 30-degree turn onto the copy.
            Assert.Equal(30, copies[0].eulerAngles.z, 3);
            // a copy keeps the prefab's scale, not its square
            Assert.Equal(2, copies[0].lossyScale.x, 3);
            // The copy's child scale randomizer ran, so its scale differs from 1.
            Assert.NotEqual(1, copies[0].GetChild(0).localScale.x);
            // setAsChild parents the copy under the instantiator that made it.
            Assert.Equal(child.transform, copies[1].parent);
        }

        [Fact]
        public void CombineMeshesMergesStaticMeshesPerMaterial()
        {
            // A one-triangle mesh whose vertex x values are 0, 0 and 1, so each combined triangle
            // shows up as x, x, x + 1.
            Mesh mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
            // Local helper that tags an object and gives it this mesh plus a new material named by
            // the argument. Combined objects are grouped by that name.
            GameObject Meshed(GameObject go, string material, string tag = "Static")
            {
                go.tag = tag;
                go.AddComponent<MeshFilter>().sharedMesh = mesh;
                go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("S")) { name = material };
                return go;
            }
            Chunk chunk = Add<Chunk>();
            chunk.transform.position = new Vector3(10, 0, 0);
            chunk.combineMeshes = true;
            GameObject rock = Meshed(Part(chunk, 1), "Rock");
            GameObject group = Part(chunk);
            group.tag = "Static";
            // An untagged child under a Static-tagged group is still combined, unlike the untagged
            // rock placed directly under the chunk.
            Meshed(Part(group.transform, 2), "Rock", "Untagged");
            Meshed(Part(chunk, 3), "Grass");
            Meshed(Part(chunk, 5), "Rock", "Untagged");
            // a disabled renderer stays apart; an empty second slot leaves out its submesh
            GameObject hidden = Meshed(Part(chunk, 8), "Hidden");
            hidden.GetComponent<MeshRenderer>().enabled = false;
            MeshRenderer twoSlots = Meshed(Part(chunk, 6), "Grass").GetComponent<MeshRenderer>();
            // The second material slot is empty, so its submesh must not reach the combined mesh.
            twoSlots.sharedMaterials = new[] { twoSlots.sharedMaterial, null };
            Mesh twoParts = Object.Instantiate(mesh);
            // Submesh 1 reuses the vertices in reverse winding and belongs to the empty slot.
            twoParts.SetIndices(new[] { 0, 2, 1 }, MeshTopology.Triangles, 1);
            twoSlots.GetComponent<MeshFilter>().sharedMesh = twoParts;
            // a copy placed outside the chunk is combined with it too
            var outside = Add<ChunkContentPrefabInstantiator>(chunk, 4);
            outside.prefab = Meshed(Host.Prefab("grass"), "Grass");
            chunk.ModifyChunkContent(1, 7);
            // One frame passes before the combined objects are read.
            Host.Frame();

            // one object per material, in chunk space; originals lose their meshes
            Dictionary<string, float[]> combined = chunk.StaticMeshRenderersObjects().ToDictionary(
                go => go.GetComponent<MeshRenderer>().sharedMaterial.name,
                go => go.GetComponent<MeshFilter>().sharedMesh.vertices.Select(v => v.x).ToArray());
            // Rock merges the tagged part at x 1 (1, 1, 2) and the group child at x 2 (2, 2, 3).
            // The untagged part at x 5 is left out. Positions are relative to the chunk at x 10.
            Assert.Equal(new float[] { 1, 1, 2, 2, 2, 3 }, combined["Rock"]);
            // Grass merges the part at x 3, submesh 0 of the two-slot part at x 6, and the copy
            // placed at x 4, in that order.
            Assert.Equal(new float[] { 3, 3, 4, 6, 6, 7, 4, 4, 5 }, combined["Grass"]);
            // A combined original loses its renderer, while the disabled one at x 8 keeps it.
            Assert.True(rock.GetComponent<MeshRenderer>() == null);
            Assert.True(hidden.GetComponent<MeshRenderer>() != null);
        }
    }
}
