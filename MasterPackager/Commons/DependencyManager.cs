/*
 * Keeps the registered objects in one locked list and returns them by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MasterPackager.Commons
{
    /// <summary>
    /// Holds the objects that the program's start registers; Find gives the one of a type.
    /// </summary>
    public static class DependencyManager
    {
        private static readonly List<object> Instances = new List<object>();

        public static void Register(object instance)
        {
            lock (Instances)
            {
                // A new object replaces any object of exactly the same type; objects of a derived
                // type stay beside their base.
                Instances.RemoveAll(i => i.GetType() == instance.GetType());
                Instances.Add(instance);
            }
        }

        public static T Find<T>()
        {
            lock (Instances)
            {
                // Matches by assignability, so Find of an interface gives the last registered
                // implementer; finding none throws.
                var instance = Instances.OfType<T>().LastOrDefault();
                if (instance == null)
                {
                    throw new InvalidOperationException($"No {typeof(T).Name} is registered");
                }

                return instance;
            }
        }
    }
}
