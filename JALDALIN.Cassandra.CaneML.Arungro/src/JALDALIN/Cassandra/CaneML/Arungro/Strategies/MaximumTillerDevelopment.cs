/*
 * Computes an auxiliary maximum tiller population from the current root biomass, using a curve
 * that rises from a base biomass to a peak at an optimum and falls to zero at a maximum, scaled by
 * a peak-population parameter. The constructor describes the four parameters, the one input and
 * the one output, and hands them to a ModellingOptionsManager that then holds the parameter
 * values. It also fills the static parameter VarInfos and the publisher data. Parameter properties
 * read and write through that manager by name on every access. The pre- and post-condition tests
 * range-check the input with the parameters, and the output, by copying values into shared static
 * VarInfos first. Update only wraps Estimate to add context to failures.
 */
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System;
using System.Linq;
using System.Collections.Generic;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies
{
    /// <summary>
    /// Maximum tiller population simulated as a function of root biomass.
    /// </summary>
    public class MaximumTillerDevelopment : global::JALDALIN.Cassandra.CaneML.Interfaces.IStrategyCane
    {
        #region General Information about the Strategy
        public string Description       { get { return "Maximum tiller population is simulated as a function of root biomass"; } }
        public string URL                { get { return "http://www.cropmodels.example"; } }
        public string Domain             { get { return "Crop Specific"; } }
        public string ModelType          { get { return ""; } }
        public bool IsContext            { get { return false; } }
        /// <summary>
        /// Returns a new empty list on each call, so the list holds no time steps and a caller
        /// cannot change shared state through it.
        /// </summary>
        public IList<int> TimeStep       { get { IList<int> stps = new List<int>(); return stps; } }
        #endregion

        #region Private fields

        /// <summary>
        /// Assigned once by SetPublisherData in the constructor and returned unchanged by the
        /// PublisherData property.
        /// </summary>
        private PublisherData publisherData;
        /// <summary>
        /// Holds the parameter VarInfos built in the constructor. Every parameter property and both
        /// condition tests look parameters up here by name, so it must be assigned before any of
        /// them run.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;
        #endregion

        #region Constructor
        /// <summary>
        /// Works in a fixed order: parameters, inputs, outputs and associated strategies go into
        /// modOptStrategy, the manager is built from it, and then the static metadata and the
        /// publisher data are set.
        /// </summary>
        public MaximumTillerDevelopment()
        {
            // Collects parameters, inputs, outputs and associated strategies, and must be complete
            // before it is passed to the ModellingOptionsManager below.
            ModellingOptions modOptStrategy = new ModellingOptions();

            #region Strategy Parameters

            List<VarInfo> parameters = new List<VarInfo>();

            // This local has the same name as a static field further down and hides it inside the
            // constructor. The VarInfo stored in the manager is therefore a separate object from
            // the one MaximumTillerPopulationVarInfo returns.
            VarInfo p_MaximumTillerPopulation = new VarInfo();
            // The default of 32 lies inside the 0 to 50 range that TestPreConditions later checks
            // through a RangeBasedCondition.
            p_MaximumTillerPopulation.DefaultValue = 32.0;
            p_MaximumTillerPopulation.Description = "Maximum tiller population [tillers/m2]. Valore standard = 32.0";
            // All four parameters get Id 0; this class always looks parameters up by Name, never
            // by Id.
            p_MaximumTillerPopulation.Id = 0;
            p_MaximumTillerPopulation.MaxValue = 50.0;
            p_MaximumTillerPopulation.MinValue = 0.0;
            p_MaximumTillerPopulation.Name = "MaximumTillerPopulation";
            p_MaximumTillerPopulation.Size = 1;
            p_MaximumTillerPopulation.Units = "tillers/m2";
            p_MaximumTillerPopulation.URL="";
            p_MaximumTillerPopulation.VarType = VarInfo.Type.Basic;
            p_MaximumTillerPopulation.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
            parameters.Add(p_MaximumTillerPopulation);

            // A default of 0 makes the rising part of the curve in Estimate start at zero root
            // biomass.
            VarInfo p_BaseRootBiomassForTillerDevelopment = new VarInfo();
            p_BaseRootBiomassForTillerDevelopment.DefaultValue = 0.0;
            p_BaseRootBiomassForTillerDevelopment.Description = "Root biomass below which no tillers are set [kg/m2]. Valore standard = 0.0";
            p_BaseRootBiomassForTillerDevelopment.Id = 0;
            p_BaseRootBiomassForTillerDevelopment.MaxValue = 5.0;
            p_BaseRootBiomassForTillerDevelopment.MinValue = 0.0;
            p_BaseRootBiomassForTillerDevelopment.Name = "BaseRootBiomassForTillerDevelopment";
            p_BaseRootBiomassForTillerDevelopment.Size = 1;
            p_BaseRootBiomassForTillerDevelopment.Units = "kg/m2";
            p_BaseRootBiomassForTillerDevelopment.URL="";
            p_BaseRootBiomassForTillerDevelopment.VarType = VarInfo.Type.Basic;
            p_BaseRootBiomassForTillerDevelopment.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
            parameters.Add(p_BaseRootBiomassForTillerDevelopment);

            // Estimate's curve needs base, optimum and maximum in increasing order. With the
            // defaults 0, 10 and 20, the population peaks at 10 kg/m2 and reaches 0 at 20 kg/m2.
            VarInfo p_OptimumRootBiomassForTillerDevelopment = new VarInfo();
            p_OptimumRootBiomassForTillerDevelopment.DefaultValue = 10.0;
            p_OptimumRootBiomassForTillerDevelopment.Description = "Optimum root biomass above which no tiller mortality occurs [kg/m2] Valore standard = 10.0";
            p_OptimumRootBiomassForTillerDevelopment.Id = 0;
            p_OptimumRootBiomassForTillerDevelopment.MaxValue = 20.0;
            p_OptimumRootBiomassForTillerDevelopment.MinValue = 0.0;
            p_OptimumRootBiomassForTillerDevelopment.Name = "OptimumRootBiomassForTillerDevelopment";
            p_OptimumRootBiomassForTillerDevelopment.Size = 1;
            p_OptimumRootBiomassForTillerDevelopment.Units = "kg/m2";
            p_OptimumRootBiomassForTillerDevelopment.URL="";
            p_OptimumRootBiomassForTillerDevelopment.VarType = VarInfo.Type.Basic;
            p_OptimumRootBiomassForTillerDevelopment.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
            parameters.Add(p_OptimumRootBiomassForTillerDevelopment);

            // The 0 to 30 range overlaps the optimum's 0 to 20 range, so the per-parameter range
            // checks alone do not make the maximum exceed the optimum.
            VarInfo p_MaximumRootBiomassForTillerDevelopment = new VarInfo();
            p_MaximumRootBiomassForTillerDevelopment.DefaultValue = 20.0;
            p_MaximumRootBiomassForTillerDevelopment.Description = "Root biomass above which to set MaximumTillerPopulation =0 Valore standard = 20.0";
            p_MaximumRootBiomassForTillerDevelopment.Id = 0;
            p_MaximumRootBiomassForTillerDevelopment.MaxValue = 30.0;
            p_MaximumRootBiomassForTillerDevelopment.MinValue = 0.0;
            p_MaximumRootBiomassForTillerDevelopment.Name = "MaximumRootBiomassForTillerDevelopment";
            p_MaximumRootBiomassForTillerDevelopment.Size = 1;
            p_MaximumRootBiomassForTillerDevelopment.Units = "kg/m2";
            p_MaximumRootBiomassForTillerDevelopment.URL="";
            p_MaximumRootBiomassForTillerDevelopment.VarType = VarInfo.Type.Basic;
            p_MaximumRootBiomassForTillerDevelopment.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
            parameters.Add(p_MaximumRootBiomassForTillerDevelopment);

            #endregion

            #region The Strategy Attributes
            // Estimate does not rely on the order of this list, because every lookup goes by Name.
            modOptStrategy.Parameters = parameters;
            #endregion

            #region The Strategy Inputs
            List<PropertyDescription> inp_Properties = new List<PropertyDescription>();

            // Root biomass is the only value Estimate reads from the domain objects. This entry
            // describes it with the shared StatesVarInfo metadata.
            inp_Properties.Add(new PropertyDescription()
            {
                DomainClassType = typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.States),
                PropertyName = global::JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass.Name,
                PropertyType = global::JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass.ValueType.TypeForCurrentValue,
                PropertyVarInfo = global::JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass
            });

            modOptStrategy.Inputs = inp_Properties;
            #endregion

            #region The Strategy Outputs
            List<PropertyDescription> out_Properties = new List<PropertyDescription>();

            // This is the single output; Estimate writes no other property of the Auxiliary
            // object.
            out_Properties.Add(new PropertyDescription()
            {
                DomainClassType = typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary),
                PropertyName = global::JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.MaximumTillerPopulation.Name,
                PropertyType = global::JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.MaximumTillerPopulation.ValueType.TypeForCurrentValue,
                PropertyVarInfo = global::JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.MaximumTillerPopulation
            });
            modOptStrategy.Outputs = out_Properties;
            #endregion

            #region The Associated Strategies
            // Left empty, since this strategy calls no other strategy.
            List<string> associatedStrategies = new List<string>();
            modOptStrategy.AssociatedStrategies = associatedStrategies;

            #endregion

            #region The Strategy ModellingOptionsManager
            // Created only after modOptStrategy is fully filled, because the manager serves the
            // parameters from it.
            this.modellingOptionsManager = new ModellingOptionsManager(modOptStrategy);

            #endregion

            // Although static, it runs on every construction. It writes the same constant values
            // to the shared VarInfos each time, so repeated construction leaves them as they were.
            RegisterParametersAndOptions();

            SetPublisherData();
        }
        #endregion

        #region Static Attributes
        /// <summary>
        /// Shared by all instances and exposed through the static VarInfo properties. Only
        /// RegisterParametersAndOptions fills them, and it sets no Id, Size, VarType or URL on
        /// them.
        /// </summary>
        private static VarInfo p_MaximumTillerPopulation = new VarInfo();
        private static VarInfo p_BaseRootBiomassForTillerDevelopment = new VarInfo();
        private static VarInfo p_OptimumRootBiomassForTillerDevelopment = new VarInfo();
        private static VarInfo p_MaximumRootBiomassForTillerDevelopment = new VarInfo();
        #endregion


        #region Metadata Properties

        private void SetPublisherData()
        {
            this.publisherData = new PublisherData
            {
                { "Publisher", "Example Publisher" },
                { "PublicationMode", "" },
                { "RightsOwner", "" }
            };
        }

        public PublisherData PublisherData { get { return this.publisherData; } }
        #endregion

        #region Global Properties

        public global::EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager ModellingOptionsManager { get { return this.modellingOptionsManager; } }

        /// <summary>
        /// Provides the list of DomainClasses types that this strategy supports.
        /// </summary>
        /// <returns>A list of the supported DomainClass types.</returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The order matches the parameters of Update, Estimate and the condition tests: rates,
            // states, auxiliary, new states, exogenous, external rates, external states, events.
            List<Type> domainClassesTypes = new List<Type>();

            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.Rates));                // model rates
            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.States));                // model current states
            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));             // model auxiliary
            // States appears twice because the current and the new states share one type; this
            // second entry matches the states1 parameter.
            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.States));  // model new states
            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));             // model exogenous
            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));         // external rates
            domainClassesTypes.Add(typeof(global::JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));        // external states
            domainClassesTypes.Add(typeof(global::CRA.AgroManagement.ActEvents));                                       // c# events
            return domainClassesTypes;
        }
        #endregion

        #region Parameters Properties


        public double MaximumTillerPopulation
        {

            // Looks the parameter up by name on every read and unboxes CurrentValue as a double. A
            // missing name throws, and the cast throws if CurrentValue does not hold a boxed
            // double.
            get { VarInfo var = this.modellingOptionsManager.GetParameterByName("MaximumTillerPopulation"); if (var != null) return (double)var.CurrentValue; else throw new Exception("Parameter MaximumTillerPopulation not found"); }

            // The write goes straight to the manager's VarInfo, so Estimate sees the new value on
            // its next call. No range check happens here; ranges are checked only in
            // TestPreConditions.
            set { VarInfo var = this.modellingOptionsManager.GetParameterByName("MaximumTillerPopulation"); if (var != null) var.CurrentValue = value; else throw new Exception("Parameter MaximumTillerPopulation not found"); }

        }

        public double BaseRootBiomassForTillerDevelopment
        {

            // Same lookup-by-name pattern: the string must match exactly the Name given to the
            // VarInfo in the constructor, or every access throws.
            get { VarInfo var = this.modellingOptionsManager.GetParameterByName("BaseRootBiomassForTillerDevelopment"); if (var != null) return (double)var.CurrentValue; else throw new Exception("Parameter BaseRootBiomassForTillerDevelopment not found"); }

            set { VarInfo var = this.modellingOptionsManager.GetParameterByName("BaseRootBiomassForTillerDevelopment"); if (var != null) var.CurrentValue = value; else throw new Exception("Parameter BaseRootBiomassForTillerDevelopment not found"); }

        }


        public double OptimumRootBiomassForTillerDevelopment
        {

            // Estimate divides by the difference between this value and the base and by the
            // difference between the maximum and this value, so its position between them shapes
            // the whole curve.
            get { VarInfo var = this.modellingOptionsManager.GetParameterByName("OptimumRootBiomassForTillerDevelopment"); if (var != null) return (double)var.CurrentValue; else throw new Exception("Parameter OptimumRootBiomassForTillerDevelopment not found"); }

            set { VarInfo var = this.modellingOptionsManager.GetParameterByName("OptimumRootBiomassForTillerDevelopment"); if (var != null) var.CurrentValue = value; else throw new Exception("Parameter OptimumRootBiomassForTillerDevelopment not found"); }

        }

        public double MaximumRootBiomassForTillerDevelopment
        {

            // Above this root biomass, Estimate forces the output to 0 whatever the curve gives.
            get { VarInfo var = this.modellingOptionsManager.GetParameterByName("MaximumRootBiomassForTillerDevelopment"); if (var != null) return (double)var.CurrentValue; else throw new Exception("Parameter MaximumRootBiomassForTillerDevelopment not found"); }

            set { VarInfo var = this.modellingOptionsManager.GetParameterByName("MaximumRootBiomassForTillerDevelopment"); if (var != null) var.CurrentValue = value; else throw new Exception("Parameter MaximumRootBiomassForTillerDevelopment not found"); }

        }



        public void SetParametersDefaultValue()
        {
            // Delegates to the manager, which holds the DefaultValue set on each parameter VarInfo
            // in the constructor.
            this.modellingOptionsManager.SetParametersDefaultValue();
        }
        #endregion

        #region VarInfo properties

        /// <summary>
        /// Sets the metadata of the static VarInfos of the model parameters.
        /// </summary>
        private static void RegisterParametersAndOptions()
        {
            // These values repeat those given to the manager's VarInfos in the constructor. A
            // changed default, range or description must be made in both places to keep them
            // matching.
            MaximumTillerPopulationVarInfo.Name = "MaximumTillerPopulation";
            MaximumTillerPopulationVarInfo.Description = "Maximum tiller population [tillers/m2]. Valore standard = 32.0";
            MaximumTillerPopulationVarInfo.MaxValue = 50;
            MaximumTillerPopulationVarInfo.MinValue = 0;
            MaximumTillerPopulationVarInfo.DefaultValue = 32;
            MaximumTillerPopulationVarInfo.Units = "tillers/m2";
            MaximumTillerPopulationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
        
            BaseRootBiomassForTillerDevelopmentVarInfo.Name = "BaseRootBiomassForTillerDevelopment";
            BaseRootBiomassForTillerDevelopmentVarInfo.Description = "Root biomass below which no tillers are set [kg/m2]. Valore standard = 0.0";
            BaseRootBiomassForTillerDevelopmentVarInfo.MaxValue = 5;
            BaseRootBiomassForTillerDevelopmentVarInfo.MinValue = 0;
            BaseRootBiomassForTillerDevelopmentVarInfo.DefaultValue = 0;
            BaseRootBiomassForTillerDevelopmentVarInfo.Units = "kg/m2";
            BaseRootBiomassForTillerDevelopmentVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
        
            OptimumRootBiomassForTillerDevelopmentVarInfo.Name = "OptimumRootBiomassForTillerDevelopment";
            OptimumRootBiomassForTillerDevelopmentVarInfo.Description = "Optimum root biomass above which no tiller mortality occurs [kg/m2] Valore standard = 10.0";
            OptimumRootBiomassForTillerDevelopmentVarInfo.MaxValue = 20;
            OptimumRootBiomassForTillerDevelopmentVarInfo.MinValue = 0;
            OptimumRootBiomassForTillerDevelopmentVarInfo.DefaultValue = 10;
            OptimumRootBiomassForTillerDevelopmentVarInfo.Units = "kg/m2";
            OptimumRootBiomassForTillerDevelopmentVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
            
            
            MaximumRootBiomassForTillerDevelopmentVarInfo.Name = "MaximumRootBiomassForTillerDevelopment";
            MaximumRootBiomassForTillerDevelopmentVarInfo.Description = "Root biomass above which to set MaximumTillerPopulation =0 Valore standard = 20.0";
            MaximumRootBiomassForTillerDevelopmentVarInfo.MaxValue = 30;
            MaximumRootBiomassForTillerDevelopmentVarInfo.MinValue = 0;
            MaximumRootBiomassForTillerDevelopmentVarInfo.DefaultValue = 20;
            MaximumRootBiomassForTillerDevelopmentVarInfo.Units = "kg/m2";
            MaximumRootBiomassForTillerDevelopmentVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("DOUBLE");
        }

        /// <summary>
        /// Returns the static object, not the VarInfo the manager holds, and no code here sets its
        /// CurrentValue.
        /// </summary>
        public static VarInfo MaximumTillerPopulationVarInfo { get { return p_MaximumTillerPopulation; } }

        public static VarInfo BaseRootBiomassForTillerDevelopmentVarInfo { get { return p_BaseRootBiomassForTillerDevelopment; } }

        public static VarInfo OptimumRootBiomassForTillerDevelopmentVarInfo { get { return p_OptimumRootBiomassForTillerDevelopment; } }

        public static VarInfo MaximumRootBiomassForTillerDevelopmentVarInfo { get { return p_MaximumRootBiomassForTillerDevelopment; } }
        #endregion

        #region Pre/post conditions
        /// <summary>
        /// Tests the range of the strategy output.
        /// </summary>
        public string TestPostConditions(global::JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, global::JALDALIN.Cassandra.CaneML.Interfaces.States states, global::JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, global::JALDALIN.Cassandra.CaneML.Interfaces.States states1, global::JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, global::JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, global::JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {

            try
            {
                // The range condition reads CurrentValue from the shared static VarInfo, so the
                // output is copied there first. That shared VarInfo then keeps the last value
                // checked.
                global::JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.MaximumTillerPopulation.CurrentValue = auxiliary.MaximumTillerPopulation;
                ConditionsCollection conditions = new ConditionsCollection();
                // A new Preconditions object is made on each call, and it both verifies the
                // conditions and shows any messages.
                Preconditions preconditions = new Preconditions();
                RangeBasedCondition cond_outMaximumTillerPopulation = new RangeBasedCondition(global::JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.MaximumTillerPopulation);
                // The output is added only if RangeBasedCondition supports its value type;
                // otherwise the collection stays empty and the output is not tested.
                if (cond_outMaximumTillerPopulation.ApplicableVarInfoValueTypes.Contains(global::JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.MaximumTillerPopulation.ValueType))
                {
                    conditions.AddCondition(cond_outMaximumTillerPopulation);
                }
                // Tests
                string result = preconditions.VerifyPostconditions(conditions, callID);

                // Messages are shown only when verification returned text, and the same text is
                // returned to the caller either way.
                if (!string.IsNullOrEmpty(result))
                {
                    // show messages in a popup
                    preconditions.TestsOut(result, true, "Post condition messages of:" + this.GetType().Name);
                }
                return result;
            }
            catch (Exception e)
            {
                // Any failure, including a null auxiliary, is rethrown as a new Exception that
                // keeps the original as its inner exception.
                string msg = "Error while testing conditions for " + this.GetType().Name + " " +
                             "(post-conditions). Please consider this information when reporting the problem to MARS";
                throw new Exception(msg, e);
            }
        }

        /// <summary>
        /// Tests the range of the strategy input and parameters.
        /// </summary>
        public string TestPreConditions(global::JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, global::JALDALIN.Cassandra.CaneML.Interfaces.States states, global::JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, global::JALDALIN.Cassandra.CaneML.Interfaces.States states1, global::JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, global::JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, global::JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {

            try
            {
                // As in the post-condition test, the input value is copied to the shared static
                // VarInfo before a range condition is built on it.
                global::JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass.CurrentValue = states.RootBiomass;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                RangeBasedCondition cond_inRootBiomass = new RangeBasedCondition(global::JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass);
                if (cond_inRootBiomass.ApplicableVarInfoValueTypes.Contains(global::JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass.ValueType))
                {
                    conditions.AddCondition(cond_inRootBiomass);
                }
                // The four parameters are added without the value-type check used for RootBiomass.
                // Each condition is built on the manager's VarInfo, whose CurrentValue is the
                // value checked.
                conditions.AddCondition(new RangeBasedCondition(this.modellingOptionsManager.GetParameterByName("MaximumTillerPopulation")));
                conditions.AddCondition(new RangeBasedCondition(this.modellingOptionsManager.GetParameterByName("BaseRootBiomassForTillerDevelopment")));
                conditions.AddCondition(new RangeBasedCondition(this.modellingOptionsManager.GetParameterByName("OptimumRootBiomassForTillerDevelopment")));
                conditions.AddCondition(new RangeBasedCondition(this.modellingOptionsManager.GetParameterByName("MaximumRootBiomassForTillerDevelopment")));
                // Tests
                String result = preconditions.VerifyPreconditions(conditions, callID);

                if (!string.IsNullOrEmpty(result))
                {
                    // show messages in a popup
                    preconditions.TestsOut(result, true, "Pre condition messages of:" + this.GetType().Name);
                }
                return result;
            }
            catch (Exception e)
            {
                string msg = "Error while testing conditions for " + this.GetType().Name + " "
                             + "(pre-conditions). Please consider this information when reporting the problem to MARS";
                throw new Exception(msg, e);
            }
        }
        #endregion

        #region Strategy Actual implementations

        public void Update(global::JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, global::JALDALIN.Cassandra.CaneML.Interfaces.States states, global::JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, global::JALDALIN.Cassandra.CaneML.Interfaces.States states1, global::JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, global::JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, global::JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, global::CRA.AgroManagement.ActEvents actevents)
        {
            try
            {
                // Estimate is public and can be called directly, but its failures then reach the
                // caller without this added context.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                // The message embeds the inner exception's type and message, and the original
                // exception is also kept as the inner exception.
                string msg = "Exception thrown while calling Estimate() in " + GetType().Name + " implementation." +
                             " This could be a bug in the model or because the parameter set is inconsistent. Please refer to " +
                             " support - documents at www.support.example and send the exception information to" +
                             " your model provider or the MARS project" +
                             " Exception Type: " + e.GetType().FullName +
                             " Exception Message: " + e.Message;
                throw new Exception(msg, e);
            }
        }

        public void Estimate(global::JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, global::JALDALIN.Cassandra.CaneML.Interfaces.States states, global::JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, global::JALDALIN.Cassandra.CaneML.Interfaces.States states1, global::JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, global::JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, global::JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, global::CRA.AgroManagement.ActEvents actevents)
        {
            double PhenologyStressFactor;
            // Rising factor, 0 at the base biomass and 1 at the optimum. With the defaults and
            // RootBiomass 5, it is (5 - 0) / (10 - 0) = 0.5.
            PhenologyStressFactor = (states.RootBiomass - this.BaseRootBiomassForTillerDevelopment) / (this.OptimumRootBiomassForTillerDevelopment - this.BaseRootBiomassForTillerDevelopment);
            double PhenologyStressFactor2;
            // Falling factor, 1 at the optimum and 0 at the maximum. For RootBiomass 5 it is (20 -
            // 5) / (20 - 10) = 1.5, and it turns negative above the maximum.
            PhenologyStressFactor2 = (this.MaximumRootBiomassForTillerDevelopment - states.RootBiomass) / (this.MaximumRootBiomassForTillerDevelopment - this.OptimumRootBiomassForTillerDevelopment);
            double PhenologyStressFactor3;
            // This exponent places the peak of the product exactly at the optimum. With the
            // defaults it is (20 - 10) / (10 - 0) = 1, which gives a symmetric curve.
            PhenologyStressFactor3 = (this.MaximumRootBiomassForTillerDevelopment - this.OptimumRootBiomassForTillerDevelopment) / (this.OptimumRootBiomassForTillerDevelopment - this.BaseRootBiomassForTillerDevelopment);
            double MaxTillerDev;
            // The product is 1 at the optimum and stays 1 after the 0.8 power, so the output peaks
            // at MaximumTillerPopulation. For RootBiomass 5, (0.5 × 1.5)^0.8 ≈ 0.794, about 25.4
            // tillers/m2. A negative product makes Math.Pow return NaN.
            MaxTillerDev = Math.Pow(PhenologyStressFactor * Math.Pow(PhenologyStressFactor2, PhenologyStressFactor3), 0.8);
            // The curve result is written first; the checks below may then overwrite it.
            auxiliary.MaximumTillerPopulation = this.MaximumTillerPopulation * MaxTillerDev;
            // This overwrite must follow the curve. Between the optimum and
            // MaximumRootBiomassForTillerDevelopment the curve falls to 0; above that maximum the
            // population is 0, whatever the curve gives once the second factor turns negative.
            if (states.RootBiomass > this.MaximumRootBiomassForTillerDevelopment)
            {
                auxiliary.MaximumTillerPopulation = 0;
            }
            // Root biomass below the base gives a negative first factor and so NaN, which ends
            // here as 0. After this check the output is never negative and never NaN.
            if (auxiliary.MaximumTillerPopulation < 0 || double.IsNaN(auxiliary.MaximumTillerPopulation))
            {
                auxiliary.MaximumTillerPopulation = 0;
            }
        }
        #endregion
    }
}
