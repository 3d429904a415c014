/*
 * Runs one daily step that splits the aerial dry-mass increment between stalk and non-stalk pools,
 * together with range checks around that step. Estimate adds today's thermal time to the
 * previous-day total from states and writes the result into states1. Once that total reaches the
 * threshold parameter, Estimate switches the stalk partitioning coefficient on, then writes both
 * rates and both updated masses. Update is the guarded entry point that wraps any failure from
 * Estimate. TestPreConditions checks the inputs and the four parameters before the step, and
 * TestPostConditions checks what Estimate wrote, so it is meaningful only after Update has run on
 * the same objects.
 */
using System;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning
{
    public partial class StalkNonStalkDryMassPartitioning
    {
                #region Conditions

                /// <summary>
                /// Test Post-Conditions
                /// </summary>
                public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
                {
                    // Any exception while building or verifying the conditions is rethrown
                    // wrapped, with the strategy's type name in the message and the original kept
                    // as the inner exception.
                    try
                    {
                        //Check conditions related to point type variables
                        AuxiliaryVarInfo.StalkPartitioningCoefficient.CurrentValue = auxiliary.StalkPartitioningCoefficient;
                        // Post-conditions read states1, not states, because states1 is where
                        // Estimate writes the new-day values. Copying each value into its
                        // VarInfo's CurrentValue is what the range conditions below evaluate.
                        StatesVarInfo.ThermalTimeForStalkElongation.CurrentValue = states1.ThermalTimeForStalkElongation;
                        StatesVarInfo.StalkDryMass.CurrentValue = states1.StalkDryMass;
                        StatesVarInfo.NonStalkAerialDryMass.CurrentValue = states1.NonStalkAerialDryMass;
                        // Both rates come from the rates object that Estimate filled; together
                        // they equal AerialDryMassIncrement up to floating-point rounding, because
                        // the coefficient splits it as c and 1 - c.
                        RatesVarInfo.StalkBiomassRate.CurrentValue = rates.StalkBiomassRate;
                        RatesVarInfo.NonStalkBiomassRate.CurrentValue = rates.NonStalkBiomassRate;
                        
                         //Add Contidions to the collection
                        ConditionsCollection ToRespectConditions = new ConditionsCollection();
                        // A fresh collection and manager are created on every call, so no
                        // condition state carries over from one time step to the next.
                        Preconditions PreconditionsManager = new Preconditions();

                        RangeBasedCondition cond_StalkPartitioningCoefficient = new RangeBasedCondition(AuxiliaryVarInfo.StalkPartitioningCoefficient);
                        // A range condition is registered only when its variable's value type is
                        // one the condition handles; otherwise that variable is left unchecked
                        // without any message. The same test guards each output below.
                        if (cond_StalkPartitioningCoefficient.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.StalkPartitioningCoefficient.ValueType))
                            ToRespectConditions.AddCondition(cond_StalkPartitioningCoefficient);
                        RangeBasedCondition cond_ThermalTimeForStalkElongation = new RangeBasedCondition(StatesVarInfo.ThermalTimeForStalkElongation);
                        if (cond_ThermalTimeForStalkElongation.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ThermalTimeForStalkElongation.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_ThermalTimeForStalkElongation);
                        }
                        RangeBasedCondition cond_StalkDryMass = new RangeBasedCondition(StatesVarInfo.StalkDryMass);
                        if (cond_StalkDryMass.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkDryMass.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_StalkDryMass);
                        }
                        RangeBasedCondition cond_NonStalkAerialDryMass = new RangeBasedCondition(StatesVarInfo.NonStalkAerialDryMass);
                        if (cond_NonStalkAerialDryMass.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.NonStalkAerialDryMass.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_NonStalkAerialDryMass);
                        }
                        RangeBasedCondition cond_StalkBiomassRate = new RangeBasedCondition(RatesVarInfo.StalkBiomassRate);
                        if (cond_StalkBiomassRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.StalkBiomassRate.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_StalkBiomassRate);
                        }
                        RangeBasedCondition cond_NonStalkBiomassRate = new RangeBasedCondition(RatesVarInfo.NonStalkBiomassRate);
                        if (cond_NonStalkBiomassRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.NonStalkBiomassRate.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_NonStalkBiomassRate);
                        }
                      

                        //Check Conditions
                        string outRes = PreconditionsManager.VerifyPostconditions(ToRespectConditions, callID);//if null or empty they're satisfied

                        // The existing comment on the previous line says a null or empty result
                        // means every condition passed. Otherwise the message goes to TestsOut,
                        // headed with this strategy's name, and is also returned.
                        if (!string.IsNullOrEmpty(outRes))
                        {
                            PreconditionsManager.TestsOut(outRes, true, "Post-conditions of strategy " + GetType().Name);
                        }

                        // The caller gets the same message string and decides how to react to any
                        // failures.
                        return outRes;

                    }
                    catch (Exception ex)
                    {
                        string msgErr = "Error in strategy " + GetType().Name + " while testing post-conditions";
                        throw new Exception(msgErr, ex);
                    }
                }
         
                /// <summary>
                /// Test Pre-Conditions
                /// </summary>
                public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
                {
                    // As in TestPostConditions, any exception is rewrapped with the strategy's
                    // name and a pre-conditions label.
                    try
                    {
                        //Check conditions related to point type variables
                        ExogenousVarInfo.AirTemperatureMaximum.CurrentValue=exogenous.AirTemperatureMaximum;
                        // Only the two air temperatures and the aerial dry-mass increment are
                        // range-checked as inputs before the step.
                        ExogenousVarInfo.AirTemperatureMinimum.CurrentValue=exogenous.AirTemperatureMinimum;
                        RatesVarInfo.AerialDryMassIncrement.CurrentValue = rates.AerialDryMassIncrement;
                        //Add Contidions to the collection
                        ConditionsCollection ToRespectConditions = new ConditionsCollection();
                        Preconditions PreconditionsManager = new Preconditions();

                        RangeBasedCondition cond_AirTemperatureMaximum = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMaximum);
                        if (cond_AirTemperatureMaximum.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.AirTemperatureMaximum.ValueType))
                            ToRespectConditions.AddCondition(cond_AirTemperatureMaximum);
                        RangeBasedCondition cond_AirTemperatureMinimum = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMinimum);
                        if (cond_AirTemperatureMinimum.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.AirTemperatureMinimum.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_AirTemperatureMinimum);
                        }
                        RangeBasedCondition cond_AerialDryMassIncrement = new RangeBasedCondition(RatesVarInfo.AerialDryMassIncrement);
                        if (cond_AerialDryMassIncrement.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.AerialDryMassIncrement.ValueType))
                        {
                            ToRespectConditions.AddCondition(cond_AerialDryMassIncrement);
                        }
                        // The four parameters skip the value-type test and are fetched by string
                        // name. These names must match those declared in the constructor's
                        // parameter list.
                        ToRespectConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("BaseTemperatureForStalkElongation")));
                        ToRespectConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("CutOffTemperatureForStalkElongation")));  
                        ToRespectConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("ThermalTimeForStalkElongation")));                
                        ToRespectConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("PartitionFractionAtHighTemperature")));
                      

                        //Check Conditions
                        string outRes = PreconditionsManager.VerifyPreconditions(ToRespectConditions, callID);//if null or empty they're satisfied

                        // An empty or null result means all input and parameter ranges held;
                        // otherwise the message is reported and returned.
                        if (!string.IsNullOrEmpty(outRes))
                        {
                            PreconditionsManager.TestsOut(outRes, true, "Pre-conditions of strategy " + GetType().Name);
                        }

                        return outRes;

                    }
                    catch (Exception ex)
                    {
                        string msgErr = "Error in strategy " + GetType().Name + " while testing pre-conditions";
                        throw new Exception(msgErr, ex);
                    }
                } 
                #endregion
               
            

                #region Update
                /// <summary>
                /// Calculate Strategy
                /// </summary>
                public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
                {
                    // Update only delegates to Estimate. An exception from it is rethrown with the
                    // strategy type, the original exception type and its message, keeping the
                    // original as the inner exception.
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
                /// Estimate
                /// </summary>
                public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
                {
                    // Daily thermal time is computed from the maximum and minimum air temperature
                    // together with the base and cut-off parameters. Each parameter property used
                    // here performs a by-name lookup in the modelling options.
                    ThermalTime Ttime = new ThermalTime();
                    var thermalTime = Ttime.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum,exogenous.AirTemperatureMinimum,BaseTemperatureForStalkElongation, CutOffTemperatureForStalkElongation);
                    // The total reads yesterday's value from states and writes only to states1,
                    // leaving states unmodified, so rerunning the step on the same states yields
                    // the same result.
                    states1.ThermalTimeForStalkElongation = states.ThermalTimeForStalkElongation + thermalTime;
                    // The accumulated state is compared with the parameter of the same name
                    // (default 1050). Because the comparison uses the new total, the switch takes
                    // effect on the day the threshold is reached.
                    if (states1.ThermalTimeForStalkElongation >= ThermalTimeForStalkElongation)
                    {
                        // The coefficient rises toward PartitionFractionAtHighTemperature as
                        // yesterday's AerialDryMass grows. With the default 0.65 and AerialDryMass
                        // 1, exp(-0.7) is about 0.497, giving 0.65 * 0.503, about 0.327. With
                        // AerialDryMass 0 it stays 0 even past the threshold.
                        auxiliary.StalkPartitioningCoefficient = PartitionFractionAtHighTemperature * (1 - Math.Exp(-0.7 * states.AerialDryMass));
                    }
                    else
                    {
                        // Before the thermal-time threshold, the whole increment goes to the
                        // non-stalk pool.
                        auxiliary.StalkPartitioningCoefficient = 0;
                    }
                    // Stalk and non-stalk rates split the same increment by c and 1 - c. For
                    // example, an increment of 10 with c of 0.327 gives 3.27 to the stalk and 6.73
                    // to the non-stalk part.
                    rates.StalkBiomassRate = rates.AerialDryMassIncrement * auxiliary.StalkPartitioningCoefficient;
                    // Each mass is its previous-day value from states plus today's rate, written
                    // into states1 in the same way as thermal time.
                    states1.StalkDryMass = states.StalkDryMass + rates.StalkBiomassRate;
                    rates.NonStalkBiomassRate = rates.AerialDryMassIncrement * (1 - auxiliary.StalkPartitioningCoefficient);
                    states1.NonStalkAerialDryMass = states.NonStalkAerialDryMass + rates.NonStalkBiomassRate;
                }
                #endregion
    }
}
