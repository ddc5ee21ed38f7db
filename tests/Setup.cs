using UnityEngine;
using Xunit;

// The stand-in engine is one global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty scene.
    /// </summary>
    public abstract class SceneTest
    {
        protected SceneTest()
        {
            Host.Clear();
        }
    }
}
