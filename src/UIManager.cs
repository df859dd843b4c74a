using UnityEngine;

/// <summary>
/// Builds UI views. The view is the file Resources/Prefabs/&lt;type name of T&gt;; the copy is put
/// under parent, named by name, and its T is returned.
/// </summary>
public static class UIManager
{
    public static T Create<T>(GameObject parent, string name, string layerName = "", bool worldPositionStays = false) where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/" + typeof(T).Name);
        GameObject obj = Object.Instantiate(prefab, parent.transform, worldPositionStays);
        obj.name = name;
        return obj.GetComponent<T>();
    }
}
