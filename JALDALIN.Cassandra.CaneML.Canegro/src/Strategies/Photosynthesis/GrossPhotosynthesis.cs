/*
 * Computes a daily gross photosynthesis rate for sugarcane and adds it to the running total held
 * in the model state. The rate is conversion efficiency times intercepted PAR times 0.01, reduced
 * linearly by a lodging damage score scaled by one parameter. The constructor describes that
 * parameter, three inputs and two outputs in a ModellingOptionsManager, then fills a shared static
 * VarInfo and the publisher data. Update runs Estimate and wraps any failure. TestPreConditions
 * and TestPostConditions copy current values into the shared static VarInfos of States and Rates,
 * then range-check them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis
{
    /// <summary>
    /// Computes the gross photosynthesis.<br>
    /// </br>
    /// The increment of dry mass pertaining to Gross Photosynthesis is estimated by:
    /// </summary>
    public class GrossPhotosynthesis : IStrategyCane, IAnnotatable
    {
        #region Variables & Declarations
        /// <summary>
        /// Filled by Init_PublisherData at the end of the constructor with the Description, URL and
        /// Domain strings, and returned as is by the PublisherData property.
        /// </summary>
        private PublisherData m_PublisherData;
        /// <summary>
        /// Holds the modelling options built in the constructor, including the only copy of the
        /// lodging parameter that Estimate reads. The PhotosynthesisReductionAtFullLodging property
        /// and TestPreConditions look that parameter up here by name.
        /// </summary>
        private ModellingOptionsManager m_moManager;
        /// <summary>
        /// Defined locally.
        /// </summary>
        private static VarInfo m_PhotosynthesisReductionAtFullLodging
            = new VarInfo();
        #endregion Variables & Declarations

        #region Constructors
        /// <summary>
        /// The order matters: the options, including the parameter, are built and wrapped in the
        /// manager first, then the static VarInfo is filled, and publisher data comes last. The
        /// static VarInfo is rewritten each time an instance is constructed.
        /// </summary>
        public GrossPhotosynthesis()
        {
            #region Instantiation of ModellingOptions
            ModellingOptions mo = new ModellingOptions();

            //Parameters
            List<VarInfo> parameters = new List<VarInfo>();
            // Default 0.28 within the range 0 to 1. With the damage score at 1 this leaves 72% of
            // unreduced photosynthesis, and with the score at 0 it leaves 100%.
            VarInfo paramPhotosynthesisReductionAtFullLodging = new VarInfo();
            paramPhotosynthesisReductionAtFullLodging.DefaultValue = 0.28;
            paramPhotosynthesisReductionAtFullLodging.Description = "Reduction of photosynthesis as expected with lodged plants (adimensional).";
            paramPhotosynthesisReductionAtFullLodging.Id = 0;
            paramPhotosynthesisReductionAtFullLodging.MaxValue = 1d;
            paramPhotosynthesisReductionAtFullLodging.MinValue = 0d;
            paramPhotosynthesisReductionAtFullLodging.Name = "PhotosynthesisReductionAtFullLodging";
            paramPhotosynthesisReductionAtFullLodging.Size = 1;
            paramPhotosynthesisReductionAtFullLodging.Units = "dimensionless";
            paramPhotosynthesisReductionAtFullLodging.URL = "";
            paramPhotosynthesisReductionAtFullLodging.VarType = VarInfo.Type.Parameter;
            paramPhotosynthesisReductionAtFullLodging.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
            parameters.Add(paramPhotosynthesisReductionAtFullLodging);
            mo.Parameters = parameters;

            //Inputs
            List<PropertyDescription> inputs = new List<PropertyDescription>();
            // Each input links a property name to its domain class and its static VarInfo. Two
            // inputs come from States and one from Rates, the same three values that
            // TestPreConditions range-checks.
            PropertyDescription inputPropertyDescription_ConversionEfficiency = new PropertyDescription();
            inputPropertyDescription_ConversionEfficiency.DomainClassType = typeof(States);
            inputPropertyDescription_ConversionEfficiency.PropertyName = "ConversionEfficiency";
            inputPropertyDescription_ConversionEfficiency.PropertyType
                = StatesVarInfo.ConversionEfficiency.ValueType.TypeForCurrentValue;
            inputPropertyDescription_ConversionEfficiency.PropertyVarInfo = StatesVarInfo.ConversionEfficiency;
            inputs.Add(inputPropertyDescription_ConversionEfficiency);

            PropertyDescription inputPropertyDescription_LodgingDamageScoreOnPhotosynthesis = new PropertyDescription();
            inputPropertyDescription_LodgingDamageScoreOnPhotosynthesis.DomainClassType = typeof(States);
            inputPropertyDescription_LodgingDamageScoreOnPhotosynthesis.PropertyName = "LodgingDamageScoreOnPhotosynthesis";
            inputPropertyDescription_LodgingDamageScoreOnPhotosynthesis.PropertyType
                = StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.ValueType.TypeForCurrentValue;
            inputPropertyDescription_LodgingDamageScoreOnPhotosynthesis.PropertyVarInfo = StatesVarInfo.LodgingDamageScoreOnPhotosynthesis;
            inputs.Add(inputPropertyDescription_LodgingDamageScoreOnPhotosynthesis);

            PropertyDescription inputPropertyDescription_InterceptedPARRate = new PropertyDescription();
            inputPropertyDescription_InterceptedPARRate.DomainClassType = typeof(Rates);
            inputPropertyDescription_InterceptedPARRate.PropertyName = "InterceptedPARRate";
            inputPropertyDescription_InterceptedPARRate.PropertyType
                = RatesVarInfo.InterceptedPARRate.ValueType.TypeForCurrentValue;
            inputPropertyDescription_InterceptedPARRate.PropertyVarInfo = RatesVarInfo.InterceptedPARRate;
            inputs.Add(inputPropertyDescription_InterceptedPARRate);

            mo.Inputs = inputs;

            //Outputs.
            List<PropertyDescription> outputs = new List<PropertyDescription>();
            // Two outputs: the step's rate, stored in Rates, and the accumulated total, stored in
            // States. Estimate writes both.
            PropertyDescription outputPropertyDescription_GrossPhotosynthesisRate = new PropertyDescription();
            outputPropertyDescription_GrossPhotosynthesisRate.DomainClassType = typeof(Rates);
            outputPropertyDescription_GrossPhotosynthesisRate.PropertyName = "GrossPhotosynthesisRate";
            outputPropertyDescription_GrossPhotosynthesisRate.PropertyType
                = RatesVarInfo.GrossPhotosynthesisRate.ValueType.TypeForCurrentValue;
            outputPropertyDescription_GrossPhotosynthesisRate.PropertyVarInfo = RatesVarInfo.GrossPhotosynthesisRate;
            outputs.Add(outputPropertyDescription_GrossPhotosynthesisRate);

            PropertyDescription outputPropertyDescription_GrossPhotosynthesis = new PropertyDescription();
            outputPropertyDescription_GrossPhotosynthesis.DomainClassType = typeof(States);
            outputPropertyDescription_GrossPhotosynthesis.PropertyName = "GrossPhotosynthesis";
            outputPropertyDescription_GrossPhotosynthesis.PropertyType
                = StatesVarInfo.GrossPhotosynthesis.ValueType.TypeForCurrentValue;
            outputPropertyDescription_GrossPhotosynthesis.PropertyVarInfo = StatesVarInfo.GrossPhotosynthesis;
            outputs.Add(outputPropertyDescription_GrossPhotosynthesis);

            mo.Outputs = outputs;

            //Associated strategies.
            List<String> associatedStrategies = new List<String>();

            // The list is left empty, so the options name no other strategy to run with this one.
            mo.AssociatedStrategies = associatedStrategies;

            // Finally.
            m_moManager = new ModellingOptionsManager(mo);
            // Sets the name, description, bounds, default, units and value type of the shared
            // static VarInfo. Id, Size and VarType are not set here, unlike on the parameter added
            // to the options above.
            Init_PhotosynthesisReductionAtFullLodgingVarInfo();

            #endregion Instantiation of ModellingOptions
            
            // Must run after the strategy properties can be read. Description, URL and Domain only
            // return constants, so no earlier step is needed.
            Init_PublisherData();
        }
        #endregion Constructors

        #region Methods Implementing Abstract Members of Parent Classes

        public string Description
        {
            get
            {
                // Returns the same text as the class summary, with an HTML break and a newline. It
                // is published under the key "Description".
                return "Computes the gross photosynthesis.<br></br>\nThe increment of dry mass pertaining to " +
                        "Gross Photosynthesis is estimated by:";
            }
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
            get
            {
                return "";
            }
        }

        public bool IsContext
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a new empty list on each call, so no time step values are declared.
        /// </summary>
        public IList<int> TimeStep
        {
            get 
            {
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }

        /// <summary>
        /// Initializes the publisher data of the Strategy.
        /// </summary>
        private void Init_PublisherData()
        {
            // A new PublisherData is created on each call, so calling this again would replace
            // earlier entries instead of adding duplicates.
            this.m_PublisherData = new PublisherData();
            m_PublisherData.Add("Description", this.Description);
            m_PublisherData.Add("URL", this.URL);
            m_PublisherData.Add("Domain", this.Domain);
        }
        public PublisherData PublisherData
        {
            get
            {
                return this.m_PublisherData;
            }
        }
        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                return m_moManager;
            }
        }

        /// <summary>
        /// Lists the domain classes in the same order as the Update and Estimate parameters: Rates,
        /// States, Auxiliary, States again for states1, Exogenous, RatesExternal, StatesExternal,
        /// ActEvents.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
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
        /// Reads and writes the parameter's CurrentValue in the manager, not the static VarInfo.
        /// The getter casts CurrentValue to double. Both accessors throw a plain Exception if no
        /// parameter with that name is registered.
        /// </summary>
        public double PhotosynthesisReductionAtFullLodging
        {
            get
            {
                VarInfo paramVarInfo = this.m_moManager.GetParameterByName("PhotosynthesisReductionAtFullLodging");
                if (paramVarInfo != null)
                    return (double)paramVarInfo.CurrentValue;
                else
                    throw new Exception("Cannot find the VarInfo of the parameter named PhotosynthesisReductionAtFullLodging.");
            }
            set
            {
                VarInfo paramVarInfo = this.m_moManager.GetParameterByName("PhotosynthesisReductionAtFullLodging");
                if (paramVarInfo != null)
                    paramVarInfo.CurrentValue = value;
                else
                    throw new Exception("Cannot find the VarInfo of the parameter named PhotosynthesisReductionAtFullLodging.");
            }
        }

        /// <summary>
        /// Delegates to the manager, which resets the registered parameter to its DefaultValue,
        /// 0.28.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            this.m_moManager.SetParametersDefaultValue();
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Static, so it changes the single VarInfo shared by every instance. Setting it does not
        /// change the parameter value that Estimate uses, which is read from the manager.
        /// </summary>
        private static void Init_PhotosynthesisReductionAtFullLodgingVarInfo()
        {
            PhotosynthesisReductionAtFullLodgingVarInfo.Name
                = "PhotosynthesisReductionAtFullLodging";
            PhotosynthesisReductionAtFullLodgingVarInfo.Description
                = "Reduction of photosynthesis as expected with lodged plants (adimensional).";
            PhotosynthesisReductionAtFullLodgingVarInfo.MaxValue = 1d;
            PhotosynthesisReductionAtFullLodgingVarInfo.MinValue = 0d;
            PhotosynthesisReductionAtFullLodgingVarInfo.DefaultValue = 0.28;
            PhotosynthesisReductionAtFullLodgingVarInfo.Units = "dimensionless";
            PhotosynthesisReductionAtFullLodgingVarInfo.ValueType
                = VarInfoValueTypes.GetInstanceForName("Double");
        }
        /// <summary>
        /// Defined locally for convenience. This might be an input.
        /// </summary>
        public static VarInfo PhotosynthesisReductionAtFullLodgingVarInfo
        {
            // Returns the shared static field filled by
            // Init_PhotosynthesisReductionAtFullLodgingVarInfo, not the parameter held by the
            // manager.
            get
            {
                return m_PhotosynthesisReductionAtFullLodging;
            }
        }

        #endregion

        #region Model methods
        /// <summary>
        /// 1 Gross photosynthesis Reduced by lodging at time step t
        /// Very basic approach in this first version of the model: reduce cane 
        /// photosynthesis by up to 28% if totally lodged with linear reduction
        /// </summary>
        /// <param name="rates">Rate class</param>
        /// <param name="states">State class</param>
        /// <param name="auxiliary">auxiliary class</param>
        /// <param name="states1">State1 class</param>
        /// <param name="exogenous">Exogenous class</param>
        /// <param name="ratesexternal">RatesExternal class</param>/// unused class
        /// <param name="statesexternal">StatesExternal class</param> unused class
        /// <param name="callID"></param>
        /// <returns></returns>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, string callID)
        {
            // Checks the outputs after Estimate has run. The rate comes from rates and the
            // accumulated total from states1, matching where Estimate writes them.
            try
            {
                #region Assign to Rate & State VarInfos that will be included in the conditions verified.
                // The range conditions are built from the static VarInfos, so their CurrentValue
                // must be set before the conditions are created and verified. These VarInfos are
                // shared, so the values stay there after the call.
                RatesVarInfo.GrossPhotosynthesisRate.CurrentValue = rates.GrossPhotosynthesisRate;
                StatesVarInfo.GrossPhotosynthesis.CurrentValue = states1.GrossPhotosynthesis;
                #endregion Assign
                #region Create ConditionsCollection postconditions
                // The same Preconditions helper verifies postconditions here. A condition is added
                // only if RangeBasedCondition supports that VarInfo's value type, so an
                // unsupported type is silently left unchecked.
                ConditionsCollection postconditions = new ConditionsCollection();
                Preconditions pre = new Preconditions();
                RangeBasedCondition conditionPostGrossPhotosynthesisRate = new RangeBasedCondition(RatesVarInfo.GrossPhotosynthesisRate);
                if (conditionPostGrossPhotosynthesisRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.GrossPhotosynthesisRate.ValueType))
                {
                    postconditions.AddCondition(conditionPostGrossPhotosynthesisRate);
                }
                RangeBasedCondition conditionPostGrossPhotosynthesis = new RangeBasedCondition(StatesVarInfo.GrossPhotosynthesis);
                if (conditionPostGrossPhotosynthesis.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.GrossPhotosynthesis.ValueType))
                {
                    postconditions.AddCondition(conditionPostGrossPhotosynthesis);
                }
                // An empty or null string means every added condition passed. Otherwise the
                // message is passed to TestsOut with the repetition flag set, and is also returned
                // to the caller.
                string errorPrecondition
                  = pre.VerifyPostconditions(postconditions, callID);
                if (!string.IsNullOrEmpty(errorPrecondition))
                {
                    pre.TestsOut(errorPrecondition, /* mustAskRepetition*/true,
                    "Postcondition violation in " + this.GetType().Name);
                }
                return errorPrecondition;
                #endregion Create ConditionsCollection postconditions
            }
            catch (Exception ex)
            {
                // Any exception from assigning values or verifying is rethrown as a new Exception
                // naming this class, with the original kept as the inner exception.
                string exceptionMsg
                  = "Exception while checking postconditions in "
                  + this.GetType().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }


        /// <summary>
        /// 1 Gross photosynthesis Reduced by lodging at time step t
        /// Very basic approach in this first version of the model: reduce cane 
        /// photosynthesis by up to 28% if totally lodged with linear reduction
        /// </summary>
        /// <param name="rates">Rate class</param>
        /// <param name="states">State class</param>
        /// <param name="auxiliary">auxiliary class</param>
        /// <param name="states1">State1 class</param>
        /// <param name="exogenous">Exogenous class</param>
        /// <param name="ratesexternal">RatesExternal class</param>/// unused class
        /// <param name="statesexternal">StatesExternal class</param> unused class
        /// <param name="callID"></param>
        /// <returns></returns>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, string callID)
        {
            // Checks the three inputs from states and rates, plus the lodging parameter, before
            // Estimate runs.
            try
            {
                #region Assign to Rate & State VarInfos that will be included in the conditions verified.
                // Like the postcondition method, this copies the current values into the shared
                // static VarInfos before the conditions are created from them.
                StatesVarInfo.ConversionEfficiency.CurrentValue = states.ConversionEfficiency;
                StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.CurrentValue = states.LodgingDamageScoreOnPhotosynthesis;
                RatesVarInfo.InterceptedPARRate.CurrentValue = rates.InterceptedPARRate;
                #endregion Assign
                #region Create ConditionsCollection preConditions
                ConditionsCollection preconditions = new ConditionsCollection();
                Preconditions pre = new Preconditions();
                RangeBasedCondition conditionPreConversionEfficiency = new RangeBasedCondition(StatesVarInfo.ConversionEfficiency);
                if (conditionPreConversionEfficiency.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ConversionEfficiency.ValueType))
                {
                    preconditions.AddCondition(conditionPreConversionEfficiency);
                }
                RangeBasedCondition conditionPreLodgingDamageScoreOnPhotosynthesis = new RangeBasedCondition(StatesVarInfo.LodgingDamageScoreOnPhotosynthesis);
                if (conditionPreLodgingDamageScoreOnPhotosynthesis.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.ValueType))
                {
                    preconditions.AddCondition(conditionPreLodgingDamageScoreOnPhotosynthesis);
                }
                RangeBasedCondition conditionPreInterceptedPARRate = new RangeBasedCondition(RatesVarInfo.InterceptedPARRate);
                if (conditionPreInterceptedPARRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.InterceptedPARRate.ValueType))
                {
                    preconditions.AddCondition(conditionPreInterceptedPARRate);
                }
                // The parameter condition is added without the value type check used for the
                // inputs. Its range comes from the manager's VarInfo, 0 to 1, and
                // GetParameterByName returning null would surface as an exception caught below.
                preconditions.AddCondition(new RangeBasedCondition(m_moManager.GetParameterByName("PhotosynthesisReductionAtFullLodging")));
                // Returns an empty or null string when all checks pass. A non-empty message is
                // reported through TestsOut and then returned.
                string errorPrecondition
                  = pre.VerifyPreconditions(preconditions, callID);
                if (!string.IsNullOrEmpty(errorPrecondition))
                {
                    pre.TestsOut(errorPrecondition, /* mustAskRepetition*/true,
                    "Preconditions violation in " + this.GetType().Name);
                }
                return errorPrecondition;
                #endregion Create ConditionsCollection preConditions
            }
            catch (Exception ex)
            {
                string exceptionMsg
                  = "Exception while checking postconditions in "
                  + this.GetType().Name;
                throw new Exception(exceptionMsg, ex);
            }
        }
        /// <summary>
        /// Entry point for each time step. It only forwards to Estimate. Any exception is rethrown
        /// with the strategy name, the original exception type and message, and the original kept
        /// as the inner exception.
        /// </summary>
        public void Update( Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal,
                        statesexternal, actevents);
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
        /// Estimates gross photosynthesis considering the effect on a 
        /// fully lodged plant.
        /// </summary>
        /// <param name="rates">Rate class</param>
        /// <param name="states">State class</param>
        /// <param name="auxiliary">auxiliary class</param>
        /// <param name="states1">State1 class</param>
        /// <param name="exogenous">Exogenous class</param>
        /// <param name="ratesexternal">RatesExternal class</param>/// unused class
        /// <param name="statesexternal">StatesExternal class</param> unused class
        public void Estimate(Rates rates, States states, Auxiliary auxiliary,
            States states1, Exogenous exogenous, RatesExternal ratesexternal,
            StatesExternal statesexternal, ActEvents actevents)
        {
            //Photosynthesis on a fully lodged plant
            double photosynthesisReductionAtFullLodging = 1 - states1.LodgingDamageScoreOnPhotosynthesis * this.PhotosynthesisReductionAtFullLodging;
            // The powers combine to a fixed factor of 10^-6 × 10^4 = 0.01. For example, with
            // ConversionEfficiency 2, InterceptedPARRate 10, a damage score of 0.5 and the default
            // parameter 0.28, the reduction factor is 1 − 0.14 = 0.86, so the rate is 2 × 10 ×
            // 0.01 × 0.86 = 0.172. Efficiency and the damage score are read from states1, and the
            // PAR rate from rates.
            rates.GrossPhotosynthesisRate = states1.ConversionEfficiency * Math.Pow(10, -6) * rates.InterceptedPARRate 
                * Math.Pow(10, 4) * photosynthesisReductionAtFullLodging;
            // Adds the rate to the previous step's total in states and writes the result to
            // states1. With a previous total of 5 and the rate of 0.172 from above, the new total
            // is 5.172. Estimate must therefore run after the rate line above.
            states1.GrossPhotosynthesis = rates.GrossPhotosynthesisRate + states.GrossPhotosynthesis;
        }
        #endregion
    }
}
