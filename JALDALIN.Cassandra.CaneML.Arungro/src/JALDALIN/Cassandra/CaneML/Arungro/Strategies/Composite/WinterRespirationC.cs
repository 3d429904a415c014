/*
 * Runs a winter biomass step for sugarcane by combining the respiration and root-growth
 * sub-strategies with the root length-per-mass parameter of the dry mass partitioning strategy.
 * The constructor registers the sub-strategies' parameters as composite parameters, declares five
 * outputs and no inputs, and builds the modelling options manager before Initialise fills the
 * publisher data. Each Update calls Estimate. Estimate zeroes gross photosynthesis, runs
 * respiration, charges maintenance respiration against root biomass, derives a root length
 * increment, then runs root growth. Parameter properties store nothing themselves; they read and
 * write the three sub-strategy instances created by field initialisers. Pre- and post-condition
 * tests call the respiration and root-growth sub-strategies and add range checks on the five
 * outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    /// <summary>
    /// Every strategy method takes two States arguments: states is read as the value at the start
    /// of the step and states1 receives the new values, as Estimate shows for RootBiomass.
    /// </summary>
    public class WinterRespirationC : IStrategyCane
    {
       /// <summary>
       /// Field initialisers run before this body, so respirationC, rootGrowthC and
       /// aboveBelowGroundDryMassPartitioning already exist when their VarInfos are wrapped below,
       /// and Initialise runs only after modellingOptionsManager is set.
       /// </summary>
       public WinterRespirationC()
        { 
           //Initialise the modelling options
            ModellingOptions strategyModellingOptions = new ModellingOptions();
           
            //Initialise the strategy explicit parameters
            List<VarInfo> parameters = new List<VarInfo>();
            // Each CompositeStrategyVarInfo pairs a sub-strategy instance with one of its
            // parameter VarInfos, so the composite exposes nine parameters owned by three
            // different sub-strategies.
            VarInfo strategyVarInfoQ10ForMaintenanceRespiration = new CompositeStrategyVarInfo(respirationC, RespirationC.Q10ForMaintenanceRespirationVarInfo);
            parameters.Add(strategyVarInfoQ10ForMaintenanceRespiration);
            VarInfo strategyVarInfoReferenceMaintenanceRespiration = new CompositeStrategyVarInfo(respirationC, RespirationC.ReferenceMaintenanceRespirationVarInfo);
            parameters.Add(strategyVarInfoReferenceMaintenanceRespiration);
            VarInfo strategyVarInfoFractionOfGrossPhotosynthesisLostForGrowthRespiration = new CompositeStrategyVarInfo(respirationC, RespirationC.FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo);
            parameters.Add(strategyVarInfoFractionOfGrossPhotosynthesisLostForGrowthRespiration);
            VarInfo strategyVarInfoRootDepthIncreasePerGrowingDegreeDay = new CompositeStrategyVarInfo(rootGrowthC, RootGrowthC.RootDepthIncreasePerGrowingDegreeDayVarInfo);
            parameters.Add(strategyVarInfoRootDepthIncreasePerGrowingDegreeDay);
            VarInfo strategyVarInfoBaseTemperatureForRootExtension = new CompositeStrategyVarInfo(rootGrowthC, RootGrowthC.BaseTemperatureForRootExtensionVarInfo);
            parameters.Add(strategyVarInfoBaseTemperatureForRootExtension);
            VarInfo strategyVarInfoCutOffTemperatureForRootExtension = new CompositeStrategyVarInfo(rootGrowthC, RootGrowthC.CutOffTemperatureForRootExtensionVarInfo);
            parameters.Add(strategyVarInfoCutOffTemperatureForRootExtension);
            VarInfo strategyVarInfoMaxRootLengthDensity = new CompositeStrategyVarInfo(rootGrowthC, RootGrowthC.MaxRootLengthDensityVarInfo);
            parameters.Add(strategyVarInfoMaxRootLengthDensity);
            VarInfo strategyVarInfoMinRootLengthDensity = new CompositeStrategyVarInfo(rootGrowthC, RootGrowthC.MinRootLengthDensityVarInfo);
            parameters.Add(strategyVarInfoMinRootLengthDensity);
            // The partitioning instance is never updated or condition-tested in this class;
            // Estimate only reads this one parameter from it.
            VarInfo strategyVarInfoRootLengthPerMassOfRoot = new CompositeStrategyVarInfo(aboveBelowGroundDryMassPartitioning, AboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRootVarInfo);
            parameters.Add(strategyVarInfoRootLengthPerMassOfRoot);
            strategyModellingOptions.Parameters = parameters;

            //Initialise the strategy Inputs
            List<PropertyDescription> inputsPropertyDescription = new List<PropertyDescription>();
            // The input list stays empty, which is why TestPreConditions builds no range checks of
            // its own.
            strategyModellingOptions.Inputs = inputsPropertyDescription;

            //Initialise strategy variable that might be overriden (possible outputs)
            List<PropertyDescription> outputsPropertyDescription = new List<PropertyDescription>();
            
            // Each output description ties a domain class (Rates or States) to a property name,
            // its value type and its VarInfo; these five are exactly the properties Estimate
            // writes and TestPostConditions checks.
            PropertyDescription outputsPropertyDescriptionGrossPhotosynthesisRate = new PropertyDescription();
            outputsPropertyDescriptionGrossPhotosynthesisRate.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates);
            outputsPropertyDescriptionGrossPhotosynthesisRate.PropertyName = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.GrossPhotosynthesisRate.Name;
            outputsPropertyDescriptionGrossPhotosynthesisRate.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.GrossPhotosynthesisRate.ValueType.TypeForCurrentValue;
            outputsPropertyDescriptionGrossPhotosynthesisRate.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.GrossPhotosynthesisRate;
            outputsPropertyDescription.Add(outputsPropertyDescriptionGrossPhotosynthesisRate);
            
            // RootBiomass and TotalBiomass are States outputs, and Estimate writes them on
            // states1, not on states.
            PropertyDescription outputsPropertyDescriptionRootBiomass = new PropertyDescription();
            outputsPropertyDescriptionRootBiomass.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
            outputsPropertyDescriptionRootBiomass.PropertyName = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass.Name;
            outputsPropertyDescriptionRootBiomass.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass.ValueType.TypeForCurrentValue;
            outputsPropertyDescriptionRootBiomass.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.RootBiomass;
            outputsPropertyDescription.Add(outputsPropertyDescriptionRootBiomass);
            // RootBiomassRate is a Rates output derived in Estimate from the maintenance
            // respiration rate, not from photosynthesis.
            PropertyDescription outputsPropertyDescriptionRootBiomassRate = new PropertyDescription();
            outputsPropertyDescriptionRootBiomassRate.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates);
            outputsPropertyDescriptionRootBiomassRate.PropertyName = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.RootBiomassRate.Name;
            outputsPropertyDescriptionRootBiomassRate.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.RootBiomassRate.ValueType.TypeForCurrentValue;
            outputsPropertyDescriptionRootBiomassRate.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.RootBiomassRate;
            outputsPropertyDescription.Add(outputsPropertyDescriptionRootBiomassRate);
            PropertyDescription outputsPropertyDescriptionTotalBiomass = new PropertyDescription();
            outputsPropertyDescriptionTotalBiomass.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
            outputsPropertyDescriptionTotalBiomass.PropertyName = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalBiomass.Name;
            outputsPropertyDescriptionTotalBiomass.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalBiomass.ValueType.TypeForCurrentValue;
            outputsPropertyDescriptionTotalBiomass.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalBiomass;
            outputsPropertyDescription.Add(outputsPropertyDescriptionTotalBiomass);
            PropertyDescription outputsPropertyDescriptionRootLengthIncrement = new PropertyDescription();
            outputsPropertyDescriptionRootLengthIncrement.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates);
            outputsPropertyDescriptionRootLengthIncrement.PropertyName = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.RootLengthIncrement.Name;
            outputsPropertyDescriptionRootLengthIncrement.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.RootLengthIncrement.ValueType.TypeForCurrentValue;
            outputsPropertyDescriptionRootLengthIncrement.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.RootLengthIncrement;
            outputsPropertyDescription.Add(outputsPropertyDescriptionRootLengthIncrement);

            strategyModellingOptions.Outputs = outputsPropertyDescription;

            //Initialise strategy associated strategies
            List<String> associatedStrategies = new List<String>();
            // Only respiration and root growth are associated; the partitioning strategy
            // contributes a parameter but is not listed here.
            associatedStrategies.Add(typeof(RespirationC).FullName);
            associatedStrategies.Add(typeof(RootGrowthC).FullName);
            // These are the full type names of the two sub-strategies whose Update and condition
            // tests this composite calls.
            strategyModellingOptions.AssociatedStrategies = associatedStrategies;

            //Initialise the strategy modelling options manager
            modellingOptionsManager = new ModellingOptionsManager(strategyModellingOptions);
            
            //Initialise strategy PublisherData
            Initialise();

        }

       public String Description
       {
           get { return "Arungro winter respiration"; }
       }
       public String URL { get { return "http://cropmodels.example"; } }
       public String Domain { get { return "Cassandra project (http://cropmodels.example)"; } }
       public String ModelType { get { return ""; } }
       public bool IsContext { get { return false; } }
       /// <summary>
       /// Returns a new empty list on each call, so no allowed time steps are declared.
       /// </summary>
       public IList<int> TimeStep { get { IList<int> allowedTimeSteps = new List<int>(); return allowedTimeSteps; } }

       /// <summary>
       /// Called once from the constructor; the three entries added here are the only publisher
       /// metadata this strategy exposes.
       /// </summary>
       private void Initialise() {
           this.publisherData = new PublisherData();
           this.publisherData.Add("label", "Arungro winter respiration.");
           this.publisherData.Add("is_continuous_integration", "false");
           this.publisherData.Add("publication_id", "Http://cropmodels.example/RespirationC/v 2.4 rev. 5686");
       }

       /// <summary>
       /// Built from the options assembled in the constructor; SetParametersDefaultValue resets
       /// these composite options before resetting each sub-strategy.
       /// </summary>
       ModellingOptionsManager modellingOptionsManager = null;
       PublisherData publisherData;
       
       /// <summary>
       /// The forwarding properties below read and write these objects directly, so each composite
       /// instance carries its own set of sub-strategy parameters.
       /// </summary>
       RespirationC respirationC = new RespirationC();
       RootGrowthC rootGrowthC = new RootGrowthC();
       AboveBelowGroundDryMassPartitioning aboveBelowGroundDryMassPartitioning = new AboveBelowGroundDryMassPartitioning();
       
       /// <summary>
       /// The publisher data
       /// </summary>
       public PublisherData PublisherData { get { return publisherData; } }

       /// <summary>
       /// Returns the Execution Engine Modelling Options
       /// </summary>
       public ModellingOptionsManager ModellingOptionsManager { get { return modellingOptionsManager; } }

       /// <summary>
       /// returns the Domain where the strategy can be applied
       /// </summary>
       /// <returns></returns>
       public IEnumerable<Type> GetStrategyDomainClassesTypes()
       {
           // The order follows the parameter list of Update and Estimate: Rates, States,
           // Auxiliary, States again for states1, Exogenous, RatesExternal, StatesExternal,
           // ActEvents.
           List<Type> strategyDomainClassesTypes = new List<Type>();
           strategyDomainClassesTypes.Add(typeof(Rates));
           strategyDomainClassesTypes.Add(typeof(States));
           strategyDomainClassesTypes.Add(typeof(Auxiliary));
           strategyDomainClassesTypes.Add(typeof(States));
           strategyDomainClassesTypes.Add(typeof(Exogenous));
           strategyDomainClassesTypes.Add(typeof(RatesExternal));
           strategyDomainClassesTypes.Add(typeof(StatesExternal));
           strategyDomainClassesTypes.Add(typeof(ActEvents));
           return strategyDomainClassesTypes;
       }

        //sub-strategies properties
#region Composed Strategies properties
       #region respirationC
       /// <summary>
       /// Get or set the  Respiration.Q10ForMaintenanceRespiration Parameter
       /// </summary>
       public double Q10ForMaintenanceRespiration
       {
           // No local storage: the value lives in respirationC, so setting it here changes the
           // instance that Estimate updates.
           get { return respirationC.Q10ForMaintenanceRespiration; }
           set { respirationC.Q10ForMaintenanceRespiration = value; }
       }
       /// <summary>
       /// Get or set the  Respiration.ReferenceMaintenanceRespiration Parameter
       /// </summary>
       public double ReferenceMaintenanceRespiration
       {
           get { return respirationC.ReferenceMaintenanceRespiration; }
           set { respirationC.ReferenceMaintenanceRespiration = value; }
       }
       /// <summary>
       /// Get or set the  Respiration.FractionOfGrossPhotosynthesisLostForGrowthRespiration Parameter
       /// </summary>
       public double FractionOfGrossPhotosynthesisLostForGrowthRespiration
       {
           get { return respirationC.FractionOfGrossPhotosynthesisLostForGrowthRespiration; }
           set { respirationC.FractionOfGrossPhotosynthesisLostForGrowthRespiration = value; }
       }
       #endregion //respirationC
       #region RootGrowthC
       /// <summary>
       /// Get or set the  RootGrowth.RootDepthIncreasePerGrowingDegreeDay Parameter
       /// </summary>
       public double RootDepthIncreasePerGrowingDegreeDay
       {
           // Like the other root parameters, this is stored on rootGrowthC, the instance Estimate
           // updates last in each step.
           get { return rootGrowthC.RootDepthIncreasePerGrowingDegreeDay; }
           set { rootGrowthC.RootDepthIncreasePerGrowingDegreeDay = value; }
       }
       /// <summary>
       /// Get or set the  RootGrowth.BaseTemperatureForRootExtension Parameter
       /// </summary>
       public double BaseTemperatureForRootExtension
       {
           get { return rootGrowthC.BaseTemperatureForRootExtension; }
           set { rootGrowthC.BaseTemperatureForRootExtension = value; }
       }
       /// <summary>
       /// Get or set the  RootGrowth.CutOffTemperatureForRootExtension Parameter
       /// </summary>
       public double CutOffTemperatureForRootExtension
       {
           get { return rootGrowthC.CutOffTemperatureForRootExtension; }
           set { rootGrowthC.CutOffTemperatureForRootExtension = value; }
       }
       /// <summary>
       /// Get or set the  RootGrowth.MaxRootLengthDensity Parameter
       /// </summary>
       public double MaxRootLengthDensity
       {
           get { return rootGrowthC.MaxRootLengthDensity; }
           set { rootGrowthC.MaxRootLengthDensity = value; }
       }
       /// <summary>
       /// Get or set the  RootGrowth.MinRootLengthDensity Parameter
       /// </summary>
       public double MinRootLengthDensity
       {
           get { return rootGrowthC.MinRootLengthDensity; }
           set { rootGrowthC.MinRootLengthDensity = value; }
       }
       #endregion //RootGrowthC
       #region AboveBelowGroundDryMassPartitioning
       /// <summary>
       /// Get or set the  AboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRoot Parameter
       /// </summary>
       public double RootLengthPerMassOfRoot
       {
           // Estimate reads this property, so the value set here directly scales
           // RootLengthIncrement before the zero floor is applied.
           get { return aboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRoot; }
           set { aboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRoot = value; }
       }
       #endregion //AboveBelowGroundDryMassPartitioning
#endregion //Composed Strategies properties

       /// <summary>
       /// Set the strategy parameters to their default values
       /// </summary>
       public void SetParametersDefaultValue() {
           //Sets the strategy modelling option to their default values
           modellingOptionsManager.SetParametersDefaultValue();
           
           //Sets the sub-strategies modelling options to their default value
           
           //SubStrategy -respirationC-
           respirationC.SetParametersDefaultValue();

           //SubStrategy -rootGrowthC-
           rootGrowthC.SetParametersDefaultValue();

           //SubStrategy -aboveBelowGroundDryMassPartitioning-
           aboveBelowGroundDryMassPartitioning.SetParametersDefaultValue();

        }
#region Strategy Variables
       #region Explicit parameters
       /// <summary>
       /// Respiration.Q10ForMaintenanceRespiration parameter
       /// </summary>
       public static VarInfo Q10ForMaintenanceRespirationVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC.Q10ForMaintenanceRespirationVarInfo; } }
       /// <summary>
       /// Respiration.ReferenceMaintenanceRespiration parameter
       /// </summary>
       public static VarInfo ReferenceMaintenanceRespirationVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC.ReferenceMaintenanceRespirationVarInfo; } }
       /// <summary>
       /// Respiration.FractionOfGrossPhotosynthesisLostForGrowthRespiration parameter
       /// </summary>
       public static VarInfo FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RespirationC.FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo; } }
       /// <summary>
       /// RootGrowth.RootDepthIncreasePerGrowingDegreeDay parameter
       /// </summary>
       public static VarInfo RootDepthIncreasePerGrowingDegreeDayVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RootGrowthC.RootDepthIncreasePerGrowingDegreeDayVarInfo; } }
       /// <summary>
       /// RootGrowth.BaseTemperatureForRootExtension parameter
       /// </summary>
       public static VarInfo BaseTemperatureForRootExtensionVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RootGrowthC.BaseTemperatureForRootExtensionVarInfo; } }
       /// <summary>
       /// RootGrowth.CutOffTemperatureForRootExtension parameter
       /// </summary>
       public static VarInfo CutOffTemperatureForRootExtensionVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RootGrowthC.CutOffTemperatureForRootExtensionVarInfo; } }
       /// <summary>
       /// RootGrowth.MaxRootLengthDensity parameter
       /// </summary>
       public static VarInfo MaxRootLengthDensityVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RootGrowthC.MaxRootLengthDensityVarInfo; } }
       /// <summary>
       /// RootGrowth.MinRootLengthDensity parameter
       /// </summary>
       public static VarInfo MinRootLengthDensityVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RootGrowthC.MinRootLengthDensityVarInfo; } }
       /// <summary>
       /// AboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRoot parameter
       /// </summary>
       public static VarInfo RootLengthPerMassOfRootVarInfo { get { return JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRootVarInfo; } }
       #endregion	//Explicit parameters

#endregion //Strategy Variables
        /// <summary>
       /// Postconditions
       /// </summary>
       public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
       {
           // Post-conditions check the values after the step, so the five outputs are first copied
           // from rates and states1 into the static VarInfo entries that the range conditions are
           // built on.
           try
           {
               //Explicit Inputs Test Post-conditions and update the corresponding VarInfo Values
               RatesVarInfo.GrossPhotosynthesisRate.CurrentValue = rates.GrossPhotosynthesisRate;
               // RootBiomass and TotalBiomass come from states1, the values Estimate wrote, not
               // from the start-of-step states.
               StatesVarInfo.RootBiomass.CurrentValue = states1.RootBiomass;
               RatesVarInfo.RootBiomassRate.CurrentValue = rates.RootBiomassRate;
               StatesVarInfo.TotalBiomass.CurrentValue = states1.TotalBiomass;
               RatesVarInfo.RootLengthIncrement.CurrentValue = rates.RootLengthIncrement;
               ConditionsCollection conditionsCollection = new ConditionsCollection();
               Preconditions strategyPostconditions = new Preconditions();
               // A range condition is added only when the condition supports the VarInfo's value
               // type; an unsupported output is skipped rather than failing.
               RangeBasedCondition rbCondition1 = new RangeBasedCondition(RatesVarInfo.GrossPhotosynthesisRate);
               if (rbCondition1.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.GrossPhotosynthesisRate.ValueType))
               {
                   conditionsCollection.AddCondition(rbCondition1);
               }
               RangeBasedCondition rbCondition2 = new RangeBasedCondition(StatesVarInfo.RootBiomass);
               if (rbCondition2.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.RootBiomass.ValueType))
               {
                   conditionsCollection.AddCondition(rbCondition2);
               }
               RangeBasedCondition rbCondition3 = new RangeBasedCondition(RatesVarInfo.RootBiomassRate);
               if (rbCondition3.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.RootBiomassRate.ValueType))
               {
                   conditionsCollection.AddCondition(rbCondition3);
               }
               RangeBasedCondition rbCondition4 = new RangeBasedCondition(StatesVarInfo.TotalBiomass);
               if (rbCondition4.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalBiomass.ValueType))
               {
                   conditionsCollection.AddCondition(rbCondition4);
               }
               RangeBasedCondition rbCondition5 = new RangeBasedCondition(RatesVarInfo.RootLengthIncrement);
               if (rbCondition5.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.RootLengthIncrement.ValueType))
               {
                   conditionsCollection.AddCondition(rbCondition5);
               }

               //Test the sub-strategy post-conditions

               string responseMessageFromSubStrategies = "";
               // Messages from both sub-strategies are concatenated in a fixed order, respiration
               // first, and each call passes its field name as callID.
               responseMessageFromSubStrategies += respirationC.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "respirationC");
               responseMessageFromSubStrategies += rootGrowthC.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "rootGrowthC");

               // Any non-empty text from the sub-strategies goes to TestsOut before this
               // strategy's own checks, but the value returned below comes only from this
               // strategy's own verification.
               if (responseMessageFromSubStrategies != "")
               {
                   strategyPostconditions.TestsOut(responseMessageFromSubStrategies, true, "Errors were detected inside the sub-strategies.");
               }

               String testMessage = strategyPostconditions.VerifyPostconditions(conditionsCollection, callID);
               // Failures of this strategy's own range checks go to TestsOut with a message naming
               // the runtime type.
               if (!String.IsNullOrEmpty(testMessage))
               {
                   strategyPostconditions.TestsOut(testMessage, true, "Please check strategy post-conditions. Strategy: " + this.GetType().Name);
               }
               return testMessage;
            }
           catch (System.Exception asException)
           {
               // Any exception from copying values, from the sub-strategies or from verification
               // is wrapped with the strategy type name, keeping the original as the inner
               // exception.
               String message = "Error found while testing post-conditions. Strategy: " + this.GetType().Name + " (";
               throw new Exception(message, asException);
           }
       }
       /// <summary>
       /// Preconditions
       /// </summary>
       public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
       {
           try
           {
               // Left empty because no inputs are declared, so only the sub-strategy calls below
               // add checks.
               ConditionsCollection conditionsCollection = new ConditionsCollection();
               Preconditions strategyPreconditions = new Preconditions();

               //Test the sub-strategy pre-conditions
               string responseMessageFromSubStrategies = "";
               // Same order as the post-conditions, respiration then root growth; the partitioning
               // strategy is not tested.
               responseMessageFromSubStrategies += respirationC.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "respirationC");
               responseMessageFromSubStrategies += rootGrowthC.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "rootGrowthC");

               if (responseMessageFromSubStrategies != "")
               {
                   strategyPreconditions.TestsOut(responseMessageFromSubStrategies, true, "Errors were detected inside the sub-strategies.");
               }



               String testMessage = strategyPreconditions.VerifyPreconditions(conditionsCollection, callID);

               if (!String.IsNullOrEmpty(testMessage))
               {
                   strategyPreconditions.TestsOut(testMessage, true, "Please check strategy pre-conditions. Strategy: " + this.GetType().Name);
               }
               // Returns only this strategy's own verification message; sub-strategy messages go
               // through TestsOut above and are not part of the return value.
               return testMessage;

           }
           catch (System.Exception asException)
           {
               String message = "Error found while testing pre-conditions. Strategy: " + this.GetType().Name + ". ";
               throw new Exception(message, asException);
           }
       }

       /// <summary>
       /// Updater
       /// </summary>
       public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
       {
           // Update adds nothing to Estimate except error wrapping: any exception is rethrown with
           // the strategy name, the original exception type and message, and the original as the
           // inner exception.
           try
           {


               Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

          }
           catch (Exception e)
           {
               string msg = string.Concat("Error during Update in strategy ", this.GetType().Name, ". ", e.GetType().FullName, " was thrown: ", e.Message);
               throw new Exception(msg, e);
           }
       }

       /// <summary>
       /// Static Estimator
       /// </summary>
       public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
       {
            // Zeroed before respirationC.Update runs, so that call and every later step see no
            // gross photosynthesis for this step.
            rates.GrossPhotosynthesisRate = 0;
            // Must run before the next line, which reads MaintenanceRespirationRate from rates;
            // whatever value is there after this call is what gets charged to the roots.
            respirationC.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // Maintenance respiration is charged wholly to root biomass: with states.RootBiomass
            // 100 and MaintenanceRespirationRate 2, states1.RootBiomass becomes 98.
            states1.RootBiomass = states.RootBiomass - rates.MaintenanceRespirationRate;
            // The rate is the negative of the respiration, so in the example above RootBiomassRate
            // is -2, matching the drop from 100 to 98.
            rates.RootBiomassRate = -rates.MaintenanceRespirationRate;
            // Total biomass is set to the new root biomass alone, 98 in the example.
            states1.TotalBiomass = states1.RootBiomass;
            // The rate is scaled by 1e-3 and by the root length per mass, then floored at zero.
            // With RootBiomassRate -2 and RootLengthPerMassOfRoot 10 the product is -0.02 and the
            // result is 0. A non-zero increment needs the product itself to be positive.
            rates.RootLengthIncrement = Math.Max(rates.RootBiomassRate * 1e-3 * RootLengthPerMassOfRoot, 0);
            // Runs last, so root growth sees the root biomass, total biomass and root length
            // increment already written for this step.
            rootGrowthC.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
        }
       }

}
