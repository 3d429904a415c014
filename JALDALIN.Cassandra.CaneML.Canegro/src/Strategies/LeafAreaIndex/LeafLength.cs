/*
 * Computes a maximum leaf length from a leaf number and grows the leaf length toward that maximum;
 * it is a strategy whose Domain reports "LAI". The constructor registers four double parameters,
 * with ranges and defaults, in a ModellingOptionsManager. It declares the leaf ID and plant
 * elongation rate as inputs and the two lengths as outputs, then fills shared static VarInfo
 * descriptors and publisher metadata. The parameter properties read and write through the manager
 * by name, and Estimate reads them that way on every call. Update only wraps Estimate, while
 * TestPreConditions and TestPostConditions are separate calls that range-check values for the
 * tiller at index TillerID-1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{
    /// <summary>
    /// LeafLength model
    /// </summary>
    public class LeafLength :IStrategyCane
    {
        //declaring modelling options
        ModellingOptionsManager _modellingOptionsManager;

        //declaring PublisherData
        PublisherData _publisherData;

        /// <summary>
        /// Constructor
        /// This sets the 
        /// parameters
        /// inputs and outputs
        /// </summary>
        public LeafLength()
        {
            //initialize modelling options
            var mo = new ModellingOptions();

            //initializing parameters
            var parameters = new List<VarInfo>();

            #region P3 Max-Leaf-Length-10 Parameter
            // Coefficient of the squared leaf number in Estimate, default -0.376, allowed range
            // -10 to 10. All four parameters share Id 0, so they are told apart only by Name,
            // which must match the strings the properties and TestPreConditions pass to
            // GetParameterByName.
            var MaxLeafLengthPerLeafNumber1 = new VarInfo();
                MaxLeafLengthPerLeafNumber1.DefaultValue = -0.376;
                MaxLeafLengthPerLeafNumber1.Description = Resources.VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient;
                MaxLeafLengthPerLeafNumber1.Id = 0;
                MaxLeafLengthPerLeafNumber1.MaxValue = 10;
                MaxLeafLengthPerLeafNumber1.MinValue = -10;
                MaxLeafLengthPerLeafNumber1.Name = "MaxLeafLengthPerLeafNumber1";
                MaxLeafLengthPerLeafNumber1.Size = 1;
                MaxLeafLengthPerLeafNumber1.Units = "-";
                MaxLeafLengthPerLeafNumber1.URL = "";
                MaxLeafLengthPerLeafNumber1.VarType = VarInfo.Type.Parameter;
                MaxLeafLengthPerLeafNumber1.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            parameters.Add(MaxLeafLengthPerLeafNumber1);
            #endregion

            #region P4 Max-Leaf-Length-11 Parameter
            // Linear coefficient on the leaf number in Estimate, default 12.2, allowed range -10
            // to 30.
            var MaxLeafLengthPerLeafNumber2 = new VarInfo();
                MaxLeafLengthPerLeafNumber2.DefaultValue = 12.2;
                MaxLeafLengthPerLeafNumber2.Description = Resources.VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient;
                MaxLeafLengthPerLeafNumber2.Id = 0;
                MaxLeafLengthPerLeafNumber2.MaxValue = 30;
                MaxLeafLengthPerLeafNumber2.MinValue = -10;
                MaxLeafLengthPerLeafNumber2.Name = "MaxLeafLengthPerLeafNumber2";
                MaxLeafLengthPerLeafNumber2.Size = 1;
                MaxLeafLengthPerLeafNumber2.Units = "-";
                MaxLeafLengthPerLeafNumber2.URL = "";
                MaxLeafLengthPerLeafNumber2.VarType = VarInfo.Type.Parameter;
                MaxLeafLengthPerLeafNumber2.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            parameters.Add(MaxLeafLengthPerLeafNumber2);
            #endregion

            #region P5 Max-Leaf-Length-12 Parameter
            // Constant term of the quadratic in Estimate, default 21.8, allowed range -10 to 110.
            var MaxLeafLengthPerLeafNumber3 = new VarInfo();
                MaxLeafLengthPerLeafNumber3.DefaultValue = 21.8;
                MaxLeafLengthPerLeafNumber3.Description = Resources.VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient;
                MaxLeafLengthPerLeafNumber3.Id = 0;
                MaxLeafLengthPerLeafNumber3.MaxValue = 110;
                MaxLeafLengthPerLeafNumber3.MinValue = -10;
                MaxLeafLengthPerLeafNumber3.Name = "MaxLeafLengthPerLeafNumber3";
                MaxLeafLengthPerLeafNumber3.Size = 1;
                MaxLeafLengthPerLeafNumber3.Units = "-";
                MaxLeafLengthPerLeafNumber3.URL = "";
                MaxLeafLengthPerLeafNumber3.VarType = VarInfo.Type.Parameter;
                MaxLeafLengthPerLeafNumber3.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            parameters.Add(MaxLeafLengthPerLeafNumber3); 
            #endregion

            #region P2 Max-Leaf-Length Parameter
            // Length used by Estimate only for leaf numbers above 15, where the result becomes the
            // larger of this value and the quadratic. Default 100, allowed range 60 to 110.
            var MaximumLeafLength = new VarInfo();
                MaximumLeafLength.DefaultValue = 100;
                MaximumLeafLength.Description = Resources.VarInfoMaximumPotentialLengthOfGrowingLeafModifiedByEquation9;
                MaximumLeafLength.Id = 0;
                MaximumLeafLength.MaxValue = 110;
                MaximumLeafLength.MinValue = 60;
                MaximumLeafLength.Name = "MaximumLeafLength";
                MaximumLeafLength.Size = 1;
                MaximumLeafLength.Units = "-";
                MaximumLeafLength.URL = "";
                MaximumLeafLength.VarType = VarInfo.Type.Parameter;
                MaximumLeafLength.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            parameters.Add(MaximumLeafLength);
            #endregion

            // This list becomes the manager's parameter set, so the property getters, setters,
            // SetParametersDefaultValue and the parameter range checks in TestPreConditions all
            // work on these four VarInfo objects.
            mo.Parameters = parameters;

            //initializing inputs
            var inputs = new List<PropertyDescription>();

                //initializing Auxiliary DomainClassLevelType
                inputs.Add(new PropertyDescription()
                {
                    DomainClassType = typeof(Auxiliary),
                    PropertyName = AuxiliaryVarInfo.LeafID.Name,
                    PropertyType = AuxiliaryVarInfo.LeafID.ValueType.TypeForCurrentValue,
                    PropertyVarInfo = AuxiliaryVarInfo.LeafID
                });

                //initializing Rates DomainClassLevelType
                inputs.Add(new PropertyDescription()
                {
                    DomainClassType = typeof(Rates),
                    PropertyName = RatesVarInfo.PlantElongationRate.Name,
                    PropertyType = RatesVarInfo.PlantElongationRate.ValueType.TypeForCurrentValue,
                    PropertyVarInfo = RatesVarInfo.PlantElongationRate
                });

            // Declares the two inputs: the leaf ID from Auxiliary and the plant elongation rate
            // from Rates. Estimate also reads the previous LeafLength from the States argument.
            mo.Inputs = inputs;

            //initializing outputs
            var outputs = new List<PropertyDescription>();

                //initializing States DomainClassLevelType
                outputs.Add(new PropertyDescription() 
                {
                    DomainClassType = typeof(States),
                    PropertyName = StatesVarInfo.MaxLeafLength.Name,
                    PropertyType = StatesVarInfo.MaxLeafLength.ValueType.TypeForCurrentValue,
                    PropertyVarInfo = StatesVarInfo.MaxLeafLength
                });

                // Second output; Estimate writes both outputs onto the states1 argument, not onto
                // states.
                outputs.Add(new PropertyDescription() 
                {
                    DomainClassType = typeof(States),
                    PropertyName = StatesVarInfo.LeafLength.Name,
                    PropertyType = StatesVarInfo.LeafLength.ValueType.TypeForCurrentValue,
                    PropertyVarInfo = StatesVarInfo.LeafLength
                });

            mo.Outputs = outputs;

            // Set to an empty list rather than left null.
            mo.AssociatedStrategies = new List<string>();
            
            // The manager wraps the options built above and is the only store of this instance's
            // parameter values; every parameter access below goes through it.
            _modellingOptionsManager = new ModellingOptionsManager(mo);

            // Fills the shared static descriptors and then this instance's publisher data; neither
            // step reads the manager.
            InitializeVarInfoObjects();
            InitializePublisherData();
        }

        /// <summary>
        /// VarInfo objects of the parameters
        /// </summary>
        private static VarInfo _maximumLeafLengthBasedOnLeafNumberCoefficient1VarInfo = new VarInfo();
        /// <summary>
        /// These four static objects describe the same parameters as the constructor's VarInfo
        /// objects but are separate instances. Estimate reads its values from the manager's
        /// objects, not from these.
        /// </summary>
        private static VarInfo _maximumLeafLengthBasedOnLeafNumberCoefficient2VarInfo = new VarInfo();
        private static VarInfo _maximumLeafLengthBasedOnLeafNumberCoefficient3VarInfo = new VarInfo();
        private static VarInfo _maximumLeafLengthVarInfo = new VarInfo();

        /// <summary>
        /// Gets strtategy description
        /// </summary>
        public string Description
        {
            // Text comes from the resource table, so it can vary with culture.
            get { return Resources.MaxDescL; }
        }

        /// <summary>
        /// Gets strategy URL
        /// </summary>
        public string URL
        {
            get { return "N/A"; }
        }

        /// <summary>
        /// Gets strategy domain
        /// </summary>
        public string Domain
        {
            get { return "LAI"; }
        }

        /// <summary>
        /// Gets strategy model type
        /// </summary>
        public string ModelType
        {
            // Returns an empty string.
            get { return ""; }
        }

        /// <summary>
        /// Gets whether the estimate is a context
        /// </summary>
        public bool IsContext { get { return false; } }

        /// <summary>
        /// Gets strategy timestep
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                // A new empty list is built on every call, so a caller that adds to it does not
                // affect later calls.
                IList<int> list = new List<int>();
                return list;
            }
        }

        /// <summary>
        /// Initializes PublisherData
        /// </summary>
        private void InitializePublisherData()
        {
            #region Description
            // Rebuilt for each instance as key/value text under the keys Citation, Comments and
            // Status.
            _publisherData = new PublisherData();

            _publisherData.Add("Citation", "Inman-Bamber 2004");

            _publisherData.Add("Comments",
                "See functionality 2acnopi");

            _publisherData.Add("Status", "Checked 27 January 2015");
            #endregion
        }

        /// <summary>
        /// Gets PublisherData
        /// </summary>
        public PublisherData PublisherData
        {
            get { return _publisherData; }
        }

        /// <summary>
        /// Gets ModellingOptionsManager
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                // Returns the manager created in the constructor, which is set before any other
                // member can be reached.
                return _modellingOptionsManager;
            }
        }

        ///<summary>
        /// Get the Type of the Strategy
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The order mirrors the Update and Estimate argument list: rates, states, auxiliary,
            // states1, exogenous, ratesexternal, statesexternal, actevents. That is why States
            // appears twice.
            var listOfFinalTypes = new List<Type>();
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
            listOfFinalTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
            listOfFinalTypes.Add(typeof(ActEvents));
            return listOfFinalTypes;
        }

        /// <summary>
        /// Gets or sets the Parameter Maximum Leaf Length Based on Leaf Number 1
        /// </summary>
        public Double MaxLeafLengthPerLeafNumber1
        {
            get
            {
                // Looks the parameter up by name on every call and unboxes CurrentValue to Double.
                // A CurrentValue holding another boxed type throws InvalidCastException, and a
                // missing name throws an Exception carrying the ParameterNotFound text.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber1");
                if (p != null) { return (Double)p.CurrentValue; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
            set
            {
                // Writes CurrentValue with no range check here; MinValue and MaxValue are enforced
                // only when TestPreConditions runs.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber1");
                if (p != null) { p.CurrentValue = value; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
        }

        /// <summary>
        /// Gets or sets the Parameter Maximum Leaf Length Based on Leaf Number 2
        /// </summary>
        public Double MaxLeafLengthPerLeafNumber2
        {
            get
            {
                // Same lookup-and-unbox pattern as MaxLeafLengthPerLeafNumber1; this value is the
                // linear coefficient in Estimate.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber2");
                if (p != null) { return (Double)p.CurrentValue; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
            set
            {
                // Unchecked write, as with the other setters.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber2");
                if (p != null) { p.CurrentValue = value; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
        }

        /// <summary>
        /// Gets or sets the Parameter Maximum Leaf Length Based on Leaf Number 3
        /// </summary>
        public Double MaxLeafLengthPerLeafNumber3
        {
            get
            {
                // Same pattern; this value is the constant term in Estimate.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber3");
                if (p != null) { return (Double)p.CurrentValue; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
            set
            {
                // Unchecked write, as with the other setters.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber3");
                if (p != null) { p.CurrentValue = value; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
        }

        /// <summary>
        /// Gets or sets the Parameter Maximum Leaf Length
        /// </summary>
        public Double MaximumLeafLength
        {
            get
            {
                // Same pattern; Estimate uses this value only when the leaf number is above 15.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaximumLeafLength");
                if (p != null) { return (Double)p.CurrentValue; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
            set
            {
                // Unchecked write; the 60 to 110 range applies only in TestPreConditions.
                VarInfo p = ModellingOptionsManager.GetParameterByName("MaximumLeafLength");
                if (p != null) { p.CurrentValue = value; }
                else { throw new Exception(Resources.ParameterNotFound); }
            }
        }

        /// <summary>
        /// Sets parameter to default values
        /// </summary>
        /// <example>
        /// Use this method to set the parameters of this
        /// strategy to their default values. 
        /// Example:
        /// <code>
        /// myStrategy.SetParametersDefaultValues()
        /// </code>
        /// </example>
        public void SetParametersDefaultValue()
        {
            // Delegates to the manager, which holds the four parameters registered in the
            // constructor.
            ModellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Initializes the VarInfo objects
        /// </summary>
        private static void InitializeVarInfoObjects()
        {
            #region P3 Max-Leaf-Length-10 Parameter
            // Static, but called from every constructor, so each new instance rewrites the same
            // constants onto the shared objects. Until the first instance is built, the static
            // properties return VarInfo objects with only default construction.
            MaxLeafLengthPerLeafNumber1VarInfo.Name = "MaxLeafLengthPerLeafNumber1";
            MaxLeafLengthPerLeafNumber1VarInfo.Description = Resources.VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient;
            MaxLeafLengthPerLeafNumber1VarInfo.MaxValue = 10;
            MaxLeafLengthPerLeafNumber1VarInfo.MinValue = -10;
            MaxLeafLengthPerLeafNumber1VarInfo.DefaultValue = -0.376;
            MaxLeafLengthPerLeafNumber1VarInfo.Units = "-";
            MaxLeafLengthPerLeafNumber1VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            #endregion

            #region P4 Max-Leaf-Length-11 Parameter
            MaxLeafLengthPerLeafNumber2VarInfo.Name = "MaxLeafLengthPerLeafNumber2";
            MaxLeafLengthPerLeafNumber2VarInfo.Description = Resources.VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient;
            MaxLeafLengthPerLeafNumber2VarInfo.MaxValue = 30;
            MaxLeafLengthPerLeafNumber2VarInfo.MinValue = -10;
            MaxLeafLengthPerLeafNumber2VarInfo.DefaultValue = 12.2;
            MaxLeafLengthPerLeafNumber2VarInfo.Units = "-";
            MaxLeafLengthPerLeafNumber2VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            #endregion

            #region P5 Max-Leaf-Length-12 Parameter
            MaxLeafLengthPerLeafNumber3VarInfo.Name = "MaxLeafLengthPerLeafNumber3";
            MaxLeafLengthPerLeafNumber3VarInfo.Description = Resources.VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient;
            MaxLeafLengthPerLeafNumber3VarInfo.MaxValue = 110;
            MaxLeafLengthPerLeafNumber3VarInfo.MinValue = -10;
            MaxLeafLengthPerLeafNumber3VarInfo.DefaultValue = 21.8;
            MaxLeafLengthPerLeafNumber3VarInfo.Units = "-";
            MaxLeafLengthPerLeafNumber3VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            #endregion

            #region P2 Max-Leaf-Length Parameter
            MaximumLeafLengthVarInfo.Name = "MaximumLeafLength";
            MaximumLeafLengthVarInfo.Description = Resources.VarInfoMaximumPotentialLengthOfGrowingLeafModifiedByEquation9;
            MaximumLeafLengthVarInfo.MaxValue = 110;
            MaximumLeafLengthVarInfo.MinValue = 60;
            MaximumLeafLengthVarInfo.DefaultValue = 100;
            // Units here come from a resource string, while the constructor's copy of this
            // parameter uses "-".
            MaximumLeafLengthVarInfo.Units = Resources.VarInfoMaximumLeafLengthUnitDescription;
            MaximumLeafLengthVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.Double.Name);
            #endregion
        }

        /// <summary>
        /// Static Property for Maximum Leaf Length Based on Leaf Number VarInfo class
        /// </summary>
        public static VarInfo MaxLeafLengthPerLeafNumber1VarInfo
        {
            // Returns the shared static object filled by InitializeVarInfoObjects, not the
            // manager's parameter object.
            get { return _maximumLeafLengthBasedOnLeafNumberCoefficient1VarInfo; }
        }

        /// <summary>
        /// Static Property for Maximum Leaf Length Based on Leaf Number VarInfo class
        /// </summary>
        public static VarInfo MaxLeafLengthPerLeafNumber2VarInfo
        {
            // Shared static object filled by InitializeVarInfoObjects.
            get { return _maximumLeafLengthBasedOnLeafNumberCoefficient2VarInfo; }
        }

        /// <summary>
        /// Static Property for Maximum Leaf Length Based on Leaf Number VarInfo class
        /// </summary>
        public static VarInfo MaxLeafLengthPerLeafNumber3VarInfo
        {
            // Shared static object filled by InitializeVarInfoObjects.
            get { return _maximumLeafLengthBasedOnLeafNumberCoefficient3VarInfo; }
        }

        /// <summary>
        /// Static Property for Maximum Leaf Length VarInfo class
        /// </summary>
        public static VarInfo MaximumLeafLengthVarInfo
        {
            // Shared static object filled by InitializeVarInfoObjects.
            get { return _maximumLeafLengthVarInfo; }
        }

        /// <summary>
        /// Test the post conditions set on this module
        /// </summary>
        /// <param name="rates">The rates domain class</param>
        /// <param name="states">The states domain class</param>
        /// <param name="auxiliary">The auxiliary domain class</param>
        /// <param name="states1">The modified states domain class</param>
        /// <param name="exogenous">The exogenous domain class</param>
        /// <param name="ratesexternal">The ratesexternal domain class</param>
        /// <param name="statesexternal">The statesexternal domain class</param>
        /// <param name="callID">Call ID (provenance of the call)</param>
        /// <returns>An empty string or the error message</returns>
        public string TestPostConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, String callID)
        {
            try
            {
                // A fresh collection and checker are built on each call, so conditions never carry
                // over between calls.
                ConditionsCollection condcollection = new ConditionsCollection();
                Preconditions pre = new Preconditions();

                // Indexes TillerStates with TillerID-1, so TillerID is taken as 1-based and a
                // value below 1 gives a negative index. If the tiller has no leaves, the loop adds
                // nothing and an empty collection is verified.
                for (int i = 0; i < states.TillerStates[auxiliary.TillerID-1].LeafStates.Count; i++)
                {
                    // Copies this leaf's stored lengths into the shared static StatesVarInfo
                    // objects, overwriting the previous leaf's values. Each RangeBasedCondition is
                    // then built over that same shared object.
                    StatesVarInfo.MaxLeafLength.CurrentValue = states.TillerStates[auxiliary.TillerID-1].LeafStates[i].MaxLeafLength;
                    StatesVarInfo.LeafLength.CurrentValue = states.TillerStates[auxiliary.TillerID-1].LeafStates[i].LeafLength;
                    
                    // A condition is added only when it supports the VarInfo's value type;
                    // otherwise that value goes unchecked.
                    RangeBasedCondition r1 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxLeafLength);
                    // check if it's applicable
                    if (r1.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxLeafLength.ValueType))
                    {
                        condcollection.AddCondition(r1);
                    }

                    // Same applicability gate as above, for the leaf length of this leaf.
                    RangeBasedCondition r2 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength);
                    // check if it's applicable
                    if (r2.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength.ValueType))
                    {
                        condcollection.AddCondition(r2);
                    }
                }

                // VerifyPostconditions yields an empty or null string when every condition passes.
                // A non-empty message is also passed to TestsOut along with this class's name,
                // then returned to the caller.
                string errmsg = pre.VerifyPostconditions(condcollection, callID);
                if (!string.IsNullOrEmpty(errmsg)) { pre.TestsOut(errmsg, true, "The execution of the following strategy is breaking a postcondition: " +
                                                    this.GetType().Name); }
                return errmsg;
            }
            catch (Exception ex)
            {
                // Any exception, including a bad TillerID index, is rethrown with the module name,
                // and the original is kept as the inner exception.
                string msg = "An error has occurred while testing the postconditions of the module " + this.GetType().Name +
                            ".";
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Test the preconditions set on this module
        /// </summary>
        /// <param name="rates">The rates domain class</param>
        /// <param name="states">The states domain class</param>
        /// <param name="auxiliary">The auxiliary domain class</param>
        /// <param name="states1">The modified states domain class</param>
        /// <param name="exogenous">The exogenous domain class</param>
        /// <param name="ratesexternal">The ratesexternal domain class</param>
        /// <param name="statesexternal">The statesexternal domain class</param>
        /// <param name="callID">Call ID (provenance of the call)</param>
        /// <returns>An empty string or the error message</returns>
        public string TestPreConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, String callID)
        {
            try
            {
                ConditionsCollection condcollection = new ConditionsCollection();
                Preconditions pre = new Preconditions();

                // The elongation rate is one value per call, so it is copied once before the loop,
                // while leaf IDs are copied per leaf.
                JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.PlantElongationRate.CurrentValue = rates.PlantElongationRate;

                // The loop bound comes from the leaf count in states, but the body reads
                // auxiliary's LeafAuxiliary at the same index, so for this tiller the auxiliary
                // leaf list must be at least as long as the states leaf list.
                for (int i = 0; i < states.TillerStates[auxiliary.TillerID-1].LeafStates.Count; i++)
                {
                    // Overwrites the shared static LeafID VarInfo with this leaf's ID, then builds
                    // a condition over that shared object.
                    JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.LeafID.CurrentValue = auxiliary.TillerAuxiliary[auxiliary.TillerID-1].LeafAuxiliary[i].LeafID;
                    RangeBasedCondition r1 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.LeafID);
                    // check if it's applicable
                    if (r1.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.LeafID.ValueType))
                    {
                        condcollection.AddCondition(r1);
                    }
                }

                // Added once, after the loop, for the rate copied above.
                RangeBasedCondition r2 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.PlantElongationRate);
                // check if it's applicable
                if (r2.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.RatesVarInfo.PlantElongationRate.ValueType))
                {
                    condcollection.AddCondition(r2);
                }

                // Range-checks the manager's parameter objects at their current values. A value
                // set through a property outside its constructor range, such as a
                // MaximumLeafLength of 50 against 60 to 110, is caught here and not in the setter.
                condcollection.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber1")));
                condcollection.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber2")));
                condcollection.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MaxLeafLengthPerLeafNumber3")));
                condcollection.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MaximumLeafLength")));

                // Same reporting path as the postconditions: TestsOut is called only for a
                // non-empty message, and the message is returned either way.
                string errmsg = pre.VerifyPreconditions(condcollection, callID);
                if (!string.IsNullOrEmpty(errmsg)) { pre.TestsOut(errmsg, true, "The execution of the following strategy is breaking a precondition: " +
                                                    this.GetType().Name); }
                return errmsg;
            }
            catch (Exception ex)
            {
                // Wraps any failure with the module name and keeps the original as the inner
                // exception.
                string msg = "An error has occurred while testing the preconditions of the module " + this.GetType().Name +
                            ".";
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Updates Leaf Length
        /// </summary>
        /// <param name="rates">The Rates Domain Class</param>
        /// <param name="states">The States Domain Class</param>
        /// <param name="auxiliary">The Auxiliary Domain Class</param>
        /// <param name="states1">The updated States Domain Class</param>
        /// <param name="exogenous">The Exogenous Domain Class</param>
        /// <param name="ratesexternal">The Rates External Class</param>
        /// <param name="statesexternal">The States External Class</param>
        /// <param name="actevents">The Activity Events Class</param>
        public void Update(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                // Update runs Estimate only and calls neither condition test. Estimate reads the
                // previous LeafLength from states and writes MaxLeafLength and LeafLength onto
                // states1.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                // The message includes the inner exception's full type name and text; the
                // exception itself is kept as the inner exception.
                var message = "An error occurred while executing the strategy "
                    + GetType().Name + ".\r\nThe exception message was: "
                    + e.GetType().FullName + ": " + e.Message;
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Updates MaxLeafLength and LeafLength operations
        /// </summary>
        public void Estimate(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
        {
            // The leaf number n feeds a quadratic: MaxLeafLength = P3 + P2·n + P1·n². For n above
            // 15 the result becomes the larger of that and MaximumLeafLength. Then LeafLength =
            // min(previous LeafLength + PlantElongationRate, MaxLeafLength). With the defaults, n
            // = 10 gives 21.8 + 122 − 37.6 = 106.2, and n = 30 gives 21.8 + 366 − 338.4 = 49.4,
            // which is raised to 100. A previous length of 50 with a rate of 3 then gives 53.
            double LeafQty = auxiliary.LeafID;

            //MaxLeafLength
            states1.MaxLeafLength = MaxLeafLengthPerLeafNumber3 + MaxLeafLengthPerLeafNumber2 * LeafQty + MaxLeafLengthPerLeafNumber1 * Math.Pow(LeafQty, 2.0);

            //Modification 10
            if (LeafQty > 15)
            {
                //Maximum leaf length - modified Equation 9
                states1.MaxLeafLength = Math.Max(states1.MaxLeafLength, MaximumLeafLength);
            }

            //LeafLength
            states1.LeafLength = Math.Min(states.LeafLength + rates.PlantElongationRate, states1.MaxLeafLength);
        }
    }
}
