/*
 * Runs a sugarcane model strategy supplied by the caller for one step, on the rate, state,
 * auxiliary, exogenous and external objects it is given. One overload wraps the step between the
 * strategy's pre- and post-condition tests and reports any messages they return; the other
 * overload only calls the strategy's Update.
 */
using System;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro
{
    public class CanegroAPI : ICane
    {
        private string _precon;
        private string _postcon;

        public CanegroAPI()
        {
        }

        public void Info()
        {
        }

        public void Update(
            IStrategyCane st,
            Rates r,
            States s,
            Auxiliary a,
            States s1,
            Exogenous ex,
            StatesExternal se,
            RatesExternal re, ActEvents ae, bool saveLog, String callID)
        {
            Preconditions preconditions = new Preconditions();
            // The pre-condition test runs before Update and the post-condition test runs after it,
            // so the checks see the values from before and after the step.
            _precon = st.TestPreConditions(
                r,
                s,
                a,
                s1,
                ex,
                re,
                se, 
                callID);
            st.Update(r, s, a, s1, ex, re, se, ae);
            _postcon = st.TestPostConditions(
                r,
                s,
                a,
                s1,
                ex,
                re,
                se,
                callID);
            // The two texts are joined into one report, which goes to TestsOut only when either
            // test returned non-empty text; saveLog is passed on to TestsOut.
            if (_precon != "" || _postcon != "")
            {
                preconditions.TestsOut(_precon + _postcon, saveLog,
                "CaneML Canegro API: .Update() method StrategyCane: " + st.ToString());
            }
            preconditions = null;
        }

        /// <summary>
        /// Skips all condition tests and reporting.
        /// </summary>
        public void Update(
            IStrategyCane st, Rates r, States s, Auxiliary a, States s1, Exogenous ex, StatesExternal se,
            RatesExternal re, ActEvents ae)
        {
            st.Update(
                r,
                s,
                a,
                s1,
                ex,
                re,
                se,
                ae);
        }
    }
}
