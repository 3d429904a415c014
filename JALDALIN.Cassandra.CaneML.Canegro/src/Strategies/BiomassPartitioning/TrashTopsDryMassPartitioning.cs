/*
 * Splits the non-stalk aerial dry mass into trash and tops on each step, from the leaf counts of
 * an average tiller. The constructor declares no parameters, three inputs and two outputs in a
 * ModellingOptionsManager, and then fills the publisher data. Update wraps Estimate, which reads
 * states1 and auxiliary and writes both outputs to states1. Each test loads the current values
 * into the shared static descriptors, range-checks them, reports a failure through TestsOut and
 * returns the message.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning
{
    /// <summary>
    /// Splits the non-stalk aerial dry mass into trash (dead leaves) and tops (living non-stalk
    /// biomass) by the share of dead leaves among all the leaves of an average tiller.
    /// </summary>
    public class TrashTopsDryMassPartitioning : IStrategyCane
    {
        #region Modelling options

        /// <summary>
        /// No parameters: the split follows from the leaf counts alone.
        /// </summary>
        public TrashTopsDryMassPartitioning()
        {
            var options = new ModellingOptions();
            // With an empty parameter list, SetParametersDefaultValue has nothing to reset and the
            // checks cover only inputs and outputs.
            options.Parameters = new List<VarInfo>();

            // Property names are taken from each descriptor's Name rather than from literals, so a
            // declared input follows its descriptor.
            var inputs = new List<PropertyDescription>
            {
                new PropertyDescription { DomainClassType = typeof(States), PropertyName = StatesVarInfo.NonStalkAerialDryMass.Name, PropertyType = StatesVarInfo.NonStalkAerialDryMass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.NonStalkAerialDryMass },
                new PropertyDescription { DomainClassType = typeof(Auxiliary), PropertyName = AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller.Name, PropertyType = AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller.ValueType.TypeForCurrentValue, PropertyVarInfo = AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller },
                new PropertyDescription { DomainClassType = typeof(Auxiliary), PropertyName = AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller.Name, PropertyType = AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller.ValueType.TypeForCurrentValue, PropertyVarInfo = AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller },
            };
            options.Inputs = inputs;

            var outputs = new List<PropertyDescription>
            {
                new PropertyDescription { DomainClassType = typeof(States), PropertyName = StatesVarInfo.TrashDryMass.Name, PropertyType = StatesVarInfo.TrashDryMass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.TrashDryMass },
                new PropertyDescription { DomainClassType = typeof(States), PropertyName = StatesVarInfo.TopsDryMass.Name, PropertyType = StatesVarInfo.TopsDryMass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.TopsDryMass },
            };
            options.Outputs = outputs;

            // No sub-strategies are nested in this one.
            options.AssociatedStrategies = new List<string>();

            ModellingOptionsManager = new ModellingOptionsManager(options);
            // The publisher data holds only Description and Domain; both are constant getters, so
            // the order relative to the manager does not matter.
            InitializePublisher();
        }

        #endregion

        #region Properties
        public string Description
        {
            get { return "Partitioning of the non-stalk aerial dry mass between trash (dead leaves) and tops (living non-stalk biomass)."; }
        }
        public string URL { get { return ""; } }

        public string Domain
        {
            get { return "Canegro"; }
        }

        public string ModelType { get { return ""; } }

        public bool IsContext { get { return false; } }

        /// <summary>
        /// A new empty list is returned on every read.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> ts = new List<int>();
                return ts;
            }
        }

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get; private set; }

        /// <summary>
        /// Built by InitializePublisher during construction.
        /// </summary>
        public PublisherData PublisherData { get; private set; }

        private void InitializePublisher()
        {
            PublisherData = new PublisherData();
            PublisherData.Add("Description", this.Description);
            PublisherData.Add("Domain", this.Domain);
        }

        /// <summary>
        /// The order follows the parameters of Update, where States appears twice.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            return new List<Type>() { typeof(Rates), typeof(States), typeof(Auxiliary), typeof(States), typeof(Exogenous), typeof(RatesExternal), typeof(StatesExternal), typeof(ActEvents) };
        }

        /// <summary>
        /// Kept for the interface; with no parameters declared, the manager has no values to
        /// restore.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            ModellingOptionsManager.SetParametersDefaultValue();
        }
        #endregion

        #region Strategy methods

        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // Both outputs are written to states1, so those are the values checked.
                StatesVarInfo.TrashDryMass.CurrentValue = states1.TrashDryMass;
                StatesVarInfo.TopsDryMass.CurrentValue = states1.TopsDryMass;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                // An output gets a condition only when RangeBasedCondition accepts its value type;
                // otherwise that output goes unchecked.
                foreach (VarInfo output in new VarInfo[] { StatesVarInfo.TrashDryMass, StatesVarInfo.TopsDryMass })
                {
                    RangeBasedCondition condition = new RangeBasedCondition(output);
                    if (condition.ApplicableVarInfoValueTypes.Contains(output.ValueType))
                    {
                        conditions.AddCondition(condition);
                    }
                }
                // A non-empty result is both passed to TestsOut and returned, so a caller such as
                // CanegroC can append it to its own message.
                string result = preconditions.VerifyPostconditions(conditions, callID);
                if (!string.IsNullOrEmpty(result))
                {
                    preconditions.TestsOut(result, true, "PostConditions not satisfied in " + GetType().Name);
                }
                return result;
            }
            catch (Exception err)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Error in PostConditions of " + GetType().Name, err);
            }
        }

        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The inputs are today's values: the non-stalk mass in states1 and the averages
                // that BiomassPartitioningC has just written.
                StatesVarInfo.NonStalkAerialDryMass.CurrentValue = states1.NonStalkAerialDryMass;
                AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller.CurrentValue = auxiliary.AverageNumberOfLeavesPerTiller;
                AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller.CurrentValue = auxiliary.AverageNumberOfDeadLeavesPerTiller;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                // The same value-type test applies to all three inputs, so an input whose type is
                // not accepted is skipped silently.
                foreach (VarInfo input in new VarInfo[] { StatesVarInfo.NonStalkAerialDryMass, AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller, AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller })
                {
                    RangeBasedCondition condition = new RangeBasedCondition(input);
                    if (condition.ApplicableVarInfoValueTypes.Contains(input.ValueType))
                    {
                        conditions.AddCondition(condition);
                    }
                }
                string result = preconditions.VerifyPreconditions(conditions, callID);
                if (!string.IsNullOrEmpty(result))
                {
                    preconditions.TestsOut(result, true, "PreConditions not satisfied in " + GetType().Name);
                }
                return result;
            }
            catch (Exception err)
            {
                throw new Exception("Error in PreConditions of " + GetType().Name, err);
            }
        }

        /// <summary>
        /// The new exception's message carries the original type name and message, and the original
        /// becomes the inner exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception err)
            {
                string msgErr = "Error in Estimate of " + GetType().Name + ": [err: " + err.GetType().FullName + ", msg: " + err.Message;
                throw new Exception(msgErr, err);
            }
        }

        /// <summary>
        /// Trash = non-stalk mass × dead leaves / all leaves; tops = the rest, so trash + tops is
        /// always the non-stalk mass. For example, 12 leaves of which 3 dead and 8 t ha-1 of
        /// non-stalk mass give 2 t ha-1 of trash and 6 t ha-1 of tops. With no leaf yet the dead
        /// share is 0 and the whole non-stalk mass is tops.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // The guard on more than zero leaves avoids dividing by zero and also gives a share of
            // 0 for a negative count. When dead leaves never exceed all leaves, the share stays
            // within 0 to 1 and both outputs stay between 0 and the non-stalk mass.
            double deadLeafShare = auxiliary.AverageNumberOfLeavesPerTiller > 0 ? auxiliary.AverageNumberOfDeadLeavesPerTiller / auxiliary.AverageNumberOfLeavesPerTiller : 0.0;
            states1.TrashDryMass = states1.NonStalkAerialDryMass * deadLeafShare;
            // Reads the TrashDryMass written on the line above, so the two assignments must stay
            // in this order.
            states1.TopsDryMass = states1.NonStalkAerialDryMass - states1.TrashDryMass;
        }
        #endregion
    }
}
