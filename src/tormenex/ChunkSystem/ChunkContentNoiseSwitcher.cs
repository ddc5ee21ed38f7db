using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
public class ChunkContentNoiseSwitcher : ChunkContentModifier
{
    /// <summary>
    /// A element of a step. Can activate a gameobject etc...
    /// </summary>
    [System.Serializable]
    public class StepElement
    {
        /// <summary>
        /// Over which noise-value should the activate be done?
        /// </summary>
        public float over;

        /// <summary>
        /// The gameobject that will be activated/destroyed
        /// </summary>
        public GameObject activate;

        /// <summary>
        /// Temporary variable
        /// </summary>
        [HideInInspector]
        public bool willBeActive = false;
    }

    /// <summary>
    /// A step that has elements
    /// </summary>
    public List<StepElement> steps = new List<StepElement>();
    public float noiseScaleX = 1f;
    public float noiseScaleY = 1f;
    public float noiseOffsetX = 0f;
    public float noiseOffsetY = 0f;

    /// <summary>
    /// If this is true, all steps that are below the next step, will be activtaed to
    /// </summary>
    public bool activateAllStepsUntilBorder = false;

    public bool useYasZ = false;

    /// <summary>
    /// The chance that a complete random value will be used
    /// </summary>
    public float completeRandomProbability = 0f;

    public override void OnModifyChunkContent(Chunk chunk)
    {
        float value = 0f;

        bool completeRandomLocalUsed = false;
        // The random draw happens under the INTERNALEXTERNAL seed. The original seed type is then
        // restored and reseeded, so the noise path sees the same sequence either way.
        if (this.completeRandomProbability > 0.005f)
        {
            SeedType oldSeedType = this.seedtype;
            this.seedtype = SeedType.INTERNALEXTERNAL;
            this.ResetSeed();
            if (Random.Range(0f, 1f) < this.completeRandomProbability)
                completeRandomLocalUsed = true;
            this.seedtype = oldSeedType;
            this.ResetSeed();
        }

        if (completeRandomLocalUsed)
            value = Random.Range(0f, 1f);
        else
            value = Mathf.PerlinNoise(
            (noiseOffsetX - this.transform.position.x) / this.noiseScaleX,
                (noiseOffsetY - (this.useYasZ ? this.transform.position.y : this.transform.position.z)) 
                    / this.noiseScaleY +
                    Random.Range(0f, 100000f));

        for (int i = 0; i < steps.Count; i++)
        {
            steps[i].willBeActive = false;
        }

        // lastIndex ends as the last step whose threshold was passed, or -1 if none was. The
        // thresholds are expected to rise, because the scan stops at the first one that fails.
        int lastIndex = steps.Count - 1;
        for (int i = 0; i < steps.Count; i++)
        {
            if (value > steps[i].over)
                steps[i].willBeActive = true;
            else
            {
                lastIndex = i-1;
                break;
            }
        }

        // Keeps only the highest step passed. For example, with thresholds 0.2, 0.5 and 0.8 and a
        // value of 0.6, only step 1 stays.
        if (!this.activateAllStepsUntilBorder)
        {
            for (int i = 0; i < lastIndex; i++)
            {
                steps[i].willBeActive = false;
            }
        }

        for (int i = 0; i < steps.Count; i++)
        {
            steps[i].activate.SetActive(steps[i].willBeActive);

            if (steps[i].willBeActive)
            {
                steps[i].activate.SetActive(true);
                this.ApplySubContentModifiers(steps[i].activate, true); // apply this modfier too!
            }
            else
            {
                // Steps that are not kept are destroyed, not just hidden. The step's activate
                // becomes null and cannot be reused.
                GameObject.DestroyImmediate(steps[i].activate);
            }
        }
    }

}
}
