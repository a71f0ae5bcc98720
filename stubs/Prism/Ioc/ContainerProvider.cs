// Stand-in for Prism's container: holds one registered instance per type.
using System;
using System.Collections.Generic;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        T Resolve<T>();
    }

    public class ContainerProvider : IContainerProvider
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void RegisterInstance<T>(T instance)
        {
            instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            // Any unregistered type throws here; Prism's containers can also build unregistered
            // concrete classes.
            if (!instances.TryGetValue(typeof(T), out var instance))
            {
                throw new InvalidOperationException(typeof(T).FullName + " is not registered.");
            }
            return (T)instance;
        }
    }
}
