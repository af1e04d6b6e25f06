// Stand-in for Zenject: only the members this project calls, binding and injecting by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject;

public class InjectAttribute : Attribute
{
    public object Id;
}

public abstract class MonoInstaller : MonoBehaviour
{
    protected internal DiContainer Container;
    public abstract void InstallBindings();
}

public class DiContainer
{
    readonly Dictionary<(Type, object), Func<object>> _bindings = new();

    public Binder<T> Bind<T>() => new(this);

    public void Install(MonoInstaller installer)
    {
        installer.Container = this;
        installer.InstallBindings();
    }

    public void Inject(object target)
    {
        // Only [Inject] methods are called here; Zenject also fills [Inject] fields and
        // properties.
        foreach (var method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (method.IsDefined(typeof(InjectAttribute))) method.Invoke(target, Resolve(method));
    }

    internal void Add(Type type, object id, Func<object> get) => _bindings[(type, id)] = get;

    internal object Create(Type type)
    {
        var constructor = type.GetConstructors().First(c => c.IsDefined(typeof(InjectAttribute)));
        return constructor.Invoke(Resolve(constructor));
    }

    object[] Resolve(MethodBase method) =>
        method.GetParameters().Select(p => _bindings[(p.ParameterType, p.GetCustomAttribute<InjectAttribute>()?.Id)]()).ToArray();
}

public class Binder<T>
{
    readonly DiContainer _container;
    object _id;

    internal Binder(DiContainer container) => _container = container;

    public Binder<T> WithId(object id)
    {
        _id = id;
        return this;
    }

    public void FromInstance(T instance) => _container.Add(typeof(T), _id, () => instance);

    public void AsSingle()
    {
        object single = null;
        _container.Add(typeof(T), _id, () => single ??= _container.Create(typeof(T)));
    }
}
