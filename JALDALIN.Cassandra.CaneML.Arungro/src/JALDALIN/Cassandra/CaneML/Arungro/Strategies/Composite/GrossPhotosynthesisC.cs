/*
 * Combines two alternative PAR conversion-efficiency strategies and one gross photosynthesis
 * strategy into a single composite strategy for the crop model. The constructor registers the
 * sub-strategies' parameters, one input flag and the sub-strategy type names with a modelling
 * options manager. Estimate reads the YinPhotosynthesis flag to run either the Yin or the simple
 * efficiency instance, then always runs gross photosynthesis on the same domain objects. The
 * parameter properties forward reads and writes to the private sub-strategy instances, so the
 * composite keeps no parameter values of its own. The condition tests run each sub-strategy's test
 * first and then the composite's own check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;

using CRA.AgroManagement;

using JALDALIN.Cassandra.CaneML.Interfaces;

using Canegro = JALDALIN.Cassandra.CaneML.Canegro;
using Interfaces = JALDALIN.Cassandra.CaneML.Interfaces;
using Photosyntesis = JALDALIN.Cassandra.CaneML.Arungro.Strategies.Photosynthesis;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    public class GrossPhotosynthesisC : IStrategyCane
    { 
        
        /// <summary>
        /// Filled by InitializePublisherData at the end of the constructor, so it is non-null once
        /// construction finishes.
        /// </summary>
        private PublisherData _PublisherData;
        

        /// <summary>
        /// Modelling options manager
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;

        /// <summary>
        /// The three sub-strategy instances are created by field initializers, which run before the
        /// constructor body. The CompositeStrategyVarInfo objects built there therefore point at
        /// live instances. These same instances receive every later parameter write, default reset,
        /// test and update.
        /// </summary>
        private Photosyntesis.YinPARConversionEfficiency YinPARConversionEfficiencyInstance = new Photosyntesis.YinPARConversionEfficiency();
        private Canegro.Strategies.Photosynthesis.PARConversionEfficiency PARConversionEfficiencyInstance = new Canegro.Strategies.Photosynthesis.PARConversionEfficiency();
        private Canegro.Strategies.Photosynthesis.GrossPhotosynthesis GrossPhotosynthesisInstance = new Canegro.Strategies.Photosynthesis.GrossPhotosynthesis();


/// <summary>
        /// Strategy constructor createing modelling options
        /// </summary>
        public GrossPhotosynthesisC()
        { 

            ModellingOptions mOptions = new ModellingOptions();

            // Each parameter is registered against the sub-strategy instance that owns it, not
            // against this class. The Yin and simple strategies each register their own maximum
            // radiation conversion efficiency, so both appear in the list as separate entries.
            List<VarInfo> myParams = new List<VarInfo>();
            myParams.Add(new CompositeStrategyVarInfo(PARConversionEfficiencyInstance, Canegro.Strategies.Photosynthesis.PARConversionEfficiency.MaximumRadiationConversionEfficiencyVarInfo.Name));
            myParams.Add(new CompositeStrategyVarInfo(PARConversionEfficiencyInstance, Canegro.Strategies.Photosynthesis.PARConversionEfficiency.BaseTemperatureForPhotosynthesVarInfo.Name));
            myParams.Add(new CompositeStrategyVarInfo(GrossPhotosynthesisInstance, Canegro.Strategies.Photosynthesis.GrossPhotosynthesis.PhotosynthesisReductionAtFullLodgingVarInfo.Name));
            myParams.Add(new CompositeStrategyVarInfo(YinPARConversionEfficiencyInstance, Photosyntesis.YinPARConversionEfficiency.MaximumRadiationConversionEfficiencyVarInfo.Name));
            myParams.Add(new CompositeStrategyVarInfo(YinPARConversionEfficiencyInstance, Photosyntesis.YinPARConversionEfficiency.OptimumTemperatureForConversionEfficiencyVarInfo.Name));
            myParams.Add(new CompositeStrategyVarInfo(YinPARConversionEfficiencyInstance, Photosyntesis.YinPARConversionEfficiency.BaseTemperatureForConversionEfficiencyVarInfo.Name));
            myParams.Add(new CompositeStrategyVarInfo(YinPARConversionEfficiencyInstance, Photosyntesis.YinPARConversionEfficiency.MaximumTemperatureForConversionEfficiencyVarInfo.Name));
            mOptions.Parameters = myParams;


            // YinPhotosynthesis is the only declared input because Estimate reads it to choose
            // which efficiency strategy runs. Any other values come from the sub-strategies
            // themselves.
            List<PropertyDescription> myInputs = new List<PropertyDescription>();
            PropertyDescription inP1 = new PropertyDescription();
            inP1.DomainClassType = typeof(Interfaces.Auxiliary);
            inP1.PropertyName = AuxiliaryVarInfo.YinPhotosynthesis.Name;
            inP1.PropertyType = AuxiliaryVarInfo.YinPhotosynthesis.ValueType.TypeForCurrentValue;
            inP1.PropertyVarInfo = AuxiliaryVarInfo.YinPhotosynthesis;
            myInputs.Add(inP1);
            mOptions.Inputs = myInputs;

            // The composite declares no outputs of its own. Whatever is written comes from the
            // sub-strategies' Update calls.
            List<PropertyDescription> myOutputs = new List<PropertyDescription>();
            mOptions.Outputs = myOutputs;

            // Lists the full type names of the three sub-strategies, so that the options manager
            // can relate this composite to them.
            List<string> myAssociatedStrategies = new List<string>();
            myAssociatedStrategies.Add(typeof(Photosyntesis.YinPARConversionEfficiency).FullName);
            myAssociatedStrategies.Add(typeof(Canegro.Strategies.Photosynthesis.PARConversionEfficiency).FullName);
            myAssociatedStrategies.Add(typeof(Canegro.Strategies.Photosynthesis.GrossPhotosynthesis).FullName);
            mOptions.AssociatedStrategies = myAssociatedStrategies;

            // The manager takes the completed options object, so all four lists must be assigned
            // to mOptions before this line runs.
            this.modellingOptionsManager = new ModellingOptionsManager(mOptions);
            construoForCompositeStrategy();

            InitializePublisherData();

        }




        #region IStrategies required methods

        /// <summary>
        /// Property description used for showing in tooltips
        /// </summary>
        public string Description
        {
            get { return "This strategy composes simple and Yin strategies for Photosynthesis."; }
        }

        /// <summary>
        /// URL used for detailed documentation
        /// </summary>
        public string URL
        {
            get { return "http://wiki.example/index.php?title=Gross_Photosynthesis"; }
        }
        /// <summary>
        /// Returns the domain used by this strategy.
        /// </summary>
        public string Domain
        {
            get { return "Generic"; }
        }
        /// <summary>
        /// Returns the model type used by this strategy.
        /// </summary>
        public string ModelType
        {
            get { return ""; }
        }
        /// <summary>
        /// Returns a Boolean variable indicating if the strategy is a context or not.
        /// </summary>
        public bool IsContext
        {
            get { return false; }
        }
     

        /// <summary>
        /// Times in which the strategy should be estimated.
        /// </summary>
        public IList<int> TimeStep
        {
            // Builds a new, empty list on every read. Callers therefore get no time steps, and
            // changing the returned list has no effect on this strategy.
            get
            {
                IList<int> steps = new List<int>();

                return steps;
            }
        }

        #endregion




        /// <summary>
        /// Initialize the publisher data.
        /// </summary>
        private void InitializePublisherData()
        {
            // Replaces any previous publisher data with a fresh object. It is called once, from
            // the constructor.
            this._PublisherData = new PublisherData();
            this._PublisherData["Date"] = "14/07/2016";
            this._PublisherData["Institution"] = "Example University";
            this._PublisherData["Strategy type"] = "Composite";
        }
        #region Bookkeeping properties required for IStrategyCane and IStrategy interfaces implementation

        /// <summary>
        /// Publishing data
        /// </summary>
        public PublisherData PublisherData
        {
            get { return _PublisherData; }
        }

        /// <summary>
        /// Modelling options manager
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return this.modellingOptionsManager; }
        }



        /// <summary>
        /// Required by IStrategy Canegro
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // Lists the domain class types that the Update and test signatures take. Callers get a
            // new list on each call.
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


        #endregion

//
// The variables units in capital letter comply with CANEGRO General User Guide 4.01 , anyway //
// all the variables in the parameter tables are expressed in SI with fractional dry matter
//
#region Parameters - Properties

/// <summary>
/// Maximum radiation conversion efficiency
/// </summary>
public double MaximumRadiationConversionEfficiency
{
   // The getter reads only the simple (PAR) instance. The setter writes the same value to both
   // efficiency instances. For example, setting 2.3 leaves both holding 2.3, so the result is the
   // same whichever one Estimate picks that step.
   get { return PARConversionEfficiencyInstance.MaximumRadiationConversionEfficiency; }
   set { PARConversionEfficiencyInstance.MaximumRadiationConversionEfficiency = value;
          YinPARConversionEfficiencyInstance.MaximumRadiationConversionEfficiency = value;
   }
}


/// <summary>
/// Base temperature for photosynthesis
/// </summary>
public double BaseTemperatureForPhotosynthes
{
   // Forwards only to the simple instance. The Yin strategy has its own base temperature, exposed
   // through BaseTemperatureForConversionEfficiency, and the two are set independently.
   get { return PARConversionEfficiencyInstance.BaseTemperatureForPhotosynthes; }
   set { PARConversionEfficiencyInstance.BaseTemperatureForPhotosynthes = value; }
}


/// <summary>
/// Photosynthesis factor caused by lodging at full lodging [FRACT]
/// </summary>
public double PhotosynthesisReductionAtFullLodging
{
   // Forwards to the gross photosynthesis instance. That instance runs on every Estimate call, so
   // this value applies whichever efficiency strategy is chosen.
   get { return GrossPhotosynthesisInstance.PhotosynthesisReductionAtFullLodging; }
   set { GrossPhotosynthesisInstance.PhotosynthesisReductionAtFullLodging = value; }
}


/// <summary>
/// Optimum temperature for conversion efficiency
/// </summary>
public double OptimumTemperatureForConversionEfficiency
{
   // This property and the next two forward only to the Yin instance. Their values matter only on
   // steps where auxiliary.YinPhotosynthesis is true.
   get { return YinPARConversionEfficiencyInstance.OptimumTemperatureForConversionEfficiency; }
   set { YinPARConversionEfficiencyInstance.OptimumTemperatureForConversionEfficiency = value; }
}


/// <summary>
/// Base temperature for conversion efficiency
/// </summary>
public double BaseTemperatureForConversionEfficiency
{
   get { return YinPARConversionEfficiencyInstance.BaseTemperatureForConversionEfficiency; }
   set { YinPARConversionEfficiencyInstance.BaseTemperatureForConversionEfficiency = value; }
}


/// <summary>
/// Maximum temperature for conversion efficiency
/// </summary>
public double MaximumTemperatureForConversionEfficiency
{
   get { return YinPARConversionEfficiencyInstance.MaximumTemperatureForConversionEfficiency; }
   set { YinPARConversionEfficiencyInstance.MaximumTemperatureForConversionEfficiency = value; }
}
#endregion

        //
        //Functions required by IStrategy
        //
        #region SetParameterDefaultValue
        public void SetParametersDefaultValue()
{
    // The composite's options manager runs first, then each sub-strategy resets its own
    // parameters. Any value both set ends with what the sub-strategy wrote, because the
    // sub-strategies run last.
    this.modellingOptionsManager.SetParametersDefaultValue();

    YinPARConversionEfficiencyInstance.SetParametersDefaultValue();
    PARConversionEfficiencyInstance.SetParametersDefaultValue();
    GrossPhotosynthesisInstance.SetParametersDefaultValue();
}

        #endregion

        #region Internal strategies creation and VarInfo access methods
        private static void construoForCompositeStrategy() { }

        #region StandardParameters
        /// <summary>
        /// These static properties return the sub-strategies' own VarInfo objects, so the metadata
        /// matches what the constructor registered. The composite property names differ in spelling
        /// from some of the sub-strategy names they map to.
        /// </summary>
        public static VarInfo MaximumRadiationConversionEfficiencyVarInfo
{
   get { return Canegro.Strategies.Photosynthesis.PARConversionEfficiency.MaximumRadiationConversionEfficiencyVarInfo; }
}

public static VarInfo BaseTemperatureForPhotosynthesisVarInfo
{
   get { return Canegro.Strategies.Photosynthesis.PARConversionEfficiency.BaseTemperatureForPhotosynthesVarInfo; }
}

public static VarInfo PhotosynthesisReductionAtFullLodgingVarInfo
{
   get { return Canegro.Strategies.Photosynthesis.GrossPhotosynthesis.PhotosynthesisReductionAtFullLodgingVarInfo; }
}


        #endregion


        #region ExtendedParameters
/// <summary>
/// These properties return the Yin strategy's temperature VarInfo objects. The Yin maximum
/// radiation conversion efficiency has no separate static property here, because the setter above
/// links it to the simple strategy's value.
/// </summary>
public static VarInfo OptimumTemperatureForConversionEfficiencyVarInfo
{
   get { return Photosyntesis.YinPARConversionEfficiency.OptimumTemperatureForConversionEfficiencyVarInfo; }
}

public static VarInfo BaseTemperatureForConversionEfficiencyVarInfo
{
   get { return Photosyntesis.YinPARConversionEfficiency.BaseTemperatureForConversionEfficiencyVarInfo; }
}

public static VarInfo MaximumTemperatureForConversionEfficiencyVarInfo
{
   get { return Photosyntesis.YinPARConversionEfficiency.MaximumTemperatureForConversionEfficiencyVarInfo; }
}


        #endregion


        #endregion


        #region TestConditions
        /// <summary>
        /// Test for verifying the postconditions of the composite strategy and of its sub-strategies.
        /// </summary>
        /// <param name="callID">The callID should be introduced from outside</param>
   
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            // Any exception from a sub-strategy or from the check below is wrapped with this
            // class's name and rethrown, so callers get no partial error string.
            try
           {
               // The collection is empty, so the composite adds no post-condition checks of its
               // own beyond the ones in the sub-strategies.
               ConditionsCollection cc = new ConditionsCollection();
               Preconditions preconditions = new Preconditions();

               // Each sub-strategy's error text is appended in the same order that the fields are
               // declared. The sub-strategies get string.Empty instead of callID, so only the
               // composite's own check below receives the caller's id.
               string errors = "";

               //Call all tests in sub-strategies
               errors += YinPARConversionEfficiencyInstance.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
               errors += PARConversionEfficiencyInstance.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
               errors += GrossPhotosynthesisInstance.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);

               // Errors from the sub-strategies are sent to TestsOut here but do not go into the
               // returned string. The return value comes only from the composite's own
               // VerifyPostconditions call.
               if (errors != "")
                   preconditions.TestsOut(errors, true, "Post-Conditions errors in sub-strategies");

               string errorPre = preconditions.VerifyPostconditions(cc, callID);
               if (!string.IsNullOrEmpty(errorPre))
               {
                   preconditions.TestsOut(errorPre, true, "aPost-Conditions in " + this.GetType().Name);
               }
               return errorPre;
          }
          catch (Exception e)
          {
          string theError = "ERROR in " + this.GetType().Name + " while verifying Post-Conditions";
          throw new Exception(theError, e);
          }
        }




        /// <summary>
        /// Test for verifying the preconditions of the composite strategy and of its sub-strategies.
        /// </summary>
        /// <param name="callID">The callID should be introduced from outside</param>

        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            // Follows the same order as TestPostConditions: test the sub-strategies, report their
            // errors, then run the composite's own check. Any exception is wrapped with this
            // class's name.
            try
           {
               ConditionsCollection cc = new ConditionsCollection();
               Preconditions preconditions = new Preconditions();

               // The Yin and simple efficiency tests both run on every call, even though Estimate
               // runs only one of them on a given step.
               string errors = "";

               //Call all tests in sub-strategies
               errors += YinPARConversionEfficiencyInstance.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
               errors += PARConversionEfficiencyInstance.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
               errors += GrossPhotosynthesisInstance.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);

               // As in the post-condition test, errors from the sub-strategies are only reported
               // here. The returned string comes only from VerifyPreconditions on the empty
               // collection below.
               if (errors != "")
               {
                    preconditions.TestsOut(errors, true, "Pre-Conditions errors in sub-strategies");
               }

               string errorPre = preconditions.VerifyPreconditions(cc, callID);
               if (!string.IsNullOrEmpty(errorPre))
               {
                        preconditions.TestsOut(errorPre, true, "aPre-Conditions in " + this.GetType().Name);
                }
                return errorPre;
          }
          catch (Exception e)
          {
          string theError = "ERROR in " + this.GetType().Name + " while verifying Pre-Conditions";
          throw new Exception(theError, e);
          }
        }

        #endregion 




        /// <summary>
        /// Updates the photosynthesis through the sub-strategies.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // Wraps any exception from Estimate in a new exception. The new exception keeps the
            // original as InnerException and adds its type and message to the text.
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                string errors = "Error while updating NonLimitedRadiation Strategy" + GetType().Name + " The" + e.GetType().FullName + "was caused by the message: " + e.Message;
                throw new Exception(errors, e);
            }

        }




        /// <summary>
        /// Runs either the Yin or the simple conversion efficiency strategy, then the gross photosynthesis.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // The flag is read on each call, so the choice of efficiency strategy can change from
            // step to step. When it is true, only the Yin instance runs. When it is false, only
            // the simple instance runs.
            if (auxiliary.YinPhotosynthesis)
                YinPARConversionEfficiencyInstance.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            else
                PARConversionEfficiencyInstance.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // Runs after whichever efficiency strategy ran in this call and gets the same domain
            // objects. It therefore sees anything that strategy wrote to them on this step, and
            // changing this order would change what it reads.
            GrossPhotosynthesisInstance.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
        }
}
}
