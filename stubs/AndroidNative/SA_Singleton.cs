// Stand-in for the Android-native plugin (its SA_Singleton base): not the plugin, and not the real
// product. Keeps one instance of T on its own GameObject that survives scene loads.
using UnityEngine;

/// <summary>Gives one kept instance of T, created on first use and again if it was destroyed.</summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    private static T kept;

    public static T Instance
    {
        get
        {
            if ((Object)kept == null)
            {
                GameObject holder = new GameObject(typeof(T).Name);
                Object.DontDestroyOnLoad(holder);
                kept = holder.AddComponent<T>();
            }
            return kept;
        }
    }

    /// <summary>The same as <see cref="Instance"/>.</summary>
    public static T instance
    {
        get { return Instance; }
    }
}
