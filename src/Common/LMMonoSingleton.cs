using UnityEngine;

/// <summary>
/// One object per manager type: GetInstance finds the scene's object holding T, or creates a
/// GameObject named after T with it. The cached instance is checked again on every call, so a
/// destroyed one is replaced.
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T mInstance;

    public static T GetInstance()
    {
        if (GetInstanceWithoutCreate() == null)
        {
            mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
        }
        return mInstance;
    }

    public static T GetInstanceWithoutCreate()
    {
        if (mInstance == null)
        {
            mInstance = FindObjectOfType<T>();
        }
        return mInstance;
    }
}
