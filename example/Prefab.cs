using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds prefabs as the Unity editor would hold them: an inactive tree of objects whose
/// serialized fields point at its children, registered with Resources under the root's name.
/// </summary>
public static class Prefab
{
    const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    public static void Set(object component, string field, object value)
    {
        for (var type = component.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, InstanceFields);
            if (info != null)
            {
                info.SetValue(component, value);
                return;
            }
        }
        throw new ArgumentException(component.GetType().Name + " has no field " + field);
    }

    /// <summary>
    /// Gives every null serialized field of the game's components under root a blank stand-in:
    /// a child named after the field holding a component of the field's type, a plain child for a
    /// GameObject, a placeholder for a Sprite or AudioClip, an empty array for a null array.
    /// Components added this way are filled too (not again for a type already filled above them).
    /// </summary>
    public static void Fill(GameObject root)
    {
        foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            Fill(behaviour, new HashSet<Type>());
        }
    }

    public static void Register(GameObject root)
    {
        Resources.Register(root.name, root);
        root.SetActive(true);
    }


    static void Fill(MonoBehaviour behaviour, HashSet<Type> above)
    {
        var engine = typeof(GameObject).Assembly;
        if (behaviour.GetType().Assembly == engine || !above.Add(behaviour.GetType()))
        {
            return;
        }
        for (var type = behaviour.GetType(); type != null && type.Assembly != engine; type = type.BaseType)
        {
            foreach (var field in type.GetFields(InstanceFields))
            {
                if (!IsSerialized(field) || field.GetValue(behaviour) != null)
                {
                    continue;
                }
                var value = Blank(behaviour.gameObject, field.Name, field.FieldType, above);
                if (value != null)
                {
                    field.SetValue(behaviour, value);
                }
            }
        }
        above.Remove(behaviour.GetType());
    }

    static bool IsSerialized(FieldInfo field)
    {
        if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
        {
            return false;
        }
        return field.IsPublic || field.IsDefined(typeof(SerializeField));
    }

    static object Blank(GameObject owner, string name, Type type, HashSet<Type> above)
    {
        if (type.IsArray)
        {
            return Array.CreateInstance(type.GetElementType(), 0);
        }
        if (type == typeof(Sprite))
        {
            return Resources.Load<Sprite>(name);
        }
        if (type == typeof(AudioClip))
        {
            return Resources.Load<AudioClip>(name);
        }
        if (type == typeof(GameObject))
        {
            return Child(owner, name);
        }
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
        {
            return null;
        }
        var child = Child(owner, name);
        var component = child.GetComponent(type);
        if (component == null)
        {
            component = child.AddComponent(type);
        }
        if (component is MonoBehaviour behaviour)
        {
            Fill(behaviour, above);
        }
        return component;
    }
}
