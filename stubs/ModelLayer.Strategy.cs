// Stand-in for the outside modelling framework (EC.DORDALIA.MARS.ModelLayer.Strategy), which can't be had here.
// It holds only the members that the project calls, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace EC.DORDALIA.MARS.ModelLayer.Strategy
{
    public interface IStrategy : IAnnotatable
    {
        string Domain { get; }
        string ModelType { get; }
        bool IsContext { get; }
        IList<int> TimeStep { get; }
        PublisherData PublisherData { get; }
        ModellingOptionsManager ModellingOptionsManager { get; }
        IEnumerable<System.Type> GetStrategyDomainClassesTypes();
    }

    public class ModellingOptions
    {
        public List<VarInfo> Parameters { get; set; }
        public List<PropertyDescription> Inputs { get; set; }
        public List<PropertyDescription> Outputs { get; set; }
        public List<string> AssociatedStrategies { get; set; }
    }

    public class PropertyDescription
    {
        public System.Type DomainClassType { get; set; }
        public string PropertyName { get; set; }
        public System.Type PropertyType { get; set; }
        public VarInfo PropertyVarInfo { get; set; }
    }

    /// <summary>Holds a strategy's parameters, the very objects it was given, in order.</summary>
    public class ModellingOptionsManager
    {
        readonly List<VarInfo> _parameters;

        public ModellingOptionsManager(ModellingOptions options)
        {
            _parameters = (options == null ? null : options.Parameters) ?? new List<VarInfo>();
            foreach (VarInfo p in _parameters)
                if (!(p is CompositeStrategyVarInfo) && p.CurrentValue == null) p.CurrentValue = DefaultOf(p);
        }

        public VarInfo GetParameterByName(string name)
        {
            return _parameters.FirstOrDefault(p => string.Equals(p.Name, name, System.StringComparison.Ordinal));
        }

        public void SetParametersDefaultValue()
        {
            foreach (VarInfo p in _parameters) p.CurrentValue = DefaultOf(p);
        }

        static object DefaultOf(VarInfo p)
        {
            return (p.ValueType ?? VarInfoValueTypes.Double).Convert(p.DefaultValue);
        }
    }

    /// <summary>
    /// A composite's parameter that refers to a sub-strategy's own one: found by name in the
    /// sub-strategy's manager, or else as its public property. Where neither exists it stays a
    /// plain VarInfo.
    /// </summary>
    public class CompositeStrategyVarInfo : VarInfo
    {
        readonly VarInfo _bound;
        readonly object _owner;
        readonly PropertyInfo _property;

        public CompositeStrategyVarInfo(IStrategy strategy, VarInfo vi) : this(strategy, vi == null ? null : vi.Name, vi) { }

        public CompositeStrategyVarInfo(IStrategy strategy, string name) : this(strategy, name, null) { }

        CompositeStrategyVarInfo(IStrategy strategy, string name, VarInfo descriptor)
        {
            Name = name;
            if (strategy == null || name == null) return;
            VarInfo source = _bound = strategy.ModellingOptionsManager == null ? null : strategy.ModellingOptionsManager.GetParameterByName(name);
            if (_bound == null)
            {
                PropertyInfo property = strategy.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanRead && property.CanWrite)
                {
                    _owner = strategy;
                    _property = property;
                }
                PropertyInfo staticInfo = strategy.GetType().GetProperty(name + "VarInfo", BindingFlags.Public | BindingFlags.Static);
                source = descriptor ?? (staticInfo == null ? null : staticInfo.GetValue(null) as VarInfo);
            }
            if (source == null) return;
            Description = source.Description;
            Units = source.Units;
            URL = source.URL;
            MinValue = source.MinValue;
            MaxValue = source.MaxValue;
            DefaultValue = source.DefaultValue;
            ValueType = source.ValueType;
            VarType = source.VarType;
            Id = source.Id;
            Size = source.Size;
        }

        public override object CurrentValue
        {
            get
            {
                if (_bound != null) return _bound.CurrentValue;
                if (_property != null) return _property.GetValue(_owner);
                return base.CurrentValue;
            }
            set
            {
                if (_bound != null) _bound.CurrentValue = (_bound.ValueType ?? VarInfoValueTypes.Double).Convert(value);
                else if (_property != null) _property.SetValue(_owner, value is System.IConvertible ? System.Convert.ChangeType(value, _property.PropertyType) : value);
                else base.CurrentValue = value;
            }
        }
    }
}
