/*
 * Computes one step of crop biomass growth: Estimate turns gross photosynthesis, growth
 * respiration and maintenance respiration rates into a net biomass rate and a new total biomass.
 * The constructor declares those rates as inputs, and the biomass rate and total as outputs,
 * through a ModellingOptionsManager, then fills the publisher entries. TestPreConditions and
 * TestPostConditions copy current values into the static VarInfo descriptors and run range checks
 * on them, so they share that descriptor state with every other user of RatesVarInfo and
 * StatesVarInfo. The post-check reads the state that Estimate writes, so it only gives a
 * meaningful result after Update has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JALDALIN.Cassandra.CaneML.Arungro.Properties;

using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;

using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Photosynthesis
{

    /// <summary>
    /// Provides the net crop biomass rate and the total crop biomass.
    /// </summary>
    /// <remarks>
    /// The biomass rate is the gross photosynthesis rate minus the growth respiration rate,
    /// scaled by the water stress factor for carbon assimilation. The total biomass is then
    /// increased by this rate and decreased by the maintenance respiration rate.
    /// </remarks>
    public class NetPhotosynthesis : IStrategyCane
    {
        /// <summary>
        /// Filled once by BuildPublisherData at the end of the constructor and returned as-is by
        /// the PublisherData property.
        /// </summary>
        PublisherData _PublisherData;
        /// <summary>
        /// Built once in the constructor from the option specification; SetParametersDefaultValue
        /// delegates to it.
        /// </summary>
        ModellingOptionsManager _ModellingOptionsManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetPhotosynthesis"/> class.
        /// </summary>
        public NetPhotosynthesis()
        {
            // Setting the option manager
            var myoptspec = new ModellingOptions
            {
                Parameters = new List<VarInfo>(),
                Inputs = new List<PropertyDescription>
                {    
                   new PropertyDescription{DomainClassType=typeof(Rates),
                                                PropertyName=RatesVarInfo.GrossPhotosynthesisRate.Name,
                                                PropertyType=RatesVarInfo.GrossPhotosynthesisRate.ValueType.TypeForCurrentValue,
                                                PropertyVarInfo=RatesVarInfo.GrossPhotosynthesisRate},
                   new PropertyDescription{DomainClassType=typeof(Rates),
                                                PropertyName=RatesVarInfo.GrowthRespirationRate.Name,
                                                PropertyType=RatesVarInfo.GrowthRespirationRate.ValueType.TypeForCurrentValue,
                                                PropertyVarInfo=RatesVarInfo.GrowthRespirationRate},
                   new PropertyDescription{DomainClassType=typeof(Rates),
                                                PropertyName=RatesVarInfo.MaintenanceRespirationRate.Name,
                                                PropertyType=RatesVarInfo.MaintenanceRespirationRate.ValueType.TypeForCurrentValue,
                                                PropertyVarInfo=RatesVarInfo.MaintenanceRespirationRate},
                },

                Outputs = new List<PropertyDescription>
                {
                    new PropertyDescription{DomainClassType=typeof(Rates),
                                                PropertyName=RatesVarInfo.TotalBiomassRate.Name,
                                                PropertyType=RatesVarInfo.TotalBiomassRate.ValueType.TypeForCurrentValue,
                                                PropertyVarInfo=RatesVarInfo.TotalBiomassRate},
                   
                   new PropertyDescription{DomainClassType=typeof(States),
                                                PropertyName=StatesVarInfo.TotalBiomass.Name,
                                                PropertyType=StatesVarInfo.TotalBiomass.ValueType.TypeForCurrentValue,
                                                PropertyVarInfo=StatesVarInfo.TotalBiomass},
                },
                AssociatedStrategies = new List<string>()
            };

            // The specification lists no parameters, so the manager is given only the three input
            // rates and the two outputs declared above.
            _ModellingOptionsManager = new ModellingOptionsManager(myoptspec);

            // Building the publisherdata
            BuildPublisherData();
        }

        /// <summary>
        /// Gets the description of the strategy.
        /// </summary>
        /// <value>
        /// The description of the strategy.
        /// </value>
        public string Description
        {
            // Text comes from the assembly resources, so it changes with the resource file and not
            // with this code.
            get { return Resources.NetPhotosynthesis_Description; }
        }

        /// <summary>
        /// Gets the URL of the wiki page describing the strategy.
        /// </summary>
        /// <value>
        /// The URL of the wiki page describing the strategy.
        /// </value>
        public string URL
        {
            // Returns the shared base wiki address from resources; no page specific to this
            // strategy is appended.
            get { return Resources.CommonStrings_WikiPageBaseURL; }
        }

        /// <summary>
        /// Gets the cassandra domain the strategy applies to.
        /// </summary>
        /// <value>
        /// The cassandra domain the strategy applies to.
        /// </value>
        public string Domain
        {
            // Same shared domain string used by other strategies that read this resource.
            get { return Resources.CommonStrings_CassandraCropDomain; }
        }

        /// <summary>
        /// Gets the type of the model strategy can be used for (eg. CERES, CropSyst).
        /// </summary>
        /// <value>
        /// The type of the model strategy can be used for.
        /// </value>
        public string ModelType { get { return "";}  } 

        /// <summary>
        /// Gets the isContext.
        /// </summary>
        /// <value>
        /// The isContext value that specifies that the strategy can be used as a context strategy. 
        /// Context strategies should be perfectly determined by the wide variety of available parameters. 
        /// The default assumption is that strategies cannot be used as a context strategy 
        /// because they cannot be determined without ambiguity.
        /// </value>
        public bool IsContext
        {
            get
            {
                // Fixed false, so the strategy is never offered as a context strategy.
                return false;
            }
        }

        /// <summary>
        /// Gets the timesteps of the strategy. This might have multiple different values in the most complex cases.
        /// </summary>
        /// <value>
        /// The timestep of the strategy.
        /// </value>
        public IList<int> TimeStep
        {
            get
            {
                // A new empty list is created on every call, so callers get no timestep values and
                // may modify the result without affecting later calls.
                IList<int> result = new List<int>();
                return result;
            }
        }

        /// <summary>
        /// Called once from the constructor; calling it again would replace the existing
        /// PublisherData object rather than adding to it.
        /// </summary>
        private void BuildPublisherData()
        {
            // Replaces any previous instance before the three fixed key-value pairs are added.
            _PublisherData = new PublisherData();
            _PublisherData.Add("PublisherKey1", "PublisherValue1");
            _PublisherData.Add("PublisherKey2", "PublisherValue2");
            _PublisherData.Add("PublisherKey3", "PublisherValue3");
        }

        /// <summary>
        /// Gets the publisher data.
        /// </summary>
        /// <value>
        /// The publisher data.
        /// </value>
        public PublisherData PublisherData { get { return _PublisherData; } }

        /// <summary>
        /// Gets the modelling options manager.
        /// </summary>
        /// <value>
        /// The modelling options manager.
        /// </value>
        public ModellingOptionsManager ModellingOptionsManager
        {
            // Same instance for the lifetime of the strategy, created in the constructor.
            get { return _ModellingOptionsManager; }
        }
        /// <summary>
        /// Gets the types of domain objects holding this strategy.
        /// </summary>
        /// <returns>The types of the domain objects holding this strategy.</returns>
        /// <remarks>This method will be used to retrieve the list of types for which the strategy selection will be done.</remarks>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The list is rebuilt on each call and holds the domain types in the same order as the
            // parameters of the Update and test methods; States appears twice, matching the states
            // and states1 parameters.
            var result = new List<Type>();
            result.Add(typeof(Rates));
                    result.Add(typeof(States));
                    result.Add(typeof(Auxiliary));
                    // Second States entry, in the position of the states1 parameter, which
                    // receives the updated total biomass.
                    result.Add(typeof(States));
                    result.Add(typeof(Exogenous));
                    result.Add(typeof(RatesExternal));
                    result.Add(typeof(StatesExternal));
                    // ActEvents is listed because Update and Estimate take it, even though the
                    // test methods do not.
                    result.Add(typeof(ActEvents));
            return result;
        }

        /// <summary>
        /// Sets the parameters to the default value.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            // Resets whatever parameters the manager holds; the option specification declares
            // none.
            _ModellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Tests the post conditions of the strategy.
        /// </summary>
        /// <remarks>
        /// Remembers to write values in all the output(s) this method checks.
        /// </remarks>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // Populating the model variables that are tested
                RatesVarInfo.TotalBiomassRate.CurrentValue = rates.TotalBiomassRate;
                // Reads from states1, the state Estimate writes, so this check validates the newly
                // computed total biomass rather than the previous one.
                StatesVarInfo.TotalBiomass.CurrentValue = states1.TotalBiomass;

                var diagnosticoutput = new ConditionsCollection();

                // Preconditions is used here for its VerifyPostconditions and TestsOut methods as
                // well.
                var checks = new Preconditions();

                // Checking RatesVarInfo.TotalBiomassRate for valid value: 
                var totalbiomassrate = new RangeBasedCondition(RatesVarInfo.TotalBiomassRate);
                // A range condition is added only when the variable's value type is one the
                // condition can handle; otherwise this output is silently left unchecked.
                if (totalbiomassrate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.TotalBiomassRate.ValueType))
                    diagnosticoutput.AddCondition(totalbiomassrate);

                var totalbiomass = new RangeBasedCondition(StatesVarInfo.TotalBiomass);
                if (totalbiomass.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalBiomass.ValueType))
                    diagnosticoutput.AddCondition(totalbiomass);

                // Returns an empty or null string when every added condition passes; any failure
                // text is collected into one string.
                var errorMessages = checks.VerifyPostconditions(diagnosticoutput, callID);
                // On failure the messages are also passed to TestsOut with a caption naming this
                // strategy type; the same text is returned either way.
                if (!string.IsNullOrEmpty(errorMessages))
                    checks.TestsOut(errorMessages, true, Resources.ComposedKeyCaption_StrategyMethodPostconditionCheckFailedMessagePrependix + GetType().Name);
                return errorMessages;
            }
            catch (Exception ex)
            {
                // Any exception during checking, including a null rates or states1 argument, is
                // rethrown with the strategy's type name, and the original is kept as the inner
                // exception.
                string exMessage = Messages.MessageString_StrategyPostconditionsTestingFailed + GetType().Name + Messages.ExceptionDetailsForUserFollows;
                throw new Exception(exMessage, ex);
            }
        }

        /// <summary>
        /// Tests the pre conditions of the strategy.
        /// </summary>
        /// <remarks>
        /// Remembers to read values from all the input(s) this method checks.
        /// </remarks>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            // Mirrors TestPostConditions but checks the three input rates, so it should run before
            // Update while those rates hold the values Estimate will use.
            try
            {
                // Populating the model variables that are tested
                RatesVarInfo.GrossPhotosynthesisRate.CurrentValue = rates.GrossPhotosynthesisRate;
                RatesVarInfo.GrowthRespirationRate.CurrentValue = rates.GrowthRespirationRate;
                // Maintenance respiration is checked here even though Estimate subtracts it from
                // the total outside the water stress scaling.
                RatesVarInfo.MaintenanceRespirationRate.CurrentValue = rates.MaintenanceRespirationRate;

                var diagnosticoutput = new ConditionsCollection();

                var checks = new Preconditions();

                // Checking RatesVarInfo.GrossPhotosynthesisRate for valid value: 
                var grossphotosynthesisrate = new RangeBasedCondition(RatesVarInfo.GrossPhotosynthesisRate);
                // As in the post-check, an input whose value type the range condition cannot
                // handle is skipped rather than reported.
                if (grossphotosynthesisrate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.GrossPhotosynthesisRate.ValueType))
                    diagnosticoutput.AddCondition(grossphotosynthesisrate);

                var growthrespirationrate = new RangeBasedCondition(RatesVarInfo.GrowthRespirationRate);
                if (growthrespirationrate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.GrowthRespirationRate.ValueType))
                    diagnosticoutput.AddCondition(growthrespirationrate);

                var maintenancerespirationrate = new RangeBasedCondition(RatesVarInfo.MaintenanceRespirationRate);
                if (maintenancerespirationrate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.MaintenanceRespirationRate.ValueType))
                    diagnosticoutput.AddCondition(maintenancerespirationrate);
                   
                // Uses VerifyPreconditions, so failures are reported as precondition failures for
                // this call identifier.
                var errorMessages = checks.VerifyPreconditions(diagnosticoutput, callID);
                if (!string.IsNullOrEmpty(errorMessages))
                    checks.TestsOut(errorMessages, true, Resources.ComposedKeyCaption_StrategyMethodPreconditionCheckFailedMessagePrependix + GetType().Name);
                return errorMessages;
            }
            catch (Exception ex)
            {
                // Wraps any failure in the checks themselves with the strategy's type name,
                // keeping the original exception as the inner one.
                string exMessage = Messages.MessageString_StrategyPreconditionsTestingFailed + GetType().Name + Messages.ExceptionDetailsForUserFollows;
                throw new Exception(exMessage, ex);
            }
        }

        /// <summary>
        /// Updates output values of the instance without checking their validity
        /// </summary>
        /// <remarks>This method calls Estimate and catches and wraps eventual exceptions raised by it.</remarks>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // No range checks run here; invalid inputs flow straight into Estimate.
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                // The message combines the strategy type name, the full type name of the original
                // exception and its message, so the cause stays readable even when only the outer
                // message is shown.
                string exMessage = Messages.MessageString_StrategyExecutionFailed1
                                  + GetType().Name
                                  + Messages.MessageString_StrategyExecutionFailed2
                                  + ex.GetType().FullName 
                                  + Messages.MessageString_StrategyExecutionFailed3 
                                  + ex.Message;

                // The original exception stays attached as the inner exception, so its stack trace
                // is not lost.
                throw new Exception(exMessage, ex);
            }
        }
/// <summary>
/// Estimates the net crop biomass rate and the total crop biomass.
/// </summary>
/// <remarks>
/// The biomass rate is scaled by the water stress factor for carbon assimilation.
/// </remarks>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // The water stress factor scales only the gross photosynthesis minus growth
            // respiration. For example, SWDF1 0.8, gross 10 and growth respiration 2 give 0.8 ×
            // (10 − 2) = 6.4; a factor of 0 gives a zero rate whatever the photosynthesis.
            rates.TotalBiomassRate = auxiliary.CropWaterStressCarbonAssimilation_SWDF1 *
                (rates.GrossPhotosynthesisRate - rates.GrowthRespirationRate);

            // Must run after the rate line, because it reads the rate just written. Reading states
            // and writing states1 keeps the previous total intact. For example, a total of 100, a
            // rate of 6.4 and maintenance respiration of 1.5 give 104.9. The result can fall below
            // the previous total, or below zero, when maintenance respiration exceeds the rate.
            states1.TotalBiomass = states.TotalBiomass + rates.TotalBiomassRate - rates.MaintenanceRespirationRate;
        }
    }
}
