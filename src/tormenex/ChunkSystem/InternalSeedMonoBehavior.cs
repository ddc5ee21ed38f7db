/*
 * Holds seed state for chunk system parts: SetSeed stores the caller's seed and a scaled index,
 * and ResetSeed turns them into Unity's global random seed by the chosen mode.
 */
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public abstract class InternalSeedMonoBehavior : MonoBehaviour
    {
        public enum SeedType
        {
            INTERNALEXTERNAL,
            EXTERNALONLY,
            RANDOM
        }

        protected int externalSeedIndex = 1;
        protected int externalSeed = 999;

        protected int seed;
        System.Random systemRandom;

        public SeedType seedtype;
        protected void SetSeed(int externalSeedIndex, int seedIndexFactor, int externalSeed)
        {
            this.externalSeed = externalSeed;
            this.externalSeedIndex = externalSeedIndex * seedIndexFactor;
            ResetSeed();
        }

        protected void ResetSeed()
        {
            if (this.seedtype == SeedType.INTERNALEXTERNAL)
            {
                // Seed is the product, e.g. 999 times index 66 gives 65934.
                this.seed = this.externalSeed * this.externalSeedIndex;
            }
            else if (this.seedtype == SeedType.RANDOM)
            {
                this.systemRandom = new System.Random();
                // An unseeded System.Random makes each reset differ between runs.
                this.seed = systemRandom.Next(6530000) * (this.externalSeed * this.externalSeedIndex);
            }
            else
            {
                // EXTERNALONLY ignores the index, so parts sharing an external seed start from the
                // same state.
                this.seed = this.externalSeed;
            }
            Random.InitState(this.seed);
        }
    }

}
