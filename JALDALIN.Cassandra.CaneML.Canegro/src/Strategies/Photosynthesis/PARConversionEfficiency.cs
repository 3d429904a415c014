/*
 * Turns the mean daily temperature into a radiation conversion efficiency on each step. Two
 * parameters, the maximum efficiency and the base temperature, are held by a per-instance
 * ModellingOptionsManager that is seeded from static descriptors and read by name on every
 * property access. Estimate reads exogenous.MeanDailyTemperature and writes
 * states1.ConversionEfficiency, and Update wraps it. The tests load the shared static descriptors
 * of the input and the output, add range conditions, report a failure through TestsOut and return
 * the message.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis
{
    /// <summary>
    /// Computes the radiation (PAR) conversion efficiency from the mean daily temperature. It is
    /// zero at or below the base temperature, rises linearly above it and reaches the maximum
    /// efficiency once the temperature is TemperatureRangeToMaximumEfficiency above the base; it
    /// stays at the maximum at higher temperatures.
    /// </summary>
    public class PARConversionEfficiency : IStrategyCane, IAnnotatable
    {
        #region Variables & Declarations
        /// <summary>
        /// Width of the linear ramp (°C): the efficiency reaches its maximum this many degrees above
        /// BaseTemperatureForPhotosynthes. With the default base of 10 °C it saturates at 20 °C.
        /// </summary>
        private const double TemperatureRangeToMaximumEfficiency = 10.0;

        /// <summary>
        /// Built by Init_PublisherData during construction; it holds Description, URL and Domain.
        /// </summary>
        private PublisherData m_PublisherData;
        /// <summary>
        /// Set once in the constructor; this manager holds the current values of both parameters
        /// for this instance.
        /// </summary>
        private ModellingOptionsManager m_moManager;

        /// <summary>
        /// The static descriptors are complete from type initialisation on, so their Name can be
        /// used for binding before any instance exists. Each Name equals its property name.
        /// </summary>
        private static readonly VarInfo m_MaximumRadiationConversionEfficiency = new VarInfo { DefaultValue = 9.9, Description = "Maximum radiation conversion efficiency", Id = 0, MaxValue = 20d, MinValue = 0d, Name = "MaximumRadiationConversionEfficiency", Size = 1, Units = "g MJ-1", URL = "", VarType = VarInfo.Type.Parameter, ValueType = VarInfoValueTypes.GetInstanceForName("Double") };
        /// <summary>
        /// The default is 10 °C within 0 to 25 °C. With the 10-degree ramp, the temperature at
        /// which efficiency saturates can therefore lie between 10 and 35 °C.
        /// </summary>
        private static readonly VarInfo m_BaseTemperatureForPhotosynthes = new VarInfo { DefaultValue = 10d, Description = "Base temperature for photosynthesis", Id = 0, MaxValue = 25d, MinValue = 0d, Name = "BaseTemperatureForPhotosynthes", Size = 1, Units = "°C", URL = "", VarType = VarInfo.Type.Parameter, ValueType = VarInfoValueTypes.GetInstanceForName("Double") };
        #endregion Variables & Declarations

        #region Constructors
        /// <summary>
        /// Builds the modelling options: two parameters, the mean daily temperature as input and
        /// the conversion efficiency as output.
        /// </summary>
        public PARConversionEfficiency()
        {
            // The options are complete before the manager is built from them, and the publisher
            // data is filled last.
            ModellingOptions mo = new ModellingOptions();

            // The parameter objects belong to this instance; they copy the static descriptors.
            List<VarInfo> parameters = new List<VarInfo>();
            // Every instance gets new VarInfo objects, so setting a parameter on an instance does
            // not change the static descriptors returned by
            // MaximumRadiationConversionEfficiencyVarInfo and
            // BaseTemperatureForPhotosynthesVarInfo.
            foreach (VarInfo descriptor in new VarInfo[] { m_MaximumRadiationConversionEfficiency, m_BaseTemperatureForPhotosynthes })
            {
                parameters.Add(new VarInfo { DefaultValue = descriptor.DefaultValue, Description = descriptor.Description, Id = 0, MaxValue = descriptor.MaxValue, MinValue = descriptor.MinValue, Name = descriptor.Name, Size = 1, Units = descriptor.Units, URL = "", VarType = VarInfo.Type.Parameter, ValueType = descriptor.ValueType });
            }
            mo.Parameters = parameters;

            List<PropertyDescription> inputs = new List<PropertyDescription>();
            // PropertyName is a literal and must stay equal to the Exogenous property that
            // Estimate reads.
            inputs.Add(new PropertyDescription { DomainClassType = typeof(Exogenous), PropertyName = "MeanDailyTemperature", PropertyType = ExogenousVarInfo.MeanDailyTemperature.ValueType.TypeForCurrentValue, PropertyVarInfo = ExogenousVarInfo.MeanDailyTemperature });
            mo.Inputs = inputs;

            List<PropertyDescription> outputs = new List<PropertyDescription>();
            // The output literal must likewise match the States property that Estimate writes and
            // TestPostConditions loads.
            outputs.Add(new PropertyDescription { DomainClassType = typeof(States), PropertyName = "ConversionEfficiency", PropertyType = StatesVarInfo.ConversionEfficiency.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.ConversionEfficiency });
            mo.Outputs = outputs;

            mo.AssociatedStrategies = new List<String>();

            m_moManager = new ModellingOptionsManager(mo);
            Init_PublisherData();
        }
        #endregion Constructors

        #region Methods Implementing Abstract Members of Parent Classes

        public string Description
        {
            get { return "Radiation conversion efficiency, rising linearly with the mean daily temperature from zero at the base temperature to the maximum."; }
        }

        public string URL
        {
            get { return ""; }
        }

        public string Domain
        {
            get { return "Canegro"; }
        }

        public string ModelType
        {
            get { return ""; }
        }

        public bool IsContext
        {
            get { return false; }
        }

        public IList<int> TimeStep
        {
            get
            {
                // A new empty list is returned on every call.
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }

        /// <summary>
        /// Reads the constant getters, so these entries do not depend on the parameters.
        /// </summary>
        private void Init_PublisherData()
        {
            this.m_PublisherData = new PublisherData();
            m_PublisherData.Add("Description", this.Description);
            m_PublisherData.Add("URL", this.URL);
            m_PublisherData.Add("Domain", this.Domain);
        }

        public PublisherData PublisherData
        {
            get { return this.m_PublisherData; }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return m_moManager; }
        }

        /// <summary>
        /// There is one entry per parameter of Update, with the second States standing for states1.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The list follows the parameter order of Update, where States appears twice.
            List<Type> domainClassesTypes = new List<Type>();
            domainClassesTypes.Add(typeof(Rates));
            domainClassesTypes.Add(typeof(States));
            domainClassesTypes.Add(typeof(Auxiliary));
            domainClassesTypes.Add(typeof(States));
            domainClassesTypes.Add(typeof(Exogenous));
            domainClassesTypes.Add(typeof(RatesExternal));
            domainClassesTypes.Add(typeof(StatesExternal));
            domainClassesTypes.Add(typeof(ActEvents));
            return domainClassesTypes;
        }

        /// <summary>
        /// Every get and set looks the parameter up by name in this instance's manager, so the
        /// literal must equal the descriptor's Name.
        /// </summary>
        public double MaximumRadiationConversionEfficiency
        {
            get { return GetParameter("MaximumRadiationConversionEfficiency"); }
            set { SetParameter("MaximumRadiationConversionEfficiency", value); }
        }

        public double BaseTemperatureForPhotosynthes
        {
            get { return GetParameter("BaseTemperatureForPhotosynthes"); }
            set { SetParameter("BaseTemperatureForPhotosynthes", value); }
        }

        /// <summary>
        /// Casts CurrentValue to double; a name the manager does not return throws an exception
        /// that names the parameter.
        /// </summary>
        private double GetParameter(string name)
        {
            VarInfo paramVarInfo = this.m_moManager.GetParameterByName(name);
            if (paramVarInfo != null)
                return (double)paramVarInfo.CurrentValue;
            throw new Exception("Cannot find the VarInfo of the parameter named " + name + ".");
        }

        /// <summary>
        /// Writes into the manager's VarInfo, where GetParameter and the range check in
        /// TestPreConditions read it next.
        /// </summary>
        private void SetParameter(string name, double value)
        {
            VarInfo paramVarInfo = this.m_moManager.GetParameterByName(name);
            if (paramVarInfo != null)
                paramVarInfo.CurrentValue = value;
            else
                throw new Exception("Cannot find the VarInfo of the parameter named " + name + ".");
        }

        /// <summary>
        /// Restores 9.9 g MJ-1 and 10 °C, the defaults copied from the static descriptors.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            this.m_moManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Returns the shared static descriptor, not this instance's parameter, so it shows the
        /// default and range but not a value set through the property.
        /// </summary>
        public static VarInfo MaximumRadiationConversionEfficiencyVarInfo
        {
            get { return m_MaximumRadiationConversionEfficiency; }
        }

        public static VarInfo BaseTemperatureForPhotosynthesVarInfo
        {
            get { return m_BaseTemperatureForPhotosynthes; }
        }

        #endregion

        #region Model methods

        /// <summary>
        /// Checks only the range of ConversionEfficiency; a non-empty message is passed to TestsOut
        /// and also returned.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, string callID)
        {
            try
            {
                // The output is written to states1, so that is the value checked.
                StatesVarInfo.ConversionEfficiency.CurrentValue = states1.ConversionEfficiency;
                // A fresh collection is built on every call, so no condition carries over from an
                // earlier step.
                ConditionsCollection postconditions = new ConditionsCollection();
                Preconditions pre = new Preconditions();
                RangeBasedCondition conditionPostConversionEfficiency = new RangeBasedCondition(StatesVarInfo.ConversionEfficiency);
                if (conditionPostConversionEfficiency.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ConversionEfficiency.ValueType))
                {
                    postconditions.AddCondition(conditionPostConversionEfficiency);
                }
                string errorPostcondition = pre.VerifyPostconditions(postconditions, callID);
                if (!string.IsNullOrEmpty(errorPostcondition))
                {
                    pre.TestsOut(errorPostcondition, true, "Postcondition violation in " + this.GetType().Name);
                }
                return errorPostcondition;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception while checking postconditions in " + this.GetType().Name, ex);
            }
        }

        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, string callID)
        {
            try
            {
                // The shared static descriptor receives today's mean temperature before the
                // condition is built on it.
                ExogenousVarInfo.MeanDailyTemperature.CurrentValue = exogenous.MeanDailyTemperature;
                ConditionsCollection preconditions = new ConditionsCollection();
                Preconditions pre = new Preconditions();
                RangeBasedCondition conditionPreMeanDailyTemperature = new RangeBasedCondition(ExogenousVarInfo.MeanDailyTemperature);
                if (conditionPreMeanDailyTemperature.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.MeanDailyTemperature.ValueType))
                {
                    preconditions.AddCondition(conditionPreMeanDailyTemperature);
                }
                // The parameter ranges are added without the value-type test used for the
                // temperature. They come from this instance's manager and already hold the current
                // values.
                preconditions.AddCondition(new RangeBasedCondition(m_moManager.GetParameterByName("MaximumRadiationConversionEfficiency")));
                preconditions.AddCondition(new RangeBasedCondition(m_moManager.GetParameterByName("BaseTemperatureForPhotosynthes")));
                string errorPrecondition = pre.VerifyPreconditions(preconditions, callID);
                if (!string.IsNullOrEmpty(errorPrecondition))
                {
                    pre.TestsOut(errorPrecondition, true, "Preconditions violation in " + this.GetType().Name);
                }
                return errorPrecondition;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception while checking preconditions in " + this.GetType().Name, ex);
            }
        }

        /// <summary>
        /// Wraps Estimate; the rethrown exception names the strategy and the original exception's
        /// type and message, and the original becomes the inner exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string exMessage
                    = "Error in strategy '" + this.GetType().Name +
                    "'. Exception of type '" + ex.GetType().FullName +
                    "' thrown with message '" + ex.Message;
                throw new Exception(exMessage, ex);
            }
        }

        /// <summary>
        /// CE = max × min(1, max(0, T − Tb) / 10). With max 13 and Tb 8: 0 at 8 °C or below, 6.5
        /// at 13 °C, 13 at 18 °C and above. The result goes to states1, where GrossPhotosynthesis
        /// reads it.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, ActEvents actevents)
        {
            // With the defaults (maximum 9.9, base 10 °C): at 15 °C the factor is 0.5 and the
            // efficiency 4.95; at 25 °C the factor is 1.5, which Math.Min caps to 1, giving 9.9;
            // at 5 °C Math.Max makes the factor 0, giving 0.
            double temperatureFactor = Math.Max(0.0, exogenous.MeanDailyTemperature - BaseTemperatureForPhotosynthes) / TemperatureRangeToMaximumEfficiency;
            // Only states1 is written, and states is neither read nor changed, so repeating the
            // call on the same step gives the same result.
            states1.ConversionEfficiency = MaximumRadiationConversionEfficiency * Math.Min(1.0, temperatureFactor);
        }
        #endregion
    }
}
