/*
 * Checks small animation components, each on a bare object with no scene around it. It covers
 * sprite swapping intervals, a scale pulse, the ScaleUpDown flag combinations, a bouncing pointer
 * and a rising balloon. It also checks that the Unity Ads mediation factory returns the Android
 * client singleton.
 */
using System.Collections.Generic;
using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Mediation;
using UnityEngine;
using Xunit;
using static Host;

public class EffectTests : EngineTest
{
    [Fact]
    public void CharacterAnimSwitchesSpritesEveryTwoOrThreeSeconds()
    {
        var sprite = Make("Character").AddComponent<tk2dSprite>();
        sprite.gameObject.AddComponent<CharacterAnim>();
        var changes = new List<(double time, string name)>();
        // Each frame records a new entry only when spriteName differs from the last one recorded.
        // The list therefore holds the starting sprite and then one entry per switch, each with
        // its time.
        for (int i = 0; i < 60 * 60; i++)
        {
            Engine.Frame();
            if (changes.Count == 0 || changes[^1].name != sprite.spriteName) changes.Add((Engine.time, sprite.spriteName));
        }
        // More than 20 switches are required, so the timing loop below has many gaps to check.
        Assert.True(changes.Count > 20);
        // The loop starts at 1 because entry 0 is the starting sprite. Every gap to the previous
        // entry must be within 0.05 s of either 2 or 3.
        for (int i = 1; i < changes.Count; i++)
        {
            Assert.Contains(changes[i].name, new[] { "1", "2", "3", "4" });
            double wait = changes[i].time - changes[i - 1].time;
            Assert.True(System.Math.Abs(wait - 2) < 0.05 || System.Math.Abs(wait - 3) < 0.05, "waited " + wait);
        }
    }

    [Fact]
    public void ScaleToPulsesBetweenItsBounds()
    {
        var pulse = Make("Tool").AddComponent<ScaleTo>();
        pulse.ScaleDown = 0.5f;
        pulse.ScaleUp = 1f;
        pulse.Speed = 0.01f;
        // low starts at 1 and high at 0, so the first frame's scale replaces both.
        float low = 1f, high = 0f;
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            low = System.Math.Min(low, pulse.transform.localScale.y);
            high = System.Math.Max(high, pulse.transform.localScale.x);
        }
        // Over 120 frames the scale must reach both bounds within a few hundredths. The z scale is
        // expected to be 0.
        Assert.InRange(low, 0.49f, 0.52f);
        Assert.InRange(high, 0.99f, 1.02f);
        Assert.Equal(0f, pulse.transform.localScale.z);
    }

    /// <summary>
    /// The object starts at 1.5 with a target of 2 over 1 s. With ScaleByFlag it reaches 3 and
    /// returns to 1.5. With ScaleToOnceFlag it reaches 2 and stays there. With neither flag it
    /// reaches 2 and then returns to 1.5.
    /// </summary>
    [Theory]
    [InlineData(true, false, 3f, 1.5f)]
    [InlineData(false, true, 2f, 2f)]
    [InlineData(false, false, 2f, 1.5f)]
    public void ScaleUpDownFollowsItsFlags(bool by, bool once, float after1, float after2)
    {
        var go = Make("Balloon");
        go.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        var scale = go.AddComponent<ScaleUpDown>();
        scale.xScale = scale.yScale = 2f;
        scale.time = 1f;
        scale.ScaleByFlag = by;
        scale.ScaleToOnceFlag = once;
        Engine.Run(1.02f);
        Near(after1, go.transform.localScale.x);
        Near(after1, go.transform.localScale.y);
        Engine.Run(1f);
        Near(after2, go.transform.localScale.y);
    }

    [Fact]
    public void PointerBouncesAndBalloonRises()
    {
        var pointer = Make("Pointer", null, 1f, 2f).AddComponent<PointerScript>();
        var balloon = Make("Balloon", null, 1f, -6f).AddComponent<BaloonParticle>();
        // The pointer starts at x = 1, is about 1.3 at 0.32 s and is back near 1 by 0.62 s. The
        // balloon rises from y = -6 to about 25.8 by 3.32 s without moving on x.
        Engine.Run(0.32f);
        Near(1.3f, X(pointer));
        Engine.Run(0.3f);
        Near(1f, X(pointer));
        Engine.Run(2.7f);
        Near(25.8f, balloon.transform.position.y);
        Near(1f, X(balloon));
    }

    [Fact]
    public void UnityAdsFactoryGivesTheAndroidClient()
    {
        // Assert.Same requires the very same instance, not just an equal client.
        Assert.Same(UnityAdsClient.Instance, UnityAdsClientFactory.UnityAdsInstance());
    }
}
