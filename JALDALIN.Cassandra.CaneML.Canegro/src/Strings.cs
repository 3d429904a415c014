/*
 * Holds fixed texts: the keys for the rapporteur's name, email and affiliation in publisher data,
 * and the messages about a missing modelling-option parameter, violated pre- or post-conditions,
 * failed condition checks and a failed update.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro
{
    /// <summary>
    /// Texts used by the intercepted PAR strategy. The three publisher keys must be distinct.
    /// </summary>
    internal static class Strings
    {
        internal const string JALDALIN_CaneML_PublisherData_Rapporteur = "Rapporteur";
        internal const string JALDALIN_CaneML_PublisherData_RapporteurEmail = "RapporteurEmail";
        internal const string JALDALIN_CaneML_PublisherData_RapporteurAffiliation = "RapporteurAffiliation";
        /// <summary>
        /// Used when a parameter name is absent from a strategy's modelling options.
        /// </summary>
        internal const string Exception_ModellingOption_ParameterNull = "Parameter not found in the modelling options.";
        internal const string String_CaneML_PostConditionsViolated = "Post-conditions violated in";
        internal const string String_CaneML_PreConditionsViolated = "Pre-conditions violated in";
        internal const string String_CaneML_ErrorEvaluatingPostContions = "Error while evaluating the conditions of";
        internal const string Exception_CaneML_Updating = "Error while updating";
    }
}
