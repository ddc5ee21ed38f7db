/*
 * Picks step composers to run from a sample, usually Perlin noise at the instantiation position,
 * else a plain random draw; a step runs when the sample exceeds its over threshold. Chance rolls
 * for an empty result or a random sample are made under a forced INTERNALEXTERNAL seed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class TakeNoisePrefabComposer : PrefabComposer
    {
        public float noiseScaleX = 1;
        public float noiseScaleY = 1;
        public float noiseOffsetX = 0;
        public float noiseOffsetY = 0;
        /// <summary>
        /// If set, all steps below the sample run, not just the highest one passed.
        /// </summary>
        public bool activateAllStepsUntilBorder = false;
        public bool useYasZ = false;
        public float completeRandomProbability = 0;
        public float nothingProbability = 0;
        public List<StepElement> steps = new List<StepElement>();

        [System.Serializable]
        public class StepElement
        {
            /// <summary>
            /// Thresholds are expected ascending, since the scan stops at the first step not
            /// passed.
            /// </summary>
            public float over = 0;
            public PrefabComposer prefabComposer;

            [HideInInspector]
            public bool willBeActive;
        }

        protected override List<GameObject> OnGetPrefabs(Transform instantiationTransform)
        {
            float sample = 0;

            // nothing?
            if(nothingProbability > 0.001f)
            {
                // Forcing INTERNALEXTERNAL makes this roll depend only on seed and index, even
                // when the mode is RANDOM; the mode is then restored and the state reseeded.
                SeedType seedtype_original = seedtype;
                seedtype = SeedType.INTERNALEXTERNAL;
                ResetSeed();
                bool isNothing = false;
                if (Random.Range(0f, 1f) < nothingProbability)
                {
                    isNothing = true;
                }
                seedtype = seedtype_original;
                ResetSeed();

                if (isNothing)
                {
                    return new List<GameObject>();
                }
            }

            bool isCompleteRandom = false;
            if(completeRandomProbability > 0.001f)
            {
                SeedType seedtype_original = seedtype;
                seedtype = SeedType.INTERNALEXTERNAL;
                // Same reseed as the nothing roll, so both rolls see the same first draw: with
                // nothing 0.2 and complete random 0.5, a draw of 0.3 gives a random sample.
                ResetSeed();
                if (Random.Range(0f, 1f) < completeRandomProbability)
                {
                    isCompleteRandom = true;
                }
                seedtype = seedtype_original;
                ResetSeed();
            }

            if(isCompleteRandom)
            {
                sample = Random.Range(0f, 1f);
            }
            else
            {
                // The Range term shifts the noise row per seed, so equal positions differ between
                // seeds.
                sample = Mathf.PerlinNoise((noiseOffsetX - instantiationTransform.position.x) / noiseScaleX, (noiseOffsetY - (!useYasZ ? instantiationTransform.position.z : instantiationTransform.position.y)) / noiseScaleY + Random.Range(0, 100000f));
            }

            for(int i = 0; i < this.steps.Count; i++)
            {
                this.steps[i].willBeActive = false;
            }

            // Example: thresholds 0.2, 0.5, 0.8 and sample 0.6 activate steps 0 and 1 and set
            // lastActiveIndex 1; unless activateAllStepsUntilBorder, only step 1 then stays. A
            // sample not above 0.2 gives -1 and no step.
            int lastActiveIndex = this.steps.Count - 1;
            for (int i = 0; i < this.steps.Count; i++)
            {
                if (sample > this.steps[i].over)
                {
                    this.steps[i].willBeActive = true;
                }
                else
                {
                    lastActiveIndex = i - 1;
                    break;
                }
            }

            if (!activateAllStepsUntilBorder)
            {
                for(int i = 0; i < lastActiveIndex; i++)
                {
                    this.steps[i].willBeActive = false;
                }
            }

            List<GameObject> prefabs = new List<GameObject>();
            for (int i = 0; i < steps.Count; i++)
            {
                if(this.steps[i].willBeActive)
                {
                    if (this.steps[i].prefabComposer != null)
                    {
                        prefabs.AddRange(this.steps[i].prefabComposer.GetPrefabs(instantiationTransform, externalSeedIndex * 21 * (i + 1), externalSeed)); // again, assing index factor manually so all steps are treated as distinct
                    }
                }
            }
            return prefabs;
        }
    }
}
