// Stand-in for the Android-native plugin's preview-scene helpers (DefaultPreviewButton,
// SALevelLoader, PreviewScreenUtil, ScreenPosition): not the plugin, and not the real product.
// Only what the helper scripts at the src root use.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The nine screen anchors of ScreenPlacementExtension.</summary>
public enum ScreenPosition
{
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}

/// <summary>A preview button; SAOnClickAction listens to its ActionClick.</summary>
public class DefaultPreviewButton : MonoBehaviour
{
    public event Action ActionClick;

    /// <summary>A tap on the button (the host's or a test's part).</summary>
    public void Click() => ActionClick?.Invoke();
}

/// <summary>Loads scenes by name.</summary>
public class SALevelLoader : SA_Singleton<SALevelLoader>
{
    public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}

public static class PreviewScreenUtil
{
    /// <summary>
    /// The object's screen rectangle in pixels, taking the object as one world unit scaled by its
    /// lossyScale, centred on its position, seen through Camera.main (orthographic: Screen.height
    /// pixels span 2 * orthographicSize units). Without a main camera one unit is one pixel.
    /// </summary>
    public static Rect getObjectBounds(GameObject go)
    {
        Transform t = go.transform;
        Vector3 centre = t.position;
        Vector3 scale = t.lossyScale;

        float pixelsPerUnit = 1f;
        Camera camera = Camera.main;
        if (camera != null)
        {
            if (camera.orthographicSize > 0f)
                pixelsPerUnit = Screen.height / (2f * camera.orthographicSize);
            centre = centre - camera.transform.position;
        }

        float width = Mathf.Abs(scale.x) * pixelsPerUnit;
        float height = Mathf.Abs(scale.y) * pixelsPerUnit;
        float x = Screen.width / 2f + centre.x * pixelsPerUnit - width / 2f;
        float y = Screen.height / 2f + centre.y * pixelsPerUnit - height / 2f;
        return new Rect(x, y, width, height);
    }
}
