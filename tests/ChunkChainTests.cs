using System.Collections.Generic;
using System.Linq;
using tormenex.ChunkSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ChunkChainTests : SceneTest
    {
        static Transform Child(GameObject parent, string name, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go.transform;
        }

        /// <summary>
        /// A chunk 4 wide that rises 1, with a path point and a decoration its content modifier
        /// scales at random.
        /// </summary>
        static Chunk ChunkPrefab(GameObject go)
        {
            Chunk chunk = go.AddComponent<Chunk>();
            chunk.beforeAnchor = Child(go, "before", new Vector3(-2, 0, 0));
            chunk.nextAnchor = Child(go, "next", new Vector3(2, 1, 0));
            chunk.pathPoints.Add(Child(go, "path", new Vector3(0, 0.5f, 0)).gameObject);
            ChunkContentScaleRandomizer scaler = Child(go, "deco", Vector3.up).gameObject.AddComponent<ChunkContentScaleRandomizer>();
            scaler.factorBetween = 0.5f;
            scaler.and = 2f;
            return chunk;
        }

        static ChunkChainController Chain(int seed)
        {
            ChunkChainController controller = null;
            Host.Build(() =>
            {
                SimpleChunkListGenerator generator = new GameObject("generator").AddComponent<SimpleChunkListGenerator>();
                Chunk a = ChunkPrefab(Host.Prefab("A"));
                Chunk b = ChunkPrefab(Host.Prefab("B"));
                // a part of A that turns by the path's slope
                Child(a.gameObject, "slope", Vector3.right).gameObject.AddComponent<ChunkContentSlopeRotator>().rotationAmount = 1;
                generator.chunkList.AddRange(new[] { a, b, a, b, a, b, a, b });

                ChunkChainer chainer = new GameObject("chainer").AddComponent<ChunkChainer>();
                chainer.chunkListGenerator = generator;
                chainer.initChunk = ChunkPrefab(new GameObject("init"));
                var jitter = new GameObject("jitter").AddComponent<ChunkTransformRandomModifier>();
                jitter.posRandom = new Vector3(0, 0, 1);
                chainer.chunkTransformModifier = jitter;

                controller = new GameObject("controller").AddComponent<ChunkChainController>();
                controller.chunkChains.Add(chainer);
                controller.externalSeed = seed;
                controller.areaSize = 5;
                controller.areaCount = 2;
            });
            controller.StartChunkChains();
            return controller;
        }

        static Chunk[] Placed()
        {
            return Object.FindObjectsOfType<Chunk>();
        }

        static float[] DecoScales()
        {
            return Placed().Select(c => c.transform.Find("deco").localScale.x).ToArray();
        }

        [Fact]
        public void StartChunkChainsPlacesModifiedCopiesEndToEndAndRepeatsForTheSameSeed()
        {
            ChunkChainController controller = Chain(1234);
            Chunk[] chunks = Placed();

            // init reaches x 2, the copies 6, 10 and 14: placing stops past areaSize * areaCount.
            Assert.Equal(4, chunks.Length);
            for (int i = 1; i < chunks.Length; i++)
                Assert.Equal(chunks[i - 1].nextAnchor.position, chunks[i].beforeAnchor.position);
            Assert.Equal(new Vector3(14, 4, 0), chunks[3].nextAnchor.position);
            Assert.StartsWith("A", chunks[1].name);

            // every chunk but the last has had its content modified
            float[] scales = DecoScales();
            Assert.All(scales.Take(3), s => Assert.NotEqual(1f, s));
            Assert.Equal(1f, scales[3]);
            // the content is modified on the path through its successor: the first copy's part
            // reads a rise of 1 over the 10 units around it and turns by atan 0.1
            Assert.Equal(5.711f, chunks[1].transform.Find("slope").eulerAngles.z, 3);
            float firstZ = chunks[1].transform.position.z;

            // the path runs through the copies' path points
            InterpolatedPathX path = controller.chunkChains[0].GetInterpolatedPath();
            Assert.Equal(1.75f, path.GetInterpoationAt(5).y, 3);

            // the bounds span the anchors
            Assert.Equal(new Rect(-3, -2, 18, 7), controller.chunkChains[0].GetBoundsByPath(1, 2));

            // OnReset destroys all but initChunk at the frame's end; the chain then starts over
            controller.OnReset(true);
            Host.Frame();
            Assert.Equal("init", Assert.Single(Placed()).name);
            controller.StartChunkChains();
            Assert.Equal(new Vector3(14, 4, 0), Placed()[3].nextAnchor.position);

            Host.Clear();
            Chain(1234);
            Assert.Equal(scales, DecoScales());
            Host.Clear();
            Chain(99);
            Assert.NotEqual(scales, DecoScales());
            // the first copy's jitter follows the seed too
            Assert.NotEqual(firstZ, Placed()[1].transform.position.z);
        }
    }
}
