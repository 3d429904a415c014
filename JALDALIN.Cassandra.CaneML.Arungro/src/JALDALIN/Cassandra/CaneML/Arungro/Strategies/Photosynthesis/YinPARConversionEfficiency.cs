/*
 * Computes a daily radiation conversion efficiency from mean daily temperature, as a scaled
 * temperature-response curve that rises from a base temperature to a peak at an optimum and falls
 * back to zero at a maximum temperature. The constructor registers four real-valued parameters,
 * one exogenous input and one state output with a ModellingOptionsManager. Every parameter
 * property reads or writes its value through that manager by name. A caller can run
 * TestPreConditions, then Update (which delegates to Estimate and writes
 * states1.ConversionEfficiency), then TestPostConditions to range-check the result.
 */
namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Photosynthesis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EC.DORDALIA.MARS.MetadataTypes;
    using EC.DORDALIA.MARS.ModelLayer.Core;
    using EC.DORDALIA.MARS.ModelLayer.Strategy;
    using JALDALIN.Cassandra.CaneML.Interfaces;
    using CRA.AgroManagement;

    /// <summary>
    /// Strategy To Calculate Conversion Efficiency Of Yin et al. 1997.
    /// </summary> 
    public class YinPARConversionEfficiency : IStrategyCane
    {
        /// <summary>
        /// Static descriptors shared by every instance; they start as empty VarInfo objects and are
        /// filled only when a constructor runs SetParameterVarInfos, so reading them before any
        /// instance exists yields blank metadata.
        /// </summary>
        public static VarInfo MaximumRadiationConversionEfficiencyVarInfo
        {
            get
            {
                return maximumRadiationConversionEfficiencyVarInfo;
            }
        }

        public static VarInfo BaseTemperatureForConversionEfficiencyVarInfo
        {
            get
            {
                return baseTemperatureForConversionEfficiencyVarInfo;
            }
        }

        public static VarInfo OptimumTemperatureForConversionEfficiencyVarInfo
        {
            get
            {
                return optimumTemperatureForConversionEfficiencyVarInfo;
            }
        }

        public static VarInfo MaximumTemperatureForConversionEfficiencyVarInfo
        {
            get
            {
                return maximumTemperatureForConversionEfficiencyVarInfo;
            }
        }

        /// <summary>
        /// Backing fields for the static descriptors; SetParameterVarInfos rewrites them with the
        /// same values on every construction.
        /// </summary>
        private static VarInfo maximumRadiationConversionEfficiencyVarInfo = new VarInfo();
        private static VarInfo baseTemperatureForConversionEfficiencyVarInfo = new VarInfo();
        private static VarInfo optimumTemperatureForConversionEfficiencyVarInfo = new VarInfo();
        private static VarInfo maximumTemperatureForConversionEfficiencyVarInfo = new VarInfo();
        
        public string Description
        {
            get { return " Maximum Daily Radiation Conversion To Sugar"; }
        }

        public string URL
        {
            get { return "www.dordalia.ec.europa.eu"; }
        }

        public string Domain
        {
            get { return "Radiation Conversion"; }
        }

        public string ModelType
        {
            get { return ""; }
        }

        public bool IsContext
        {
            get { return false; }
        }

        /// <summary>
        /// Builds and returns a new empty list on each call, so callers get no time steps and
        /// cannot alter any shared list.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> ls = new List<int>();
                return ls;
            }
        }

        /// <summary>
        /// Stays null until InitStrategyPublisherData runs as the last step of the constructor.
        /// </summary>
        PublisherData publisherData;
        void InitStrategyPublisherData()
        {
            publisherData = new EC.DORDALIA.MARS.MetadataTypes.PublisherData();
            publisherData.Add("DocVersion", "1.0");
            publisherData.Add("VersionDate", "");
            publisherData.Add("Version", "");
        }
        public EC.DORDALIA.MARS.MetadataTypes.PublisherData PublisherData
        {
            get
            {
                return publisherData;
            }
        }

        /// <summary>
        /// Holds the parameter, input and output definitions built in the constructor; every
        /// parameter property and TestPreConditions look values up here by name.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;
        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptionsManager; }
        }


        /// <summary>
        /// Order matters: the options are fully assembled before the manager is created from them,
        /// and the manager must exist before any parameter property is read.
        /// </summary>
        public YinPARConversionEfficiency()
        {
            ModellingOptions modellingOptions;
            modellingOptions = new ModellingOptions();
            // Bounds and defaults here are what the range checks in TestPreConditions use:
            // efficiency 0–20 (default 9.9), base 0–25 (default 0), optimum 0–30 (default 20),
            // maximum 0–40 (default 30). The same values are repeated in SetParameterVarInfos and
            // must be kept in step with it.
            List<VarInfo> parameters = new List<VarInfo>
            {
                new VarInfo { DefaultValue = 9.9, Description = " Maximum Radiation Conversion Efficiency For Sugar", Id = 0, MaxValue = 20.0F, MinValue = 0.0F, Name = "MaximumRadiationConversionEfficiency", Size = 1, Units = "g sugar MJ-1", URL = "", VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Real,ValueType=VarInfoValueTypes.GetInstanceForName("Float")}
,
new VarInfo { DefaultValue = 0.0, Description = " Base Temperature For Conversion Efficiency", Id = 0, MaxValue = 25.0F, MinValue = 0.0F, Name = "BaseTemperatureForConversionEfficiency", Size = 1, Units = "No Units", URL = "", VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Real,ValueType=VarInfoValueTypes.GetInstanceForName("Float")}
,
new VarInfo { DefaultValue = 20.0, Description = " Optimum Temperature For Conversion Efficiency", Id = 0, MaxValue = 30.0F, MinValue = 0.0F, Name = "OptimumTemperatureForConversionEfficiency", Size = 1, Units = "No Units", URL = "", VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Real,ValueType=VarInfoValueTypes.GetInstanceForName("Float")}
,
new VarInfo { DefaultValue = 30.0, Description = " Maximum Temperature For Conversion Efficiency", Id = 0, MaxValue = 40.0F, MinValue = 0.0F, Name = "MaximumTemperatureForConversionEfficiency", Size = 1, Units = "No Units", URL = "", VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Real,ValueType=VarInfoValueTypes.GetInstanceForName("Float")}

            };
            modellingOptions.Parameters = parameters;
            // The only declared input is the exogenous mean daily temperature, which Estimate
            // reads and TestPreConditions range-checks.
            List<PropertyDescription> inputProperties = new List<PropertyDescription>
            { 
            	new PropertyDescription {DomainClassType = typeof(Exogenous), PropertyName = "MeanDailyTemperature", PropertyType =  ExogenousVarInfo.MeanDailyTemperature.ValueType.TypeForCurrentValue,
            		PropertyVarInfo=ExogenousVarInfo.MeanDailyTemperature}
            };

modellingOptions.Inputs = inputProperties;

            // The only declared output is the state ConversionEfficiency, which Estimate writes
            // into states1.
            List<PropertyDescription> outputProperties = new List<PropertyDescription>
            {
            	new PropertyDescription {DomainClassType = typeof(States), PropertyName = "ConversionEfficiency", PropertyType =  StatesVarInfo.ConversionEfficiency.ValueType.TypeForCurrentValue,
            		PropertyVarInfo=StatesVarInfo.ConversionEfficiency}
            };

modellingOptions.Outputs = outputProperties;

            // No other strategies are associated, so this one runs without dependencies on them.
            List<string> associatedStrategies = new List<string>
            {
            };
            modellingOptions.AssociatedStrategies = associatedStrategies;

            modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            // Copies parameter metadata into the shared static descriptors; because they are
            // static, each new instance overwrites them again.
            SetParameterVarInfos();
            InitStrategyPublisherData();
        }
        /// <summary>
        /// Returns the domain types the strategy is wired to; States appears twice in the list.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> domainClasses = new List<Type>();
            domainClasses.Add(typeof(Rates));
            domainClasses.Add(typeof(States));
            domainClasses.Add(typeof(Auxiliary));
            domainClasses.Add(typeof(States));
            domainClasses.Add(typeof(Exogenous));
            domainClasses.Add(typeof(RatesExternal));
            domainClasses.Add(typeof(StatesExternal));
            domainClasses.Add(typeof(ActEvents));
            return domainClasses;
        }

        #region Model parameters

        /// <summary>
        /// Each access goes through the manager's name lookup rather than a field, so a value set
        /// by the framework or through SetParametersDefaultValue is seen at once. An unknown name
        /// throws instead of returning a default.
        /// </summary>
        public double MaximumRadiationConversionEfficiency
        {
            get
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("MaximumRadiationConversionEfficiency");
                // The getter casts CurrentValue straight to double.
                if (mnt != null)
                    return (double)mnt.CurrentValue;
                else
                    throw new Exception("Variable not found " + "MaximumRadiationConversionEfficiency");
                
            }
            set	
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("MaximumRadiationConversionEfficiency");
                if (mnt != null)
                   mnt.CurrentValue = value;
                else
                    throw new Exception("Variable not found " + "MaximumRadiationConversionEfficiency");
            }
        }

/// <summary>
/// Same name-based lookup and throw-on-missing pattern as the efficiency parameter; this value is
/// the lower end of the temperature response, where efficiency reaches zero.
/// </summary>
public double BaseTemperatureForConversionEfficiency
        {
            get
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("BaseTemperatureForConversionEfficiency");
                if (mnt != null)
                    return (double)mnt.CurrentValue;
                else
                    throw new Exception("Variable not found " + "BaseTemperatureForConversionEfficiency");
                
            }
            set	
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("BaseTemperatureForConversionEfficiency");
                if (mnt != null)
                   mnt.CurrentValue = value;
                else
                    throw new Exception("Variable not found " + "BaseTemperatureForConversionEfficiency");
            }
        }

/// <summary>
/// Temperature at which the response curve peaks; Estimate divides by its distance from both the
/// base and the maximum temperature.
/// </summary>
public double OptimumTemperatureForConversionEfficiency
        {
            get
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("OptimumTemperatureForConversionEfficiency");
                if (mnt != null)
                    return (double)mnt.CurrentValue;
                else
                    throw new Exception("Variable not found " + "OptimumTemperatureForConversionEfficiency");
                
            }
            set	
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("OptimumTemperatureForConversionEfficiency");
                if (mnt != null)
                   mnt.CurrentValue = value;
                else
                    throw new Exception("Variable not found " + "OptimumTemperatureForConversionEfficiency");
            }
        }

/// <summary>
/// Temperature at and above which Estimate yields zero efficiency.
/// </summary>
public double MaximumTemperatureForConversionEfficiency
        {
            get
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("MaximumTemperatureForConversionEfficiency");
                if (mnt != null)
                    return (double)mnt.CurrentValue;
                else
                    throw new Exception("Variable not found " + "MaximumTemperatureForConversionEfficiency");
                
            }
            set	
            {
                VarInfo mnt;
                mnt = modellingOptionsManager.GetParameterByName("MaximumTemperatureForConversionEfficiency");
                if (mnt != null)
                   mnt.CurrentValue = value;
                else
                    throw new Exception("Variable not found " + "MaximumTemperatureForConversionEfficiency");
            }
        }

        #endregion Model parameters

        /// <summary>
        /// Resets every registered parameter to the DefaultValue given in the constructor's
        /// parameter list.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            modellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Static and called from each constructor, so all instances share and rewrite these four
        /// descriptors.
        /// </summary>
        private static void SetParameterVarInfos()
        {
            MaximumRadiationConversionEfficiencyVarInfo.Name = "MaximumRadiationConversionEfficiency";
            MaximumRadiationConversionEfficiencyVarInfo.Description = " Maximum Radiation Conversion Efficiency For Sugar";
            MaximumRadiationConversionEfficiencyVarInfo.MaxValue = 20.0F;
            MaximumRadiationConversionEfficiencyVarInfo.MinValue = 0.0F;
   			MaximumRadiationConversionEfficiencyVarInfo.DefaultValue = 9.9;
  			MaximumRadiationConversionEfficiencyVarInfo.Units = "g sugar MJ-1";
  			MaximumRadiationConversionEfficiencyVarInfo.ValueType=VarInfoValueTypes.GetInstanceForName("Float");
  			
            BaseTemperatureForConversionEfficiencyVarInfo.Name = "BaseTemperatureForConversionEfficiency";
            BaseTemperatureForConversionEfficiencyVarInfo.Description = " Base Temperature For Conversion Efficiency";
            BaseTemperatureForConversionEfficiencyVarInfo.MaxValue = 25.0F;
            BaseTemperatureForConversionEfficiencyVarInfo.MinValue = 0.0F;
   			BaseTemperatureForConversionEfficiencyVarInfo.DefaultValue = 0.0;
  			BaseTemperatureForConversionEfficiencyVarInfo.Units = "No Units";
  			BaseTemperatureForConversionEfficiencyVarInfo.ValueType=VarInfoValueTypes.GetInstanceForName("Float");
  			
            OptimumTemperatureForConversionEfficiencyVarInfo.Name = "OptimumTemperatureForConversionEfficiency";
            OptimumTemperatureForConversionEfficiencyVarInfo.Description = " Optimum Temperature For Conversion Efficiency";
            OptimumTemperatureForConversionEfficiencyVarInfo.MaxValue = 30.0F;
            OptimumTemperatureForConversionEfficiencyVarInfo.MinValue = 0.0F;
   			OptimumTemperatureForConversionEfficiencyVarInfo.DefaultValue = 20.0;
  			OptimumTemperatureForConversionEfficiencyVarInfo.Units = "No Units";
  			OptimumTemperatureForConversionEfficiencyVarInfo.ValueType=VarInfoValueTypes.GetInstanceForName("Float");
  			
            MaximumTemperatureForConversionEfficiencyVarInfo.Name = "MaximumTemperatureForConversionEfficiency";
            MaximumTemperatureForConversionEfficiencyVarInfo.Description = " Maximum Temperature For Conversion Efficiency";
            MaximumTemperatureForConversionEfficiencyVarInfo.MaxValue = 40.0F;
            MaximumTemperatureForConversionEfficiencyVarInfo.MinValue = 0.0F;
   			MaximumTemperatureForConversionEfficiencyVarInfo.DefaultValue = 30.0;
  			MaximumTemperatureForConversionEfficiencyVarInfo.Units = "No Units";
  			MaximumTemperatureForConversionEfficiencyVarInfo.ValueType=VarInfoValueTypes.GetInstanceForName("Float");
  			
        }

        /// <summary>
        /// Only states1 is read; the other domain arguments are accepted to match the common
        /// signature.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                
                // The range condition reads the shared static descriptor, not states1, so the
                // computed value is copied into its CurrentValue first.
                StatesVarInfo.ConversionEfficiency.CurrentValue = states1.ConversionEfficiency;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                RangeBasedCondition rbcStatesVarInfo_ConversionEfficiency = new RangeBasedCondition(StatesVarInfo.ConversionEfficiency);
                // The condition is added only when the descriptor's value type is one the range
                // check supports; otherwise the output goes unchecked and no error arises.
                if (rbcStatesVarInfo_ConversionEfficiency.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ConversionEfficiency.ValueType))
                 {
                    // The switch has only a default branch, so every supported value type gets the
                    // same range condition.
                    switch(StatesVarInfo.ConversionEfficiency.ValueType.Name)
                    {
                        default:
                            conditions.AddCondition(rbcStatesVarInfo_ConversionEfficiency);
                            break;
                    }
                 }
                // A null or empty string means every condition passed; a non-empty one is reported
                // through TestsOut and also returned to the caller.
                string error = preconditions.VerifyPostconditions(conditions, callID);
                if (!string.IsNullOrEmpty(error))
                {
                    preconditions.TestsOut(error, true, "Error in Postconditions: " + GetType().Name);
                }

                return error;
            }
            catch (Exception ex)
            {
                // Any exception raised while checking is wrapped with the strategy's type name and
                // rethrown, keeping the original as the inner exception.
                string errStr = "Error in Postconditions: " + GetType().Name + ". Please, check templates for further details";
                throw new Exception(errStr, ex);
            }
        }

        /// <summary>
        /// Checks the mean daily temperature and all four parameters against their declared bounds
        /// before Estimate runs; only exogenous is read from the arguments.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                
                // As in TestPostConditions, the input is copied into the shared static descriptor
                // so the range condition can see it.
                ExogenousVarInfo.MeanDailyTemperature.CurrentValue = exogenous.MeanDailyTemperature;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                RangeBasedCondition rbcExogenousVarInfo_MeanDailyTemperature = new RangeBasedCondition(ExogenousVarInfo.MeanDailyTemperature);
                if (rbcExogenousVarInfo_MeanDailyTemperature.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.MeanDailyTemperature.ValueType))
                 {
                    switch(ExogenousVarInfo.MeanDailyTemperature.ValueType.Name)
                    {
                        default:
                            conditions.AddCondition(rbcExogenousVarInfo_MeanDailyTemperature);
                            break;
                    }
                 }

              	// Each parameter is checked only against its own MinValue and MaxValue from the
              	// constructor list.
              	conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("MaximumRadiationConversionEfficiency")));
  
              	conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("BaseTemperatureForConversionEfficiency")));
  
              	conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("OptimumTemperatureForConversionEfficiency")));
  
              	conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("MaximumTemperatureForConversionEfficiency")));
  
                string error = preconditions.VerifyPreconditions(conditions, callID);
                if (!string.IsNullOrEmpty(error))
                {
                    preconditions.TestsOut(error, true, "Error while testing preconditions in " + GetType().Name);
                }

                // Returns the error text unchanged, so callers can tell a pass (null or empty)
                // from a failure.
                return error;
            }
            catch (Exception ex)
            {
                string errStr = "Error in Postconditions: " + GetType().Name + " with module call ID <.NewModulecallID.>..<.>. Please, check templates for further details";
                throw new Exception(errStr, ex);
            }
        }



        /// <summary>
        /// Wraps Estimate so that any failure is rethrown with the strategy's type name, the inner
        /// exception's type and its message, with the original kept as the inner exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string errStr = "Error in " + GetType().Name + " processing.  " + " Exception: " + ex.GetType().FullName + ". Message: " + ex.Message;
                throw new Exception(errStr, ex);
            }


        }

        /// <summary>
        /// Implements CE = CEmax * ((T − Tb)/(To − Tb)) * ((Tmax − T)/(Tmax − To))^((Tmax − To)/(To
        /// − Tb)), then clamps the result to [0, CEmax]. With defaults Tb=0, To=20, Tmax=30,
        /// CEmax=9.9 the exponent is 10/20 = 0.5; at T=20 both factors are 1, giving 9.9. At T=10
        /// the factors are 0.5 and 2^0.5 ≈ 1.414, giving about 7.0. At T=25 they are 1.25 and
        /// 0.5^0.5 ≈ 0.707, giving about 8.75.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            double column1;   //-- first column of equation (2)--//
            double column2;   //-- second columns of equation (2) --//
            double column3;   //-- third column of equation (2) --//
            double powColumn2_Column3;
            // The parameter properties are read afresh from the manager on each use, so every term
            // reflects the current parameter values.
            column1 = (exogenous.MeanDailyTemperature - BaseTemperatureForConversionEfficiency) / (OptimumTemperatureForConversionEfficiency - BaseTemperatureForConversionEfficiency);
            column2 = (MaximumTemperatureForConversionEfficiency - exogenous.MeanDailyTemperature) / (MaximumTemperatureForConversionEfficiency - OptimumTemperatureForConversionEfficiency);
            // The exponent depends only on the parameters, not on temperature, and sets how
            // sharply the curve falls between the optimum and the maximum.
            column3 = (MaximumTemperatureForConversionEfficiency - OptimumTemperatureForConversionEfficiency) / (OptimumTemperatureForConversionEfficiency - BaseTemperatureForConversionEfficiency);
            // Math.Pow of a negative base with a non-integer exponent returns NaN, and NaN would
            // pass both clamps below unchanged. Returning 0 instead makes any temperature at or
            // above the maximum (e.g. T=35 with Tmax=30) give zero efficiency.
            powColumn2_Column3 = column2 > 0.0 ? (Math.Pow(column2, column3)) : 0.0;
            states1.ConversionEfficiency = MaximumRadiationConversionEfficiency * (column1 * powColumn2_Column3);
            // The cap keeps the result at or below CEmax for any parameter set.
            if (states1.ConversionEfficiency > MaximumRadiationConversionEfficiency)
            {
                states1.ConversionEfficiency = MaximumRadiationConversionEfficiency; //-- if CE exceeds the maximum CE then use the maximum CE --//
            }
            // Temperatures below the base make the first factor negative (e.g. T=−5 with Tb=0
            // gives −0.25), and this clamp turns that into zero efficiency.
            if (states1.ConversionEfficiency < 0.0) 
            {
                states1.ConversionEfficiency = 0.0; //-- if CE is lesser than 0 then use 0 (zero) --//
            }
        }
    }
}
