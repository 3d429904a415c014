/*
 * Bundles four sub-strategies (PAR interception, gross photosynthesis, a respiration composite
 * from the Canegro namespace, and net photosynthesis) into one strategy that the framework can
 * drive as a single unit. The constructor ties each tunable parameter to the sub-strategy instance
 * that holds it and wraps the result in a ModellingOptionsManager. The instance properties read
 * and write straight through to those sub-strategy objects, and the static VarInfo properties hand
 * back each sub-strategy type's own descriptors. Estimate runs the four Update calls in a fixed
 * order on the same domain objects, and Update wraps it so failures carry this class's name. The
 * two test methods gather each sub-strategy's results before running this class's own
 * verification.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.Photosynthesis;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Core;
using App.Attributes;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    public class PhotosynthesisC : IStrategyCane
    {
        #region Data Publishing
        /// <summary>
        /// Null until SetPublisherData runs as the last step of the constructor; the PublisherData
        /// getter returns whatever that call built.
        /// </summary>
        PublisherData publisherdata;        
        /// <summary>
        /// Built in the constructor from options that list thirteen parameter entries. The
        /// ModellingOptionsManager getter and SetParametersDefaultValue both depend on it.
        /// </summary>
        ModellingOptionsManager modellingOptionsManager;
        #endregion
        #region Strategies
        /// <summary>
        /// Field initializers run before the constructor body, so these four instances already
        /// exist when the constructor pairs them with parameter names. Each PhotosynthesisC owns
        /// its own set; nothing here shares them with another instance.
        /// </summary>
        PARInterceptionC parInterception = new PARInterceptionC();
        GrossPhotosynthesisC grossPhotosynthesis = new GrossPhotosynthesisC();
        /// <summary>
        /// Taken from the Canegro namespace rather than this project's Photosynthesis strategies,
        /// hence the fully qualified name here and wherever it is used below.
        /// </summary>
        JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC respiration = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC();
        /// <summary>
        /// No parameters are registered and no properties are forwarded for this one, but it still
        /// takes part in default resets, both test methods and Estimate.
        /// </summary>
        NetPhotosynthesis netPhotosynthesis = new NetPhotosynthesis();
        #endregion

        public PhotosynthesisC()
        {
            // Describes this composite to the framework: its parameters, inputs, outputs and the
            // strategies it is built from.
            ModellingOptions modellingOptions = new ModellingOptions();
            List<VarInfo> parameters = new List<VarInfo>();
            // Each entry pairs a sub-strategy instance with a parameter name. The first four go to
            // parInterception, the next three to grossPhotosynthesis, three to respiration, and a
            // final three to grossPhotosynthesis again, which is the same order the forwarding
            // properties use below.
            VarInfo varInfo1 = new CompositeStrategyVarInfo(parInterception, StringPool.GetString(14014));
            parameters.Add(varInfo1);
            VarInfo varInfo2 = new CompositeStrategyVarInfo(parInterception, StringPool.GetString(14093));
            parameters.Add(varInfo2);
            VarInfo varInfo3 = new CompositeStrategyVarInfo(parInterception, StringPool.GetString(14162));
            parameters.Add(varInfo3);
            VarInfo varInfo4 = new CompositeStrategyVarInfo(parInterception, StringPool.GetString(14253));
            parameters.Add(varInfo4);
            VarInfo varInfo5 = new CompositeStrategyVarInfo(grossPhotosynthesis, StringPool.GetString(373));
            parameters.Add(varInfo5);
            VarInfo varInfo6 = new CompositeStrategyVarInfo(grossPhotosynthesis, StringPool.GetString(14322));
            parameters.Add(varInfo6);
            VarInfo varInfo7 = new CompositeStrategyVarInfo(grossPhotosynthesis, StringPool.GetString(14383));
            parameters.Add(varInfo7);
            // Respiration entries are bound to the Canegro respiration instance held in the field,
            // not to a new object.
            VarInfo varInfo8 = new CompositeStrategyVarInfo(respiration, StringPool.GetString(4923));
            parameters.Add(varInfo8);
            VarInfo varInfo9 = new CompositeStrategyVarInfo(respiration, StringPool.GetString(4980));
            parameters.Add(varInfo9);
            VarInfo varInfo10 = new CompositeStrategyVarInfo(respiration, StringPool.GetString(5043));
            parameters.Add(varInfo10);
            // These last three gross photosynthesis entries come after the respiration ones. They
            // match the three conversion-efficiency temperature properties near the end of the
            // property list.
            VarInfo varInfo11 = new CompositeStrategyVarInfo(grossPhotosynthesis, StringPool.GetString(646));
            parameters.Add(varInfo11);
            VarInfo varInfo12 = new CompositeStrategyVarInfo(grossPhotosynthesis, StringPool.GetString(1220));
            parameters.Add(varInfo12);
            VarInfo varInfo13 = new CompositeStrategyVarInfo(grossPhotosynthesis, StringPool.GetString(927));
            parameters.Add(varInfo13);
            modellingOptions.Parameters = parameters;
            // Inputs and outputs are left as empty lists at this level. Nothing is added to them
            // in this class.
            List<PropertyDescription> inputs = new List<PropertyDescription>();
            modellingOptions.Inputs = inputs;
            List<PropertyDescription> outputs = new List<PropertyDescription>();
            modellingOptions.Outputs = outputs;
            List<string> associatedStrategies = new List<string>();
            // Listed by full type name, in the same order Estimate calls the sub-strategies.
            associatedStrategies.Add(typeof(PARInterceptionC).FullName);
            associatedStrategies.Add(typeof(GrossPhotosynthesisC).FullName);
            associatedStrategies.Add(typeof(JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC).FullName);
            associatedStrategies.Add(typeof(NetPhotosynthesis).FullName);
            modellingOptions.AssociatedStrategies = associatedStrategies;
            // Must come after Parameters, Inputs, Outputs and AssociatedStrategies are assigned,
            // because the manager is handed the finished options object.
            modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            // Static method with an empty body; calling it has no effect on state.
            Initialize();
            // Runs last, so publisherdata is set before the constructor returns.
            SetPublisherData();
        }

        #region Properties List
        public string Description
        {
            get
            {
                // Description, URL and Domain each return a pooled string looked up on every read.
                return StringPool.GetString(29286);
            }
        }
        public string URL
        {
            get
            {
                return StringPool.GetString(124);
            }
        }
        public string Domain
        {
            get
            {
                return StringPool.GetString(266);
            }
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
                // Always false for this strategy.
                return false;
            }
        }
        public IList<int> TimeStep
        {
            get
            {
                // A new list is created on each read. A caller that adds to it changes only its
                // own copy, and the list is returned with no entries.
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }
        private void SetPublisherData()
        {
            // Replaces any earlier object with a fresh one holding three key/value pairs drawn
            // from the string pool.
            publisherdata = new PublisherData();
            publisherdata.Add(StringPool.GetString(275), StringPool.GetString(3439));
            publisherdata.Add(StringPool.GetString(345), StringPool.GetString(3558));
            publisherdata.Add(StringPool.GetString(354), StringPool.GetString(3577));
        }
        public PublisherData PublisherData
        {
            get
            {
                return publisherdata;
            }
        }
        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                return modellingOptionsManager;
            }
        }
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // Types are listed in the same order as the parameters of Update: Rates, States,
            // Auxiliary, States (for the second state argument), Exogenous, RatesExternal,
            // StatesExternal, ActEvents.
            List<Type> types = new List<Type>();
            types.Add(typeof(Rates));
            types.Add(typeof(States));
            types.Add(typeof(Auxiliary));
            types.Add(typeof(States));
            types.Add(typeof(Exogenous));
            types.Add(typeof(RatesExternal));
            types.Add(typeof(StatesExternal));
            types.Add(typeof(ActEvents));
            return types;
        }
        /// <summary>
        /// These properties store nothing here and apply no range checks. A read returns the
        /// sub-strategy's current value, and a write goes straight into that object, so a new value
        /// takes effect at the next Estimate.
        /// </summary>
        public double MaximumCanopyLightExtinctionCoefficient
        {
            get
            {
                return parInterception.MaximumCanopyLightExtinctionCoefficient;
            }
            set
            {
                parInterception.MaximumCanopyLightExtinctionCoefficient = value;
            }
        }
        public double MinimumCanopyExtinctionCoefficient
        {
            get
            {
                return parInterception.MinimumCanopyExtinctionCoefficient;
            }
            set
            {
                parInterception.MinimumCanopyExtinctionCoefficient = value;
            }
        }
        public int LeafNumberAtWhichMaximumLightExtinctionOccurs
        {
            get
            {
                return parInterception.LeafNumberAtWhichMaximumLightExtinctionOccurs;
            }
            set
            {
                parInterception.LeafNumberAtWhichMaximumLightExtinctionOccurs = value;
            }
        }
        /// <summary>
        /// Last of the four properties routed to parInterception.
        /// </summary>
        public double InterceptionReductionAtFullLodging
        {
            get
            {
                return parInterception.InterceptionReductionAtFullLodging;
            }
            set
            {
                parInterception.InterceptionReductionAtFullLodging = value;
            }
        }
        /// <summary>
        /// Routed to grossPhotosynthesis, like the conversion-efficiency temperature properties
        /// further down.
        /// </summary>
        public double MaximumRadiationConversionEfficiency
        {
            get
            {
                return grossPhotosynthesis.MaximumRadiationConversionEfficiency;
            }
            set
            {
                grossPhotosynthesis.MaximumRadiationConversionEfficiency = value;
            }
        }
        public double BaseTemperatureForPhotosynthesis
        {
            get
            {
                // Forwards to the gross photosynthesis member under the name it has there, which
                // differs from this property's name.
                return grossPhotosynthesis.BaseTemperatureForPhotosynthes;
            }
            set
            {
                grossPhotosynthesis.BaseTemperatureForPhotosynthes = value;
            }
        }
        public double PhotosynthesisReductionAtFullLodging
        {
            get
            {
                return grossPhotosynthesis.PhotosynthesisReductionAtFullLodging;
            }
            set
            {
                grossPhotosynthesis.PhotosynthesisReductionAtFullLodging = value;
            }
        }
        /// <summary>
        /// This property and the next two are routed to the Canegro respiration instance.
        /// </summary>
        public double Q10ForMaintenanceRespiration
        {
            get
            {
                return respiration.Q10ForMaintenanceRespiration;
            }
            set
            {
                respiration.Q10ForMaintenanceRespiration = value;
            }
        }
        public double ReferenceMaintenanceRespiration
        {
            get
            {
                return respiration.ReferenceMaintenanceRespiration;
            }
            set
            {
                respiration.ReferenceMaintenanceRespiration = value;
            }
        }
        public double FractionOfGrossPhotosynthesisLostForGrowthRespiration
        {
            get
            {
                return respiration.FractionOfGrossPhotosynthesisLostForGrowthRespiration;
            }
            set
            {
                respiration.FractionOfGrossPhotosynthesisLostForGrowthRespiration = value;
            }
        }
        /// <summary>
        /// These three temperatures are all routed to grossPhotosynthesis and correspond to the
        /// last three parameter entries registered in the constructor.
        /// </summary>
        public double OptimumTemperatureForConversionEfficiency
        {
            get
            {
                return grossPhotosynthesis.OptimumTemperatureForConversionEfficiency;
            }
            set
            {
                grossPhotosynthesis.OptimumTemperatureForConversionEfficiency = value;
            }
        }
        public double BaseTemperatureForConversionEfficiency
        {
            get
            {
                return grossPhotosynthesis.BaseTemperatureForConversionEfficiency;
            }
            set
            {
                grossPhotosynthesis.BaseTemperatureForConversionEfficiency = value;
            }
        }
        public double MaximumTemperatureForConversionEfficiency
        {
            get
            {
                return grossPhotosynthesis.MaximumTemperatureForConversionEfficiency;
            }
            set
            {
                grossPhotosynthesis.MaximumTemperatureForConversionEfficiency = value;
            }
        }
        #endregion
        #region IStrategyCane Members
        /// <summary>
        /// Resets this class's manager first, then each sub-strategy in Estimate order. Afterwards
        /// the forwarding properties return the sub-strategies' default values.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            modellingOptionsManager.SetParametersDefaultValue();
            parInterception.SetParametersDefaultValue();
            grossPhotosynthesis.SetParametersDefaultValue();
            respiration.SetParametersDefaultValue();
            netPhotosynthesis.SetParametersDefaultValue();
        }
        /// <summary>
        /// Static with no body. It touches no fields, so its place in the constructor sequence does
        /// not matter.
        /// </summary>
        private static void Initialize()
        {
        }
        /// <summary>
        /// The static descriptors need no instance. Each one returns the descriptor published by
        /// the sub-strategy type that holds the parameter.
        /// </summary>
        public static VarInfo MaximumCanopyLightExtinctionCoefficientVarInfo
        {
            get
            {
                return PARInterceptionC.MaximumCanopyLightExtinctionCoefficientVarInfo;
            }
        }
        public static VarInfo MinimumCanopyExtinctionCoefficientVarInfo
        {
            get
            {
                return PARInterceptionC.MinimumCanopyExtinctionCoefficientVarInfo;
            }
        }
        public static VarInfo LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo
        {
            get
            {
                return PARInterceptionC.LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo;
            }
        }
        public static VarInfo InterceptionReductionAtFullLodgingVarInfo
        {
            get
            {
                return PARInterceptionC.InterceptionReductionAtFullLodgingVarInfo;
            }
        }
        /// <summary>
        /// These descriptors are read from the GrossPhotosynthesisC sub-strategy's type, the same
        /// class whose properties are forwarded at the end of this group.
        /// </summary>
        public static VarInfo MaximumRadiationConversionEfficiencyVarInfo
        {
            get
            {
                return GrossPhotosynthesisC.MaximumRadiationConversionEfficiencyVarInfo;
            }
        }
        public static VarInfo BaseTemperatureForPhotosynthesisVarInfo
        {
            get
            {
                return GrossPhotosynthesisC.BaseTemperatureForPhotosynthesisVarInfo;
            }
        }
        public static VarInfo PhotosynthesisReductionAtFullLodgingVarInfo
        {
            get
            {
                return GrossPhotosynthesisC.PhotosynthesisReductionAtFullLodgingVarInfo;
            }
        }
        /// <summary>
        /// Respiration descriptors are taken from the Canegro RespirationC type, the same type as
        /// the respiration field.
        /// </summary>
        public static VarInfo Q10ForMaintenanceRespirationVarInfo
        {
            get
            {
                return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC.Q10ForMaintenanceRespirationVarInfo;
            }
        }
        public static VarInfo ReferenceMaintenanceRespirationVarInfo
        {
            get
            {
                return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC.ReferenceMaintenanceRespirationVarInfo;
            }
        }
        public static VarInfo FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo
        {
            get
            {
                return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC.FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo;
            }
        }
        public static VarInfo OptimumTemperatureForConversionEfficiencyVarInfo
        {
            get
            {
                return GrossPhotosynthesisC.OptimumTemperatureForConversionEfficiencyVarInfo;
            }
        }
        public static VarInfo BaseTemperatureForConversionEfficiencyVarInfo
        {
            get
            {
                return GrossPhotosynthesisC.BaseTemperatureForConversionEfficiencyVarInfo;
            }
        }
        public static VarInfo MaximumTemperatureForConversionEfficiencyVarInfo
        {
            get
            {
                return GrossPhotosynthesisC.MaximumTemperatureForConversionEfficiencyVarInfo;
            }
        }
        /// <summary>
        /// Each sub-strategy checks its own postconditions under its own pooled label rather than
        /// the caller's callID, and their texts are joined in Estimate order. Those texts are
        /// reported through TestsOut, but only the outcome of this class's own VerifyPostconditions
        /// call is returned.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // No conditions are added to this collection before it is verified. What is
                // returned depends only on what VerifyPostconditions yields for it.
                ConditionsCollection testcollection = new ConditionsCollection();
                Preconditions pre = new Preconditions();
                string failedtests = "";
                failedtests += parInterception.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(29494));
                failedtests += grossPhotosynthesis.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(29650));
                failedtests += respiration.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(4326));
                failedtests += netPhotosynthesis.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(29814));
                // The joined sub-strategy output is reported only when at least one sub-strategy
                // returned text.
                if (failedtests != "")
                {
                    pre.TestsOut(failedtests, true, StringPool.GetString(3912));
                }
                string finalfailed = pre.VerifyPostconditions(testcollection, callID);
                // A null or empty result from verification skips reporting and is returned as is.
                if (!string.IsNullOrEmpty(finalfailed))
                {
                    pre.TestsOut(finalfailed, true, StringPool.GetString(4003) + GetType().Name);
                }
                return finalfailed;
            }
            catch (Exception ex)
            {
                // Any exception from a sub-strategy or from verification is replaced by one whose
                // message includes this class's name. The original is kept as the inner exception.
                string testexception = StringPool.GetString(4199) + GetType().Name + StringPool.GetString(2169);
                throw new Exception(testexception, ex);
            }
        }
        /// <summary>
        /// Same structure as TestPostConditions, using precondition checks and different pooled
        /// labels. Again, only this class's own verification result is returned.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                ConditionsCollection testcollection = new ConditionsCollection();
                Preconditions pre = new Preconditions();
                string failedtests = "";
                failedtests += parInterception.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(29494));
                failedtests += grossPhotosynthesis.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(29650));
                failedtests += respiration.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(4326));
                failedtests += netPhotosynthesis.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(29814));
                if (failedtests != "")
                {
                    // Reported with a precondition label. Each sub-strategy's text stays in the
                    // joined string in call order.
                    pre.TestsOut(failedtests, true, StringPool.GetString(4474));
                }
                string finalfailed = pre.VerifyPreconditions(testcollection, callID);
                if (!string.IsNullOrEmpty(finalfailed))
                {
                    pre.TestsOut(finalfailed, true, StringPool.GetString(4563) + GetType().Name);
                }
                return finalfailed;
            }
            catch (Exception ex)
            {
                // Shares its message prefix with the postcondition wrapper but uses a different
                // suffix, so a reader can tell which test phase failed.
                string testexception = StringPool.GetString(4199) + GetType().Name + StringPool.GetString(2446);
                throw new Exception(testexception, ex);
            }
        }
        /// <summary>
        /// Wraps Estimate. The new message joins this class's name, the caught exception's full
        /// type name and its message, and the original is kept as the inner exception for the stack
        /// trace.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string exceptionstr = StringPool.GetString(4757) +
                    GetType().Name + StringPool.GetString(2693) +
                    ex.GetType().FullName + StringPool.GetString(2768) +
                    ex.Message;
                throw new Exception(exceptionstr, ex);
            }
        }
        /// <summary>
        /// Runs the four sub-strategies in a fixed order on the same objects. Any value a later
        /// step reads from them already reflects earlier writes in this call. If, for example,
        /// grossPhotosynthesis throws, respiration and netPhotosynthesis do not run, but whatever
        /// parInterception wrote remains in place.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            parInterception.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            grossPhotosynthesis.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            respiration.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            netPhotosynthesis.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
        }
        #endregion
    }
}
