/*
 * Moves a chunk along one axis by a chosen function of its coordinate on another axis, either
 * adding the result or multiplying that axis by it. The input axis is read from the chunk's
 * current position, so earlier modifiers in a chain change what this one sees.
 */
using UnityEngine;

namespace tormenex.ChunkSystem
{
    /// <summary>
    /// Utilizza una funzione matematica per calcolare la posizione del chunk.
    /// </summary>
    public class ChunkPositionFunctionModifier : ChunkTransformModifier
    {
        public enum Function
        {
            LINEAR,
            QUAD,
            EXP,
            SIN,
            COS,
            SINQUAD,
            COSQUAD,
            GAUSSIAN,
            PERLINNOISE,
            CUSTOM
        }

        public enum ModifyMode
        {
            ADD,
            MULTIPLY
        }

        public enum BasedOnDirection
        {
            X,
            Y,
            Z
        }

        /// <summary>
        /// Axis whose current coordinate is fed to the function.
        /// </summary>
        public BasedOnDirection basedOnDirection;
        public float Xoffset;
        public float Xscale = 1;
        public float Yoffset;
        public float Yscale = 1;
        public Function function;
        public AnimationCurve customFunction;
        /// <summary>
        /// Axis the result is written to; it reuses the input axis enum.
        /// </summary>
        public BasedOnDirection targetDirection = BasedOnDirection.Y;
        public ModifyMode modifyMode;
        public bool repeat;
        /// <summary>
        /// Length of the repeating window when repeat is set; Awake replaces values of zero or
        /// below with 1.
        /// </summary>
        public float repeatPeriod = 1;

        private float f(float x)
        {
            switch (this.function) {
                case Function.LINEAR:
                    return x;
                case Function.QUAD:
                    return x * x;
                case Function.EXP:
                    return Mathf.Exp(x);
                case Function.SIN:
                    return Mathf.Sin(x);
                case Function.COS:
                    return Mathf.Cos(x);
                case Function.SINQUAD:
                    return Mathf.Pow(Mathf.Sin(x), 2);
                case Function.COSQUAD:
                    return Mathf.Pow(Mathf.Cos(x), 2);
                case Function.GAUSSIAN:
                    // Standard normal density, peaking near 0.399 at x 0.
                    return (1f / Mathf.Sqrt(Mathf.PI * 2)) * Mathf.Exp(-0.5f * x * x);
                case Function.PERLINNOISE:
                    // Each call samples a fresh random row of noise, so the value depends on the
                    // random state and not only on x.
                    return Mathf.PerlinNoise(x, Random.Range(0, 100000f));
                case Function.CUSTOM:
                    return customFunction.Evaluate(x);
                default:
                    return x;
            }
        }

        public override void OnModifyChunkTransform(Chunk chunk)
        {
            float position = 0;
            if (this.basedOnDirection == BasedOnDirection.X)
            {
                position = chunk.transform.position.x;
            }
            else if (this.basedOnDirection == BasedOnDirection.Y)
            {
                position = chunk.transform.position.y;
            }
            else if (this.basedOnDirection == BasedOnDirection.Z)
            {
                position = chunk.transform.position.z;
            }

            if (repeat)
            {
                // Wraps the input into 0 up to repeatPeriod, e.g. 5.5 with period 2 becomes 1.5,
                // tiling the function.
                position = Mathf.Repeat(position, repeatPeriod);
            }

            // Example: Xoffset 0, Xscale 2, QUAD, Yscale 3, Yoffset 1 and input 4 give (4/2)^2 * 3
            // + 1 = 13.
            float newPosition = ((f((position - Xoffset) / Xscale) * Yscale) + Yoffset);

            Vector3 newVector = new Vector3(
                this.targetDirection == BasedOnDirection.X ? newPosition : 0,
                this.targetDirection == BasedOnDirection.Y ? newPosition : 0,
                this.targetDirection == BasedOnDirection.Z ? newPosition : 0
                );

            if (this.modifyMode == ModifyMode.ADD)
            {
                // Adding leaves the other two axes unchanged, as their vector parts are 0.
                chunk.transform.position += newVector;
            }
            else
            { // moltiplica
                // Multiplying scales only the target axis; in the example above a y of 2 becomes
                // 26.
                Vector3 chunkPos = chunk.transform.position;
                chunkPos.x *= this.targetDirection == BasedOnDirection.X ? newVector.x : 1f;
                chunkPos.y *= this.targetDirection == BasedOnDirection.Y ? newVector.y : 1f;
                chunkPos.z *= this.targetDirection == BasedOnDirection.Z ? newVector.z : 1f;
                chunk.transform.position = chunkPos;
            }
        }

        private void Awake()
        {
            if (this.repeatPeriod <= 0f)
            {
                this.repeatPeriod = 1f;
            }
        }
    }
}
