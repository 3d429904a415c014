// Stand-in for the outside modelling framework (EC.DORDALIA.MARS.ModelLayer.Core), which can't be had here.
// It holds only the members that the project calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EC.DORDALIA.MARS.MetadataTypes;

namespace EC.DORDALIA.MARS.ModelLayer.Core
{
    /// <summary>Metadata of a variable or parameter, with its current value boxed.</summary>
    public class VarInfo
    {
        public enum Type { PARAMETER, Parameter, Constant, Const, Basic, Real, State, creation_parameter }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Units { get; set; }
        public string URL { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double DefaultValue { get; set; }
        public virtual object CurrentValue { get; set; }
        public int Id { get; set; }
        public int Size { get; set; }
        public Type VarType { get; set; }
        public VarInfoValueTypes ValueType { get; set; }
        public string VarInfoPropertyName { get { return Name; } }
    }

    /// <summary>The value types a VarInfo can hold: double, int and list of double, one instance each.</summary>
    public class VarInfoValueTypes
    {
        public const string NameOfTYPE_DOUBLE = "Double";
        public static readonly VarInfoValueTypes FLOAT = new VarInfoValueTypes(NameOfTYPE_DOUBLE, typeof(double));
        public static readonly VarInfoValueTypes INT = new VarInfoValueTypes("Integer", typeof(int));
        static readonly VarInfoValueTypes ListDouble = new VarInfoValueTypes("ListDouble", typeof(List<double>));

        VarInfoValueTypes(string name, System.Type type)
        {
            Name = name;
            TypeForCurrentValue = type;
        }

        public static VarInfoValueTypes Double { get { return FLOAT; } }
        public string Name { get; private set; }
        public System.Type TypeForCurrentValue { get; private set; }

        /// <summary>Any spelling of a type name; an unknown one means double.</summary>
        public static VarInfoValueTypes GetInstanceForName(string name)
        {
            string n = (name ?? "").Trim().ToLowerInvariant();
            foreach (string prefix in new[] { "system.", "datatype." })
                if (n.StartsWith(prefix)) n = n.Substring(prefix.Length);
            switch (n)
            {
                case "integer": case "int": case "int32": case "number≥0": return INT;
                case "listdouble": return ListDouble;
                default: return FLOAT;
            }
        }

        /// <summary>The value converted to this type's CLR type; lists and null pass as they are.</summary>
        internal object Convert(object value)
        {
            if (value is IConvertible && TypeForCurrentValue != typeof(List<double>))
                return System.Convert.ChangeType(value, TypeForCurrentValue);
            return value;
        }
    }

    /// <summary>Checks min ≤ value ≤ max on a snapshot taken when it is built.</summary>
    public class RangeBasedCondition
    {
        static readonly IList<VarInfoValueTypes> Applicable = new[] { VarInfoValueTypes.FLOAT, VarInfoValueTypes.INT };
        readonly string _name;
        readonly object _value;
        readonly double _min, _max;

        public RangeBasedCondition(VarInfo v)
        {
            if (v == null) throw new ArgumentNullException("v");
            _name = v.Name;
            _value = v.CurrentValue is IEnumerable<double> list ? list.ToList() : v.CurrentValue;
            _min = v.MinValue;
            _max = v.MaxValue;
        }

        public IList<VarInfoValueTypes> ApplicableVarInfoValueTypes { get { return Applicable; } }

        /// <summary>Null when the value is in range, else a line that names it.</summary>
        internal string Failure(string callID)
        {
            IEnumerable<double> values = _value is IEnumerable<double> list ? list
                : _value == null ? new[] { double.NaN } : new[] { System.Convert.ToDouble(_value) };
            if (values.All(x => x >= _min && x <= _max)) return null;
            string shown = _value is IEnumerable<double> l ? string.Join(";", l) : System.Convert.ToString(_value);
            return string.Format("{0}: {1} = {2} is outside [{3}, {4}]", callID, _name, shown, _min, _max);
        }
    }

    public class ConditionsCollection
    {
        internal readonly List<RangeBasedCondition> Conditions = new List<RangeBasedCondition>();

        public void AddCondition(RangeBasedCondition c)
        {
            Conditions.Add(c);
        }
    }

    /// <summary>Verifies conditions and reports the failures.</summary>
    public class Preconditions
    {
        /// <summary>The file that TestsOut appends to when saveLog is set.</summary>
        public static string LogFilePath = "TestsOut.log";

        public string VerifyPreconditions(ConditionsCollection c, string callID)
        {
            return Verify(c, callID, "Precondition");
        }

        public string VerifyPostconditions(ConditionsCollection c, string callID)
        {
            return Verify(c, callID, "Postcondition");
        }

        static string Verify(ConditionsCollection c, string callID, string kind)
        {
            string text = "";
            foreach (RangeBasedCondition condition in c.Conditions)
            {
                string failure = condition.Failure(callID);
                if (failure != null) text += kind + " failed: " + failure + Environment.NewLine;
            }
            return text;
        }

        public void TestsOut(string message, bool saveLog)
        {
            TestsOut(message, saveLog, "");
        }

        public void TestsOut(string message, bool saveLog, string title)
        {
            if (string.IsNullOrEmpty(message)) return;
            string report = title + Environment.NewLine + message;
            try
            {
                Console.Error.WriteLine(report);
                if (saveLog) File.AppendAllText(LogFilePath, report + Environment.NewLine);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }
    }

    public interface IDomainClass
    {
        IDictionary<string, PropertyInfo> PropertiesDescription { get; }
        bool ClearValues();
    }

    public interface IVarInfoClass
    {
        string Description { get; }
        string URL { get; }
        string DomainClassOfReference { get; }
    }
}

// The project imports these two namespaces and uses nothing from them; a namespace exists in an assembly only through a type.
namespace EC.DORDALIA.MARS.ModelLayer.Simulation { internal static class NamespaceMarker { } }
namespace EC.DORDALIA.MARS.ModelLayer.Messaging { internal static class NamespaceMarker { } }
