/*
 * Computes a 0-or-1 anaerobic stress factor for root growth from soil water content and porosity,
 * and describes itself to the modelling framework as a strategy. The constructor registers two
 * inputs and one output with a ModellingOptionsManager, then fills in publisher metadata. A run
 * goes through Update, which hands the work to Estimate and wraps any failure. TestPreConditions
 * and TestPostConditions check each soil layer's values against range conditions. Both checks
 * share the framework's StatesExternalVarInfo descriptors and write each layer's value into them
 * before a condition is built.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootStress
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using EC.DORDALIA.MARS.ModelLayer.Strategy;
    using EC.DORDALIA.MARS.ModelLayer.Core;
    using JALDALIN.Cassandra.CaneML.Interfaces;
    using Cra = CRA.AgroManagement;
    using EC.DORDALIA.MARS.MetadataTypes;

    #endregion

    /// <summary>
    /// Implements IStrategyCane. Apart from metadata it keeps no model state of its own: it reads
    /// and writes everything through the domain objects passed into each call.
    /// </summary>
    public class AnaerobicStress : IStrategyCane
    {

        #region Class (Attributes)

        /// <summary>
        /// Filled once by InitializePublisherData in the constructor and exposed read-only through
        /// PublisherData.
        /// </summary>
        private PublisherData publisherData;
        /// <summary>
        /// Created in the constructor from the options built there; metadata queries and
        /// SetParametersDefaultValue go through it.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;

        #endregion

        #region Class (constructor)

        public AnaerobicStress()
        {
            // The options carry no parameters and no associated strategies, only the two soil
            // inputs and the single stress output that Estimate reads and writes.
            ModellingOptions _modellingOptions = new ModellingOptions();
            List<VarInfo> _parameters = new List<VarInfo>();


            _modellingOptions.Parameters = _parameters;
            List<PropertyDescription> _inputs = new List<PropertyDescription>();

            PropertyDescription SoilWaterContent = new PropertyDescription();
            SoilWaterContent.DomainClassType = typeof(StatesExternal);
            SoilWaterContent.PropertyName = "StatesExternal_SoilWaterContent";
            // The declared type comes from the descriptor's value type, so the input description
            // stays in step with StatesExternalVarInfo.
            SoilWaterContent.PropertyType = StatesExternalVarInfo.SoilWaterContent.ValueType.TypeForCurrentValue;
            SoilWaterContent.PropertyVarInfo = StatesExternalVarInfo.SoilWaterContent;
            _inputs.Add(SoilWaterContent);

            PropertyDescription SoilPorosity = new PropertyDescription();
            SoilPorosity.DomainClassType = typeof(StatesExternal);
            SoilPorosity.PropertyName = "StatesExternal_SoilPorosity";
            SoilPorosity.PropertyType = StatesExternalVarInfo.SoilPorosity.ValueType.TypeForCurrentValue;
            SoilPorosity.PropertyVarInfo = StatesExternalVarInfo.SoilPorosity;
            _inputs.Add(SoilPorosity);
            _modellingOptions.Inputs = _inputs;

            List<PropertyDescription> _outputs = new List<PropertyDescription>();

            // The output lives on StatesExternal as well, so Estimate reads its inputs from and
            // writes its result to the same object.
            PropertyDescription AnaerobicStressForRootGrowth = new PropertyDescription();
            AnaerobicStressForRootGrowth.DomainClassType = typeof(StatesExternal);
            AnaerobicStressForRootGrowth.PropertyName = "StatesExternal_AnaerobicStressForRootGrowth";
            AnaerobicStressForRootGrowth.PropertyType = StatesExternalVarInfo.AnaerobicStressForRootGrowth.ValueType.TypeForCurrentValue;
            AnaerobicStressForRootGrowth.PropertyVarInfo = StatesExternalVarInfo.AnaerobicStressForRootGrowth;
            _outputs.Add(AnaerobicStressForRootGrowth);

            _modellingOptions.Outputs = _outputs;
            List<string> _strategies = new List<string>();

            _modellingOptions.AssociatedStrategies = _strategies;
            // The manager is built only after every list is attached to the options; the two
            // initializers run after it.
            this.modellingOptionsManager = new ModellingOptionsManager(_modellingOptions);
            InitializeParameterValues();
            InitializePublisherData();
        }

        #endregion

        #region Class (Properties)

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return "Modelling water stress due to soil saturation";
            }
        }

        /// <summary>
        /// Url of the model
        /// </summary>
        public string URL
        {
            get
            {
                return "http://mars.dordalia.ec.europa.eu";
            }
        }

        /// <summary>
        /// Domain of the model
        /// </summary>
        public string Domain
        {
            get
            {
                return "CanegroModel";
            }
        }

        /// <summary>
        /// Type of model
        /// </summary>
        public string ModelType
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// True if the current stategy is used as Context
        /// </summary>
        public bool IsContext
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Timestep of the model
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                // Each call returns a new empty list, so additions made by a caller are not kept.
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }

        #endregion

        #region IAnnotatable Members

        private void InitializePublisherData()
        {
            // Called once from the constructor; each run replaces the field with a fresh
            // PublisherData holding the three keys below, each with an empty value.
            this.publisherData = new PublisherData();
            this.publisherData.Add("Id", "");
            this.publisherData.Add("Pubblicatoredata", "");
            this.publisherData.Add("Pubblicatoreversione", "");
        }

        public PublisherData PublisherData
        {
            get { return this.publisherData; }
        }


        #endregion

        #region IStrategy and IMetadataContained Members

        /// <summary>
        /// Property to get ModellingOptionsManager
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                return this.modellingOptionsManager;
            }
        }

        /// <summary>
        /// Gets the types of the domains classes associated with the strategies .
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The order follows the parameter list of Update and Estimate, where States appears
            // twice, as states and states1.
            List<Type> types = new List<Type>();
            types.Add(typeof(Rates));
            types.Add(typeof(States));
            types.Add(typeof(Auxiliary));
            types.Add(typeof(States));
            types.Add(typeof(Exogenous));
            types.Add(typeof(RatesExternal));
            types.Add(typeof(StatesExternal));
            types.Add(typeof(Cra.ActEvents));
            return types;
        }

        /// <summary>
        /// Initialize Parameter values to their default values
        /// </summary>
        public void SetParametersDefaultValue()
        {
            // Delegates to the manager, which holds the parameter list given in the constructor;
            // here that list is empty.
            this.ModellingOptionsManager.SetParametersDefaultValue();
        }

        #endregion

        private static void InitializeParameterValues()
        {

        }

        #region TestPostConditions

        /// <summary>
        /// Test Post conditions
        /// </summary>
        public string TestPostConditions(
            Rates rates,
            States states,
            Auxiliary auxiliary,
            States states1,
            Exogenous exogenous,
            RatesExternal ratesexternal,
            StatesExternal statesexternal,
            string callID)
        {
            try
            {
                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                // Range conditions are added layer by layer. With no layers the collection stays
                // empty and is still passed to verification.
                for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
                {
                    // The layer's value is stored into the shared descriptor before the condition
                    // is built from it, so each condition is created while the descriptor holds
                    // that layer's value.
                    StatesExternalVarInfo.AnaerobicStressForRootGrowth.CurrentValue = statesexternal.SoilLayers[i].AnaerobicStressForRootGrowth;
                    RangeBasedCondition rangeBasedVariable1 = new RangeBasedCondition(StatesExternalVarInfo.AnaerobicStressForRootGrowth);
                    // A condition is kept only when it accepts the descriptor's value type;
                    // otherwise that layer goes unchecked.
                    if (rangeBasedVariable1.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.AnaerobicStressForRootGrowth.ValueType))
                    {
                        conditionsCollection.AddCondition(rangeBasedVariable1);
                    }
                }

                // The returned message decides what follows: when it is null or empty, TestsOut is
                // not called.
                string returnMessage = preconditions.VerifyPostconditions(conditionsCollection, callID);

                if (!string.IsNullOrEmpty(returnMessage))
                {
                    // A non-empty message is both reported through TestsOut and returned to the
                    // caller.
                    preconditions.TestsOut(returnMessage, true, "Errors in postconditions for strategy: " + this.GetType().Name);
                }
                return returnMessage;
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Error in verifying post conditions for strategy: " + this.GetType().Name + ". Exception is: ";
                // Any failure in the block, for example a null statesexternal or SoilLayers, is
                // rethrown with the strategy name and the original exception as the inner
                // exception.
                throw new Exception(exceptionMessage, exc);
            }
        }

        #endregion

        #region TestPreConditions

        /// <summary>
        /// Test Pre conditions
        /// </summary>
        public string TestPreConditions(
            Rates rates,
            States states,
            Auxiliary auxiliary,
            States states1,
            Exogenous exogenous,
            RatesExternal ratesexternal,
            StatesExternal statesexternal,
            string callID)
        {
            try
            {
                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
                {
                    // Both of the layer's values are written into their descriptors before either
                    // condition is built.
                    StatesExternalVarInfo.SoilWaterContent.CurrentValue = statesexternal.SoilLayers[i].SoilWaterContent;
                    StatesExternalVarInfo.SoilPorosity.CurrentValue = statesexternal.SoilLayers[i].SoilPorosity;
                    RangeBasedCondition rangeBasedVariable1 = new RangeBasedCondition(StatesExternalVarInfo.SoilWaterContent);
                    if (rangeBasedVariable1.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.SoilWaterContent.ValueType))
                    {
                        conditionsCollection.AddCondition(rangeBasedVariable1);
                    }

                    RangeBasedCondition rangeBasedVariable2 = new RangeBasedCondition(StatesExternalVarInfo.SoilPorosity);
                    // The porosity condition is added separately from the water content one, so
                    // each layer can contribute zero, one or two conditions.
                    if (rangeBasedVariable2.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.SoilPorosity.ValueType))
                    {
                        conditionsCollection.AddCondition(rangeBasedVariable2);
                    }
                }

                string returnMessage = preconditions.VerifyPreconditions(conditionsCollection, callID);

                if (!string.IsNullOrEmpty(returnMessage))
                {
                    // The header names the concrete strategy type so the report can be traced to
                    // this class.
                    preconditions.TestsOut(returnMessage, true, "Errors in preconditions for strategy: " + this.GetType().Name);
                }
                return returnMessage;
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Error in verifying pre conditions for strategy: " + this.GetType().Name + ". Exception is: ";
                throw new Exception(exceptionMessage, exc);
            }
        }

        #endregion

        #region main
        public void Update(
            Rates rates,
            States states,
            Auxiliary auxiliary,
            States states1,
            Exogenous exogenous,
            RatesExternal ratesexternal,
            StatesExternal statesexternal,
            Cra.ActEvents actevents)
        {
            try
            {
                // Update itself only adds the exception wrapping below; all the computation
                // happens in Estimate.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                // The message holds the strategy name, the exception's full type name and its
                // message; the original is kept as the inner exception.
                string message = "An exception occurred while running strategy " + GetType().Name + ".\n\n" + "Exception:" + e.GetType().FullName + ".\n\n" + "Description:" + e.Message;
                throw new Exception(message, e);
            }
        }
        public void Estimate(
                             Rates rates,
                             States states,
                             Auxiliary auxiliary,
                             States states1,
                             Exogenous exogenous,
                             RatesExternal ratesexternal,
                             StatesExternal statesexternal,
                             Cra.ActEvents actevents)
        {
            // Reads SoilWaterContent and SoilPorosity directly on statesexternal and writes a
            // single value back. The factor is 0.0 when water content comes within 0.05 of
            // porosity and 1.0 otherwise. Example: porosity 0.45 gives a threshold of 0.40, so
            // content 0.42 yields 0.0 and content 0.30 yields 1.0. Content at the threshold itself
            // counts as saturated, because the comparison is greater-or-equal.
            if (statesexternal.SoilWaterContent >= (statesexternal.SoilPorosity - 0.05))
            {
                statesexternal.AnaerobicStressForRootGrowth = 0.0;
            }
            else
            {
                statesexternal.AnaerobicStressForRootGrowth = 1.0;
            }
        }

        #endregion main

        #region localfunctions

        #endregion localfunctions
    }


}
