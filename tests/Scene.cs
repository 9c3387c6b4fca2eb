using UnityEngine;
using Xunit;

// The event hub and the singletons are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, as a scene load leaves it.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        AudioSource.played.Clear();
    }
}
