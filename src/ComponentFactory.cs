using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One registered component per type, found by type.
/// </summary>
public static class ComponentFactory
{
    static Dictionary<Type, Component> components = new Dictionary<Type, Component>();

    public static void Register(Component component)
    {
        components[component.GetType()] = component;
    }

    public static T Get<T>() where T : Component
    {
        return (T)components[typeof(T)];
    }
}
