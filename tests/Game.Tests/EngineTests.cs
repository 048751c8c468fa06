using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The engine stand-in's frame loop, driving the game's own components.
    public class EngineTests
    {
        [Fact]
        public void DelayedDestroyRemovesItsObjectAfterTheDelay()
        {
            EngineHost.Reset();
            GameObject go = new GameObject("effect");
            go.AddComponent<ZpDelayedDestroy>().m_DelayTime = 1f;

            EngineHost.Run(29);
            Assert.True(go != null);
            EngineHost.Run(2);
            Assert.True(go == null);
        }

        [Fact]
        public void StopCoroutineByNameCancelsTheDelayedDestroy()
        {
            EngineHost.Reset();
            GameObject go = new GameObject("effect");
            ZpDelayedDestroy delayed = go.AddComponent<ZpDelayedDestroy>();
            delayed.m_DelayTime = 0.5f;

            EngineHost.Frame();
            delayed.StopCoroutine("CoroutineDestroy");
            EngineHost.Run(60);
            Assert.True(go != null);
        }

        [Fact]
        public void SceneChangeKeepsOnlyDontDestroyOnLoadObjects()
        {
            EngineHost.Reset();
            GameObject kept = null, dropped = null;
            EngineHost.Scenes["A"] = () =>
            {
                kept = new GameObject("kept");
                Object.DontDestroyOnLoad(kept.AddComponent<ZpSetCamera>());
                dropped = new GameObject("dropped");
            };
            EngineHost.Scenes["B"] = () => new GameObject("inB");

            Application.LoadLevelAsync("A");
            EngineHost.Frame();
            AsyncOperation op = Application.LoadLevelAsync("B");
            EngineHost.Frame();

            Assert.True(op.isDone);
            Assert.Equal("B", Application.loadedLevelName);
            Assert.True(kept != null);
            Assert.True(dropped == null);
            Assert.NotNull(GameObject.Find("inB"));
        }

        [Fact]
        public void SendMessageReachesAPrivateMethod()
        {
            EngineHost.Reset();
            GameObject go = new GameObject("mesh");
            ZpCullingCheck check = go.AddComponent<ZpCullingCheck>();
            check.m_CullingObj = go.AddComponent<ZpCullingObj>();

            go.SendMessage("OnBecameVisible");
            Assert.True(check.m_CullingObj.IsVisible);
        }

        [Fact]
        public void InstantiateCopiesTheTreeAndRepointsInnerReferences()
        {
            EngineHost.Reset();
            GameObject root = new GameObject("root");
            GameObject child = new GameObject("child");
            child.transform.parent = root.transform;
            child.transform.localPosition = new Vector3(1f, 2f, 3f);
            ZpCullingCheck check = root.AddComponent<ZpCullingCheck>();
            check.m_CullingObj = child.AddComponent<ZpCullingObj>();
            root.AddComponent<ZpDelayedDestroy>().m_DelayTime = 7f;

            GameObject copy = (GameObject)Object.Instantiate(root, new Vector3(10f, 0f, 0f), Quaternion.identity);
            copy.SendMessage("OnBecameVisible");

            Transform copyChild = copy.transform.Find("child");
            Assert.Equal(new Vector3(11f, 2f, 3f), copyChild.position);
            Assert.Same(copyChild.GetComponent<ZpCullingObj>(), copy.GetComponent<ZpCullingCheck>().m_CullingObj);
            Assert.True(copy.GetComponent<ZpCullingCheck>().m_CullingObj.IsVisible);
            Assert.False(check.m_CullingObj.IsVisible);
            Assert.Equal(7f, copy.GetComponent<ZpDelayedDestroy>().m_DelayTime);
            Assert.NotNull(copy.GetComponent<MeshRenderer>());
        }
    }
}
