// Stand-in for the outside modelling framework (EC.DORDALIA.MARS.ParametersManagement, MetadataAdapter, CRA.AgroManagement), which can't be had here.
// It holds only the members that the project calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace EC.DORDALIA.MARS.ParametersManagement
{
    /// <summary>Property map and deep clone for a domain class.</summary>
    public class ParametersIO
    {
        static readonly ConcurrentDictionary<Type, IDictionary<string, PropertyInfo>> Cache = new ConcurrentDictionary<Type, IDictionary<string, PropertyInfo>>();
        readonly IDomainClass _owner;

        public ParametersIO(IDomainClass owner)
        {
            _owner = owner;
        }

        /// <summary>The owner's public instance properties, less those that the given interfaces and IAnnotatable declare.</summary>
        public IDictionary<string, PropertyInfo> GetCachedProperties(params Type[] interfaces)
        {
            return Cache.GetOrAdd(_owner.GetType(), type =>
            {
                var excluded = new HashSet<string>(interfaces.Concat(new[] { typeof(IAnnotatable) }).SelectMany(i => i.GetProperties()).Select(p => p.Name));
                var map = new Dictionary<string, PropertyInfo>();
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (!excluded.Contains(p.Name) && !map.ContainsKey(p.Name)) map.Add(p.Name, p);
                return map;
            });
        }

        /// <summary>Gives a MemberwiseClone its own lists, clones of its cloneable members and its own ParametersIO.</summary>
        public void PopulateClonedCopy(IDomainClass clone)
        {
            for (Type t = clone.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(clone);
                    if (f.FieldType == typeof(ParametersIO)) f.SetValue(clone, new ParametersIO(clone));
                    else if (value is IList list && !(value is Array))
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list) copy.Add(item is ICloneable c && !(item is string) ? c.Clone() : item);
                        f.SetValue(clone, copy);
                    }
                    else if (value is ICloneable cloneable && !(value is string)) f.SetValue(clone, cloneable.Clone());
                }
        }
    }
}

namespace EC.DORDALIA.MARS.MetadataTypes
{
    /// <summary>Publisher data keys.</summary>
    public static class MetadataAdapter
    {
        public const string KEY_COPYRIGHT = "Copyright";
        public const string KEY_TEST = "Test";
        public const string KEY_AUTHOR = "Author";
    }
}

namespace CRA.AgroManagement
{
    /// <summary>Management events of a step; the project passes it on and reads none of it.</summary>
    public class ActEvents
    {
    }
}
