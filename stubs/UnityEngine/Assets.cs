/*
 * Stand-in for the Unity engine's assets and their loading (UnityEngine): Resources, AssetBundle
 * and its requests, Sprite, Texture2D, AudioClip, Material and RuntimeAnimatorController. No art is
 * read: each asset asked for is a blank placeholder named after the path asked (a prefab is a
 * blank-filled object named after the file, holding the script of that name where there is one and
 * the children the player's BuildPrefab gives it), the same object for the same path and type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>A blank clip lasts one second.</summary>
        public float length { get; internal set; } = 1f;
    }

    /// <summary>Nothing is drawn, so the shader values set are not kept.</summary>
    public class Material : Object
    {
        public Material() { }

        public Material(Material source) { name = source.name; }

        public void SetFloat(string name, float value) { }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    internal static class Placeholders
    {
        /// <summary>A blank asset of that type, or of the type the path's extension tells.</summary>
        internal static Object Make(Type type, string path)
        {
            if (type == typeof(Object) || type.IsAbstract)
                type = ByExtension(path);
            if (type == typeof(GameObject))
            {
                string name = Path.GetFileNameWithoutExtension(path);
                var prefab = new GameObject(name, true, false) { BlankFilled = true };
                Type script = typeof(Placeholders).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (script != null)
                    prefab.AddComponent(script);
                Resources.BuildPrefab?.Invoke(prefab);
                return prefab;
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path;
            return asset;
        }

        internal static Type ByExtension(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".prefab": return typeof(GameObject);
                case ".mp3":
                case ".wav":
                case ".ogg": return typeof(AudioClip);
                case ".png":
                case ".jpg": return typeof(Sprite);
                case ".mat": return typeof(Material);
                case ".controller": return typeof(RuntimeAnimatorController);
                default: return typeof(Object);
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Stand-in only: gives a prefab placeholder the children its file holds where a page
        /// needs them (set by the runner).
        /// </summary>
        public static Action<GameObject> BuildPrefab;

        private static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!s_Loaded.TryGetValue((path, systemTypeInstance), out Object asset) || asset == null)
                s_Loaded[(path, systemTypeInstance)] = asset = Placeholders.Make(systemTypeInstance, path);
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    /// <summary>A bundle whatever the file; each asset in it is a blank placeholder.</summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<(string, Type), Object> m_Loaded = new Dictionary<(string, Type), Object>();

        /// <summary>The request finishes after three frames, its progress rising each frame.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest(new AssetBundle { name = Path.GetFileName(path) });
            EngineLoop.s_Operations.Add(request);
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public Object LoadAsset(string name, Type type)
        {
            if (type == typeof(Object) && Placeholders.ByExtension(name) == typeof(Object) && IsAudioBundle())
                type = typeof(AudioClip);
            if (!m_Loaded.TryGetValue((name, type), out Object asset) || asset == null)
                m_Loaded[(name, type)] = asset = Placeholders.Make(type, name);
            return asset;
        }

        private bool IsAudioBundle()
        {
            string n = name.ToLowerInvariant();
            return n.Contains("voice") || n.Contains("sound") || n.Contains("audio") || n.Contains("speak") || n.Contains("music");
        }

        /// <summary>The request finishes on the next frame.</summary>
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            var request = new AssetBundleRequest(LoadAsset(name));
            EngineLoop.s_Operations.Add(request);
            return request;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle m_Bundle;
        private int m_Frames;

        internal AssetBundleCreateRequest(AssetBundle bundle) { m_Bundle = bundle; }

        public AssetBundle assetBundle { get { return isDone ? m_Bundle : null; } }

        internal override void Tick()
        {
            m_Frames++;
            progress = Math.Min(1f, m_Frames / 3f);
            isDone = m_Frames >= 3;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object m_Asset;

        internal AssetBundleRequest(Object asset) { m_Asset = asset; }

        public Object asset { get { return isDone ? m_Asset : null; } }
    }
}
