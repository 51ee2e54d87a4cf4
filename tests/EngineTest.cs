using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.02f);

    protected static float Alpha(GameObject go) => go.GetComponent<tk2dSprite>().color.a;
}
