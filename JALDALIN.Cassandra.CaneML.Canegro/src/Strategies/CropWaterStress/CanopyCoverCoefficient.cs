/*
 * Computes the canopy cover coefficient as 1 − exp(−k·LAI) from the total leaf area index and the
 * PAR extinction coefficient, and writes it into the Auxiliary object. The constructor records the
 * two inputs and one output in a ModellingOptionsManager, so a host can learn what the strategy
 * reads and writes without running it. TestPreConditions range-checks the inputs, Update runs
 * Estimate, and TestPostConditions range-checks the result. Both tests copy the live values into
 * static VarInfo descriptors before building their range checks, and those descriptors are shared
 * with any other code that uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.CropWaterStress
{
    /// <summary>
    /// This class provides the canopy cover coefficient for radiation.
    /// </summary>
    public class CanopyCoverCoefficient : IStrategyCane
    {
        /// <summary>
        /// The strategy constructor.
        /// </summary>
        public CanopyCoverCoefficient()
        {
            // The options describe the strategy's data contract; they are built once here and
            // exposed through ModellingOptionsManager.
            ModellingOptions modellingOptions = new ModellingOptions();

            // No parameters are registered, so the strategy has no tunable values of its own and
            // SetParametersDefaultValue has nothing listed here to reset.
            List<VarInfo> parameters = new List<VarInfo>();
            modellingOptions.Parameters = parameters;

            List<PropertyDescription> inputsList = new List<PropertyDescription>();

            // Each input pairs a domain class with a property name and its VarInfo; the two
            // entries cover exactly the two values that Estimate reads.
            PropertyDescription inputDescription1 = new PropertyDescription();
            inputDescription1.DomainClassType = typeof(States);
            inputDescription1.PropertyName = "TotalLeafAreaIndex";
            // The property type comes from the VarInfo's value type, so the declared type follows
            // the descriptor rather than being fixed here.
            inputDescription1.PropertyType = StatesVarInfo.TotalLeafAreaIndex.ValueType.TypeForCurrentValue;
            inputDescription1.PropertyVarInfo = StatesVarInfo.TotalLeafAreaIndex;
            inputsList.Add(inputDescription1);

            PropertyDescription inputDescription2 = new PropertyDescription();
            inputDescription2.DomainClassType = typeof(Auxiliary);
            inputDescription2.PropertyName = "PARExtinctionCoefficient";
            inputDescription2.PropertyType = AuxiliaryVarInfo.PARExtinctionCoefficient.ValueType.TypeForCurrentValue;
            inputDescription2.PropertyVarInfo = AuxiliaryVarInfo.PARExtinctionCoefficient;
            inputsList.Add(inputDescription2);

            modellingOptions.Inputs = inputsList;

            List<PropertyDescription> outputsList = new List<PropertyDescription>();

            // This is the only output, and it matches the single assignment made in Estimate.
            PropertyDescription outputDescription = new PropertyDescription();
            outputDescription.DomainClassType = typeof(Auxiliary);
            outputDescription.PropertyName = "CanopyCoverCoefficient";
            outputDescription.PropertyType = AuxiliaryVarInfo.CanopyCoverCoefficient.ValueType.TypeForCurrentValue;
            outputDescription.PropertyVarInfo = AuxiliaryVarInfo.CanopyCoverCoefficient;
            outputsList.Add(outputDescription);

            modellingOptions.Outputs = outputsList;

            // The list is empty, so no other strategy is declared as a companion of this one.
            List<string> associatedStrategies = new List<string>();
            modellingOptions.AssociatedStrategies = associatedStrategies;

            // The manager wraps the options just built and is the object that later parameter
            // resets go through.
            _ModellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            #region Publisher

            // Publisher metadata is filled by string keys, so a reader must use the same key
            // spelling to get the values back.
            _PublisherData = new PublisherData();
            _PublisherData["Version"] = "2.0";
            _PublisherData["Last_modified"] = "13/06/2012";
            _PublisherData["Responsible"] = "Alex Sample";

            #endregion

        }

        #region IStrategyModel Members

        /// <summary>
        /// Pattern to describe the Strategy
        /// </summary>
        public string Description
        {
            get { return "W_C_026:This strategy gives the canopy cover coefficient for radiation that is used to calculate the reference evapotranspiration PM (strategy CIMM_003) and the crop evapotranspiration Kc (strategy CIMM_005)."; }
        }

        /// <summary>
        /// Pattern to describe the URL
        /// </summary>
        public string URL
        {
            get { return "W_C_026.aspx"; }
        }

        public string Domain
        {
            get { return "CIMM"; }
        }

        public string ModelType
        {
            get { return "Canopy cover coefficient"; }
        }

        public bool IsContext
        {
            get { return false; }
        }

        public IList<int> TimeStep
        {
            // A new empty list is returned on each call, so callers cannot share or modify a
            // cached instance.
            get { IList<int> timelist = new List<int>(); return timelist; }
        }


        /// <summary>
        /// This is set only in the constructor and returned by the property below.
        /// </summary>
        PublisherData _PublisherData;
        /// <summary>
        /// Provides an object containing the data specific of the publisher (version, last mofification date and the name
        /// of the responsible).
        /// </summary>
        public PublisherData PublisherData
        {
            get { return _PublisherData; }
        }

        /// <summary>
        /// This is set only in the constructor, so it is non-null once construction finishes.
        /// </summary>
        ModellingOptionsManager _ModellingOptionsManager;
        /// <summary>
        /// Provides an object containing the Modelling options of the strategy (Input requirements, output supplied and 
        /// associated strategies).
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return _ModellingOptionsManager; }
        }

        /// <summary>
        /// The list names the domain classes that appear in the strategy's method signatures, plus
        /// ActEvents, which only Update and Estimate take.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<System.Type> toBeReturned = new List<System.Type>();
            toBeReturned.Add(typeof(CaneML.Interfaces.Rates)); 
            toBeReturned.Add(typeof(CaneML.Interfaces.States)); 
            toBeReturned.Add(typeof(CaneML.Interfaces.Auxiliary)); 
            toBeReturned.Add(typeof(CaneML.Interfaces.States)); 
            toBeReturned.Add(typeof(CaneML.Interfaces.Exogenous)); 
            toBeReturned.Add(typeof(CaneML.Interfaces.RatesExternal)); 
            toBeReturned.Add(typeof(CaneML.Interfaces.StatesExternal)); 
            toBeReturned.Add(typeof(ActEvents));
            return toBeReturned;
        }

        #endregion

        #region IStrategy Members

        /// <summary>
        /// Provides a method to reset all the Strategy Parameters to their default value (The default values are defined
        /// in the manifest).
        /// </summary>
        public void SetParametersDefaultValue()
        {
            // The call is delegated to the manager, which holds the parameter list registered in
            // the constructor.
            _ModellingOptionsManager.SetParametersDefaultValue();
        }

        #endregion

        #region IStrategyModelPost Members

        /// <summary>
        /// Check the Post-conditions
        /// </summary>
        /// <returns>The list of the strategy post-condition violated</returns>
        public string TestPostConditions(Rates rates, CaneML.Interfaces.States states, Auxiliary auxiliary, CaneML.Interfaces.States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, System.String callID)
        {
            try
            {
                // The output value must be copied into the static descriptor before the range
                // condition is built, or the check would test whatever value the descriptor held
                // before.
                AuxiliaryVarInfo.CanopyCoverCoefficient.CurrentValue = auxiliary.CanopyCoverCoefficient;
                ConditionsCollection postConditionsC = new ConditionsCollection();

                Preconditions preconditions = new Preconditions();

                // The condition is added only when it supports the variable's value type;
                // otherwise the collection stays empty and verification has nothing to report.
                RangeBasedCondition c1 = new RangeBasedCondition(AuxiliaryVarInfo.CanopyCoverCoefficient);
                switch (c1.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CanopyCoverCoefficient.ValueType))
                {
                    case true: postConditionsC.AddCondition(c1); break;
                    default: break;
                }

                // An empty or null result means no violation was found, and a non-empty string
                // describes the violations.
                string cout = preconditions.VerifyPostconditions(postConditionsC, callID);
                // Violations are passed to TestsOut together with the strategy's type name, so any
                // report names this class.
                switch (!string.IsNullOrEmpty(cout))
                {
                    case true: preconditions.TestsOut(cout, true, "Post-conditions not respected for the strategy " + this.GetType().Name); break;
                    default: break;
                }
                // The violation text is returned even after TestsOut has handled it, so the caller
                // can act on it as well.
                return cout;
            }
            catch (System.Exception ex)
            {
                // Any failure during checking is rethrown as a new exception that keeps the
                // original as its inner exception.
                string message = "Unable to Test the post conditions in the Strategy: " + this.GetType().Name + " Please refere to the following exception";
                throw new System.Exception(message, ex);
            }
        }
        #endregion

        #region IStrategyModelPre Members

        /// <summary>
        /// Check the Pre-conditions
        /// </summary>
        /// <returns>The list of the strategy pre-condition violated</returns>
        public string TestPreConditions(Rates rates, CaneML.Interfaces.States states, Auxiliary auxiliary, CaneML.Interfaces.States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, System.String callID)
        {
            try
            {
                // Both inputs are copied into their static descriptors first, so the two range
                // checks below see this call's values; a null states or auxiliary fails here and
                // is rethrown by the catch block.
                StatesVarInfo.TotalLeafAreaIndex.CurrentValue = states.TotalLeafAreaIndex;
                AuxiliaryVarInfo.PARExtinctionCoefficient.CurrentValue = auxiliary.PARExtinctionCoefficient;
                ConditionsCollection preConditionsC = new ConditionsCollection();

                Preconditions preconditions = new Preconditions();

                // Each input gets its own range condition, and each is added only if its value
                // type is supported, so zero, one or two checks may run.
                RangeBasedCondition c1 = new RangeBasedCondition(StatesVarInfo.TotalLeafAreaIndex);
                switch (c1.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalLeafAreaIndex.ValueType))
                {
                    case true: preConditionsC.AddCondition(c1); break;
                    default: break;
                }
                RangeBasedCondition c2 = new RangeBasedCondition(AuxiliaryVarInfo.PARExtinctionCoefficient);
                switch (c2.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.PARExtinctionCoefficient.ValueType))
                {
                    case true: preConditionsC.AddCondition(c2); break;
                    default: break;
                }

                // The pre-condition check is verification only: it reports violations but does not
                // stop the caller from going on to Update.
                string cout = preconditions.VerifyPreconditions(preConditionsC, callID);
                switch (!string.IsNullOrEmpty(cout))
                {
                    case true: preconditions.TestsOut(cout, true, "Pre-conditions not respected for the strategy " + this.GetType().Name); break;
                    default: break;
                }
                // The caller receives the same text that was reported, with an empty string when
                // both inputs are within range.
                return cout;
            }
            catch (System.Exception ex)
            {
                string message = "Unable to Test the pre conditions in the Strategy: " + this.GetType().Name + " Please refere to the following exception";
                throw new System.Exception(message, ex);
            }
        }
        #endregion

        #region IStrategyModelUpdate Members

        /// <summary>
        /// Method for the update of the variables of the strategy
        /// </summary>
        public void Update(Rates rates, CaneML.Interfaces.States states, Auxiliary auxiliary, CaneML.Interfaces.States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                // All computation is delegated to Estimate; Update only adds the exception
                // wrapping below.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                // The message embeds the inner exception's full type name and text, so the cause
                // is visible even when only the outer message is logged; calling Estimate directly
                // skips this wrapping.
                string message = "Unable to Update the Strategy: " + this.GetType().Name + ", The following exception has been encountered: " + ex.GetType().FullName + " " + ex.Message;
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Method for the Estimation of the variables of the strategy
        /// </summary>
        public void Estimate(Rates rates, CaneML.Interfaces.States states, Auxiliary auxiliary, CaneML.Interfaces.States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {

            // This is the exponential light-interception form. Example: with k = 0.5 and LAI = 3,
            // exp(−1.5) ≈ 0.223, so the coefficient is ≈ 0.777. LAI = 0 gives exactly 0, and the
            // value approaches 1 as k·LAI grows. For non-negative k and LAI the result stays in
            // [0, 1).
            auxiliary.CanopyCoverCoefficient = 1 - Math.Exp(-auxiliary.PARExtinctionCoefficient * states.TotalLeafAreaIndex);

        }

        #endregion

    }
}
