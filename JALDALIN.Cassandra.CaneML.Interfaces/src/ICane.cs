using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ParametersManagement;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	/// <summary>
	/// Interface that defines the methods to implement for a Cane model
	/// </summary>
	public interface ICane
	{
        /// <summary>
        /// Here StatesExternal comes before RatesExternal, while IStrategyCane.Update and both test
        /// methods take RatesExternal first. Forwarding these arguments means reordering them.
        /// </summary>
        void Update(IStrategyCane st, Rates r, States s, Auxiliary a, States s1, Exogenous ex, StatesExternal se, RatesExternal re, CRA.AgroManagement.ActEvents ae);
        /// <summary>
        /// Takes the same inputs plus saveLog and callID. The strategy's TestPreConditions and
        /// TestPostConditions also take a callID string.
        /// </summary>
        void Update(IStrategyCane st, Rates r, States s, Auxiliary a, States s1, Exogenous ex, StatesExternal se, RatesExternal re, CRA.AgroManagement.ActEvents ae, bool saveLog, string callID);

        // Info services
        void Info();
    }

	/// <summary>
	/// Basic interface to deal with Cane strategies
	/// </summary>
    public interface IStrategyCane : IStrategy, IAnnotatable
	{
		void Update(Rates r, States s, Auxiliary a, States s1, Exogenous ex, RatesExternal re, StatesExternal se, CRA.AgroManagement.ActEvents ae);

		// Parameters
		void SetParametersDefaultValue();

        string TestPreConditions(Rates r, States s, Auxiliary a, States s1, Exogenous ex, RatesExternal re, StatesExternal se, string callID);
        string TestPostConditions(Rates r, States s, Auxiliary a, States s1, Exogenous ex, RatesExternal re, StatesExternal se, string callID);

    } // IStrategyCane
} // Namespace
