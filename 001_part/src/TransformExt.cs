using UnityEngine;

public static class TransformExt
{
    /// <summary>
    /// Builds a slash-separated path from the root down, e.g. "Canvas/Panel/Button".
    /// </summary>
    public static string GetHierarchyPath(this Transform t)
    {
        string path = t.name;
        while (t.parent != null)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }
}
