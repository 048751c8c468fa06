/*
 * Checks that patch config text is parsed by ZpAssetManager's private DelegateConfig and read back
 * from its private m_Config through reflection. DownloadConfig writes the file, pumps engine
 * frames until the download callback runs, then returns the stored dictionary.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SdkTests
    {
        // The patch config download: DownloadStringFromURL hands the text to DelegateConfig, which
        // parses it with MiniJSON into m_Config, as CoroutinePatchConfig joins them.
        static IDictionary DownloadConfig(string text)
        {
            string path = Path.Combine(Application.persistentDataPath, "_config_Android.txt");
            File.WriteAllText(path, text);
            ZpAssetManager assetManager = new GameObject("AssetManager").AddComponent<ZpAssetManager>();
            // DelegateConfig is not public, so it is bound to this instance by name.
            ZpAssetManager.WWWDownloadStringDelegate delegateConfig = (ZpAssetManager.WWWDownloadStringDelegate)Delegate.CreateDelegate(
                typeof(ZpAssetManager.WWWDownloadStringDelegate), assetManager, "DelegateConfig");
            bool done = false;
            assetManager.StartCoroutine(assetManager.DownloadStringFromURL("file://" + path, 0, (success, result, serverTime) =>
            {
                delegateConfig(success, result, serverTime);
                done = true;
            }));
            // The coroutine advances only as frames run, so up to 100 are pumped, stopping once
            // the callback sets done.
            for (int frame = 0; frame < 100 && !done; ++frame)
            {
                EngineHost.Frame();
            }
            Assert.True(done);
            return (IDictionary)typeof(ZpAssetManager).GetField("m_Config", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(assetManager);
        }

        [Fact]
        public void PatchConfigIsReadWithItsUseDomainAndPortAndBadTextLeavesNoConfig()
        {
            EngineHost.Reset();
            // The text starts with a byte-order mark, and the asserts below expect it to parse
            // anyway.
            IDictionary config = DownloadConfig("\uFEFF{ \"use\": 0, \"domain\": \"127.0.0.1\", \"port\": 7000 }");

            // Numbers come back boxed as Int64, so the cast and the 0L literal must match that
            // type.
            Assert.Equal(0L, (Int64)config["use"]);
            string address = string.Empty;
            Int64 port = 0;
            ZpUtility.ParseDict(config, "domain", ref address);
            ZpUtility.ParseDict(config, "port", ref port);
            Assert.Equal("127.0.0.1", address);
            Assert.Equal(7000L, port);

            EngineHost.Reset();
            // Text that is not JSON must leave m_Config null.
            Assert.Null(DownloadConfig("use=0"));
        }
    }
}
