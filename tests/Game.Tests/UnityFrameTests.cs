using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's frame: messages in Unity's order, coroutines and Destroy, driven by PlayerLoop.Step.
[Collection("Frame")]
public class UnityFrameTests
{
    private class Probe : MonoBehaviour
    {
        public readonly List<string> log = new List<string>();

        private void Awake() { log.Add("Awake"); }
        private void OnEnable() { log.Add("OnEnable"); }
        private void Start() { log.Add("Start"); }
        private void Update() { log.Add("Update"); }
        private void OnDisable() { log.Add("OnDisable"); }
        private void OnDestroy() { log.Add("OnDestroy"); }

        public IEnumerator WaitThenLog(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            log.Add("resumed");
        }
    }

    [Fact]
    public void AddComponentAwakesAtOnceAndStartsBeforeFirstUpdate()
    {
        var probe = new GameObject("probe").AddComponent<Probe>();
        Assert.Equal(new[] { "Awake", "OnEnable" }, probe.log);

        PlayerLoop.Step(0.25f);
        PlayerLoop.Step(0.25f);
        Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "Update" }, probe.log);
    }

    [Fact]
    public void InactiveObjectAwakesOnlyWhenActivated()
    {
        var go = new GameObject("asleep");
        go.SetActive(false);
        var probe = go.AddComponent<Probe>();
        PlayerLoop.Step(0.25f);
        Assert.Empty(probe.log);

        go.SetActive(true);
        Assert.Equal(new[] { "Awake", "OnEnable" }, probe.log);
        go.SetActive(false);
        Assert.Equal("OnDisable", probe.log[probe.log.Count - 1]);
    }

    [Fact]
    public void CoroutineResumesOnceItsSecondsHavePassed()
    {
        var probe = new GameObject("waiter").AddComponent<Probe>();
        probe.StartCoroutine(probe.WaitThenLog(0.5f));

        PlayerLoop.Step(0.25f);
        Assert.DoesNotContain("resumed", probe.log);
        PlayerLoop.Step(0.25f);
        Assert.Contains("resumed", probe.log);
    }

    [Fact]
    public void DestroyedObjectEqualsNullAfterTheFrame()
    {
        var go = new GameObject("doomed");
        var probe = go.AddComponent<Probe>();
        Object.Destroy(go);
        Assert.False(go == null);

        PlayerLoop.Step(0.25f);
        Assert.True(go == null);
        Assert.True(probe == null);
        Assert.False(go);
        Assert.Equal(new[] { "OnDisable", "OnDestroy" }, probe.log.GetRange(probe.log.Count - 2, 2));
    }
}
