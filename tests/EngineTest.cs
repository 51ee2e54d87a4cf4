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

    protected static void SetAlpha(GameObject go, float a) => go.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, a);

    protected static GameObject Child(GameObject go, int i) => go.transform.GetChild(i).gameObject;

    protected static float X(Component c) => c.transform.position.x;

    protected static float Fill(GameObject bar) => bar.transform.GetChild(0).localScale.y;

    /// <summary>Patients or tattoos, one hidden child each, each with a tattoo sprite at child 0.</summary>
    protected static GameObject Patients(string name, float alpha = 1f)
    {
        var all = Host.Make(name);
        for (int i = 0; i < 6; i++) Host.Sprite("Tattoo", Host.Make("Patient" + i, all, active: false), 0f, 0f, alpha);
        return all;
    }
}
