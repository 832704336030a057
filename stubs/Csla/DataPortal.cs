// Stand-in for CSLA .NET: the local data portal, creating objects and calling their non-public data methods.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Csla
{
    public static class DataPortal
    {
        /// <summary>
        /// A new child counts as dirty, as in CSLA.
        /// </summary>
        public static T CreateChild<T>()
        {
            return Created(Create<T>("Child_Create"));
        }

        public static T CreateChild<T>(object parameter)
        {
            return Created(Create<T>("Child_Create", parameter));
        }

        public static T FetchChild<T>()
        {
            return Fetched(Create<T>("Child_Fetch"));
        }

        public static T FetchChild<T>(object parameter)
        {
            return Fetched(Create<T>("Child_Fetch", parameter));
        }

        public static T Fetch<T>()
        {
            return Fetched(Create<T>("DataPortal_Fetch"));
        }

        /// <summary>
        /// Runs DataPortal_Update only, so a Save that ends here does not come back to Save.
        /// </summary>
        public static T Update<T>(T obj)
        {
            Call(obj, "DataPortal_Update");
            return obj;
        }

        public static void UpdateChild(object child)
        {
            Call(child, "Child_Update");
            Fetched(child);
        }

        private static T Created<T>(T obj)
        {
            var bo = obj as Core.BusinessBase;
            if (bo != null)
                bo.MarkDirty();
            return obj;
        }

        private static T Fetched<T>(T obj)
        {
            var bo = obj as Core.BusinessBase;
            if (bo != null)
                bo.MarkClean();
            return obj;
        }

        private static T Create<T>(string method, params object[] args)
        {
            var obj = (T)Activator.CreateInstance(typeof(T), true);
            Call(obj, method, args);
            return obj;
        }

        /// <summary>
        /// Finds the overload by argument count and types, the most derived declaration first,
        /// and rethrows what the method throws.
        /// </summary>
        private static void Call(object obj, string method, params object[] args)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = obj.GetType(); type != null; type = type.BaseType)
            {
                var found = type.GetMethods(flags).FirstOrDefault(m => m.Name == method && Fits(m.GetParameters(), args));
                if (found == null)
                    continue;
                try
                {
                    found.Invoke(obj, args);
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
                return;
            }
            throw new MissingMethodException(obj.GetType().FullName, method);
        }

        private static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            return parameters.Length == args.Length && parameters.Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(b => b);
        }
    }
}
