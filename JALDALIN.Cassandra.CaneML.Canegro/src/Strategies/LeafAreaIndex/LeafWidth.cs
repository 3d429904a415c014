using System;
using System.Collections.Generic;
using System.Linq;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{
	/// <summary>
	/// Description of LeafWidth.
	/// </summary>
	public class LeafWidth : IStrategyCane
	{

		/// <summary>
		/// VarInfo for parameter MaxLeafWidthPerLeafNumber1
		/// </summary>
		private static VarInfo maxleafwidthperleafnumber1 = new VarInfo();

		/// <summary>
		/// VarInfo for parameter MaxLeafWidthPerLeafNumber2
		/// </summary>
		private static VarInfo maxleafwidthperleafnumber2 = new VarInfo();

		/// <summary>
		/// VarInfo for parameter MaxLeafWidthPerLeafNumber3
		/// </summary>
		private static VarInfo maxleafwidthperleafnumber3 = new VarInfo();

		/// <summary>
		/// VarInfo for parameter MaximumLeafWidth
		/// </summary>
		private static VarInfo maximumleafwidth = new VarInfo();


		#region Strategy's information and Class attributes

		/// <summary>
		/// Strategy described in one phrase
		/// </summary>
		public string Description {
			get {
				return "Update leaf width and make sure the maximum for leaf width is kept properly.";
			}
		}

		/// <summary>
		/// Required. Reference to external document that describes the strategy
		/// </summary>
		public string URL {
			get {
				// This is the four-letter string, not a null reference.
				return "NULL";
			}
		}

		/// <summary>
		/// Domain to which this strategy belongs. Metadata. Permits the implementation of partially constrained strategy selection
		/// and user acquaintance with strategies at different development stages, e.g. NULL, Research, Operational
		/// </summary>
		public string Domain {
			get {
				return "Cane Simulator";
			}
		}

		/// <summary>
		/// Model type to which the strategy belongs. So far it could be: Specific 
		/// </summary>
		public string ModelType {
			get {
				return "";
			}
		}

		/// <summary>
		/// Flags whether the Strategy is Context Strategy or not.
		/// </summary>
		public bool IsContext {
			get {
				return false;
			}
		}

		/// <summary>
		/// The time steps that this strategy can be applied. This is used when multiple strategies are available for the same variable.
		/// </summary>
		public IList<int> TimeStep {
			get {
				// A new empty list is returned on each call, so changing it affects no other
				// caller.
				IList<int> _defaultResult = new List<int>();
				IList<int> _result = _defaultResult;
				
				return _result;
			}
		}

		#endregion

		#region Strategy's Class initialization

		/// <summary>
		/// Bibliography information about the computational technique of the strategy. It defines the strategy's that this strategy depends upon.
		/// </summary>
		private PublisherData publisherdata;

		/// <summary>
		/// Initializes PublisherData. Describes publisher strategy bibliographic information
		/// </summary>
		private void InitializePublisherData()
		{
			publisherdata = new PublisherData();
			//Conceptualization information
			publisherdata.Add("Authors", "Doe, J. and Roe, R.");
			publisherdata.Add("Developer", "Roe, R.");
			publisherdata.Add("Date", "15/04/2014");
		}
		/// <summary>
		/// Returns bibliographic information of the implemented strategy.
		/// </summary>
		public PublisherData PublisherData {
			get {
				return publisherdata;
			}

		}

		/// <summary>
		/// The initialized ModellingOptionsManager.
		/// </summary>
 		private ModellingOptionsManager modellingoptionsmanager;

		/// <summary>
		/// Reference to associated strategies, model options and model options value ranges with the current strategy.
		/// </summary>
		public ModellingOptionsManager ModellingOptionsManager {
			get {

				return modellingoptionsmanager;
			}
		}

		/// <summary>
		/// Initializes the ModellingOptionsManager of the strategy.
		/// </summary>
		private void InitializeModellingOptionsManager()
		{
		    // The names given here are the keys used by the parameter properties and by
		    // TestPreConditions. Renaming one here without renaming it there makes those lookups
		    // find nothing and throw.
		    ModellingOptions _modelloptions = new ModellingOptions();
		    List<VarInfo> _parameters = new List<VarInfo>();
			VarInfo _par1 = new VarInfo();
			// The range and default set here are what the range check in TestPreConditions
			// enforces. The static VarInfo in InitializeParametersVarInfo repeats them and should
			// be kept equal.
			_par1.DefaultValue = -0.0345;
			_par1.Description = "It determines the relation by ordering of the second degree of the leaf number by the leaf width maximum per leaf.";
			_par1.Id = 0;
			_par1.MaxValue = 5;
			_par1.MinValue = -5;
			_par1.Name = "MaxLeafWidthPerLeafNumber1";
			_par1.Size = 1;
			_par1.Units = "[Adimensional]";
			_par1.URL = "";
			_par1.VarType = VarInfo.Type.Constant;
			_par1.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			_parameters.Add(_par1);
			VarInfo _par2 = new VarInfo();
			_par2.DefaultValue = 2.243;
			_par2.Description = "It determines the relation by ordering of the second degree of the leaf number by the leaf width maximum per leaf.";
			_par2.Id = 0;
			_par2.MaxValue = 5;
			_par2.MinValue = -5;
			_par2.Name = "MaxLeafWidthPerLeafNumber2";
			_par2.Size = 1;
			_par2.Units = "[Adimensional]";
			_par2.URL = "";
			_par2.VarType = VarInfo.Type.Constant;
			_par2.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			_parameters.Add(_par2);
			VarInfo _par3 = new VarInfo();
			_par3.DefaultValue = 7.75;
			_par3.Description = "It determines the relation by ordering of the second degree of the leaf number by the leaf width maximum per leaf.";
			_par3.Id = 0;
			_par3.MaxValue = 100;
			_par3.MinValue = -10;
			_par3.Name = "MaxLeafWidthPerLeafNumber3";
			_par3.Size = 1;
			_par3.Units = "[Adimensional]";
			_par3.URL = "";
			_par3.VarType = VarInfo.Type.Constant;
			_par3.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			_parameters.Add(_par3);
			VarInfo _par4 = new VarInfo();
			// MaximumLeafWidth is limited to 1–10 cm and is compared directly with the scaled
			// quadratic in Estimate.
			_par4.DefaultValue = 3.5;
			_par4.Description = "It is the maximum allowed for the leaf width value.";
			_par4.Id = 0;
			_par4.MaxValue = 10;
			_par4.MinValue = 1;
			_par4.Name = "MaximumLeafWidth";
			_par4.Size = 1;
			_par4.Units = "[cm]";
			_par4.URL = "";
			_par4.VarType = VarInfo.Type.Constant;
			_par4.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			_parameters.Add(_par4);
			_modelloptions.Parameters = _parameters;
		    List<PropertyDescription> _inputs = new List<PropertyDescription>();
		    // Inputs and outputs declared here describe what Estimate reads and writes. The test
		    // methods build their range conditions from the same StatesVarInfo and
		    // AuxiliaryVarInfo entries.
		    PropertyDescription _propertydescriptioninput1 = new PropertyDescription();
		    _propertydescriptioninput1.DomainClassType = typeof(Auxiliary);
		    _propertydescriptioninput1.PropertyName = "LeafID";
		    _propertydescriptioninput1.PropertyType = AuxiliaryVarInfo.LeafID.ValueType.TypeForCurrentValue;
		    _propertydescriptioninput1.PropertyVarInfo = AuxiliaryVarInfo.LeafID;
		    _inputs.Add(_propertydescriptioninput1);
		    PropertyDescription _propertydescriptioninput2 = new PropertyDescription();
		    _propertydescriptioninput2.DomainClassType = typeof(States);
		    _propertydescriptioninput2.PropertyName = "LeafLength";
		    _propertydescriptioninput2.PropertyType = StatesVarInfo.LeafLength.ValueType.TypeForCurrentValue;
		    _propertydescriptioninput2.PropertyVarInfo = StatesVarInfo.LeafLength;
		    _inputs.Add(_propertydescriptioninput2);
		    PropertyDescription _propertydescriptioninput3 = new PropertyDescription();
		    _propertydescriptioninput3.DomainClassType = typeof(States);
		    _propertydescriptioninput3.PropertyName = "MaxLeafLength";
		    _propertydescriptioninput3.PropertyType = StatesVarInfo.MaxLeafLength.ValueType.TypeForCurrentValue;
		    _propertydescriptioninput3.PropertyVarInfo = StatesVarInfo.MaxLeafLength;
		    _inputs.Add(_propertydescriptioninput3);
		    _modelloptions.Inputs = _inputs;
		    List<PropertyDescription> _outputs = new List<PropertyDescription>();
		    PropertyDescription _propertydescriptionoutput1 = new PropertyDescription();
		    _propertydescriptionoutput1.DomainClassType = typeof(States);
		    _propertydescriptionoutput1.PropertyName = "MaxLeafWidth";
		    _propertydescriptionoutput1.PropertyType = StatesVarInfo.MaxLeafWidth.ValueType.TypeForCurrentValue;
		    _propertydescriptionoutput1.PropertyVarInfo = StatesVarInfo.MaxLeafWidth;
		    _outputs.Add(_propertydescriptionoutput1);
		    PropertyDescription _propertydescriptionoutput2 = new PropertyDescription();
		    _propertydescriptionoutput2.DomainClassType = typeof(States);
		    _propertydescriptionoutput2.PropertyName = "LeafWidth";
		    _propertydescriptionoutput2.PropertyType = StatesVarInfo.LeafWidth.ValueType.TypeForCurrentValue;
		    _propertydescriptionoutput2.PropertyVarInfo = StatesVarInfo.LeafWidth;
		    _outputs.Add(_propertydescriptionoutput2);
		    _modelloptions.Outputs = _outputs;
			List<string> _associatedstrategies = new List<string>();
			_modelloptions.AssociatedStrategies = _associatedstrategies;
			modellingoptionsmanager = new ModellingOptionsManager(_modelloptions);
		}

		/// <summary>
		/// Initializes the class.
		/// </summary>
		public LeafWidth()
		{
			// The ModellingOptionsManager must exist before any parameter property is used,
			// because every getter and setter looks the parameter up through it.
			InitializeModellingOptionsManager();
			// These VarInfo objects are static, so constructing any instance rewrites the same
			// shared objects with the same metadata.
			InitializeParametersVarInfo();
			InitializePublisherData();
		}

		/// <summary>
		/// Returns all the domain classes that the strategy visualizes.
		/// </summary>
		/// <returns>Returns an IEnumerable with the Types of the domain classes that the strategy uses.</returns>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{		
			// The order matches the domain-class parameters of Update. States appears twice
			// because both states and states1 are of that type.
			List<Type> types = new List<Type>();
			types.Add(typeof(Rates));
			types.Add(typeof(States));
			types.Add(typeof(Auxiliary));
			types.Add(typeof(States));
			types.Add(typeof(Exogenous));
			types.Add(typeof(RatesExternal));
			types.Add(typeof(StatesExternal));
			types.Add(typeof(CRA.AgroManagement.ActEvents));
			return types;			
		}
		#endregion

		#region Parameter's properties

 		/// <summary>
        /// Implements MaxLeafWidthPerLeafNumber1 for this strategy
        /// </summary>
        public double MaxLeafWidthPerLeafNumber1 {
			get {
				// Each access looks the parameter up by name, so it always reflects the current
				// value held by the ModellingOptionsManager. An unknown name throws rather than
				// returning a default.
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber1");
				if(_currentvarinfo != null)
				    return (double)_currentvarinfo.CurrentValue;
				else
					throw new Exception("Could not find value for parameter MaxLeafWidthPerLeafNumber1.");			
			} 
			set {
				// Writing here changes the value held by the ModellingOptionsManager, so later
				// Estimate calls on this instance use it.
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber1");
				if(_currentvarinfo != null)
				    _currentvarinfo.CurrentValue = value;
				else
					throw new Exception("Could not find value for parameter MaxLeafWidthPerLeafNumber1.");			
			} 
		}

 		/// <summary>
        /// Implements MaxLeafWidthPerLeafNumber2 for this strategy
        /// </summary>
        public double MaxLeafWidthPerLeafNumber2 {
			get {
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber2");
				if(_currentvarinfo != null)
				    return (double)_currentvarinfo.CurrentValue;
				else
					throw new Exception("Could not find value for parameter MaxLeafWidthPerLeafNumber2.");			
			} 
			set {
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber2");
				if(_currentvarinfo != null)
				    _currentvarinfo.CurrentValue = value;
				else
					throw new Exception("Could not find value for parameter MaxLeafWidthPerLeafNumber2.");			
			} 
		}

 		/// <summary>
        /// Implements MaxLeafWidthPerLeafNumber3 for this strategy
        /// </summary>
        public double MaxLeafWidthPerLeafNumber3 {
			get {
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber3");
				if(_currentvarinfo != null)
				    return (double)_currentvarinfo.CurrentValue;
				else
					throw new Exception("Could not find value for parameter MaxLeafWidthPerLeafNumber3.");			
			} 
			set {
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber3");
				if(_currentvarinfo != null)
				    _currentvarinfo.CurrentValue = value;
				else
					throw new Exception("Could not find value for parameter MaxLeafWidthPerLeafNumber3.");			
			} 
		}

 		/// <summary>
        /// Implements MaximumLeafWidth for this strategy
        /// </summary>
        public double MaximumLeafWidth {
			get {
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaximumLeafWidth");
				if(_currentvarinfo != null)
				    return (double)_currentvarinfo.CurrentValue;
				else
					throw new Exception("Could not find value for parameter MaximumLeafWidth.");			
			} 
			set {
				VarInfo _currentvarinfo = modellingoptionsmanager.GetParameterByName("MaximumLeafWidth");
				if(_currentvarinfo != null)
				    _currentvarinfo.CurrentValue = value;
				else
					throw new Exception("Could not find value for parameter MaximumLeafWidth.");			
			} 
		}

		/// <summary>
		/// Sets all parameters of the strategy to the Default Value.
		/// </summary>
		public void SetParametersDefaultValue()
		{
		   // This restores the defaults declared in InitializeModellingOptionsManager, for example
		   // 3.5 for MaximumLeafWidth.
		   modellingoptionsmanager.SetParametersDefaultValue();
		}

		/// <summary>
		/// Initializes the VarInfos associated with parameters in the strategy. Use <see cref="ModellingOptionsManager"/> to obtain the parameter values used in the strategy.
		/// </summary>
		private static void InitializeParametersVarInfo() {
			// These shared VarInfos are for inspection only. Estimate and the tests read parameter
			// values through the ModellingOptionsManager instead.
			MaxLeafWidthPerLeafNumber1VarInfo.Name = "MaxLeafWidthPerLeafNumber1";
			MaxLeafWidthPerLeafNumber1VarInfo.Description = "It determines the relation by ordering of the second degree of the leaf number by the leaf width maximum per leaf.";
			MaxLeafWidthPerLeafNumber1VarInfo.MaxValue = 5;
			MaxLeafWidthPerLeafNumber1VarInfo.MinValue = -5;
			MaxLeafWidthPerLeafNumber1VarInfo.DefaultValue = -0.0345;
			MaxLeafWidthPerLeafNumber1VarInfo.Units = "[Adimensional]";
			MaxLeafWidthPerLeafNumber1VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			MaxLeafWidthPerLeafNumber2VarInfo.Name = "MaxLeafWidthPerLeafNumber2";
			MaxLeafWidthPerLeafNumber2VarInfo.Description = "It determines the relation by ordering of the second degree of the leaf number by the leaf width maximum per leaf.";
			MaxLeafWidthPerLeafNumber2VarInfo.MaxValue = 5;
			MaxLeafWidthPerLeafNumber2VarInfo.MinValue = -5;
			MaxLeafWidthPerLeafNumber2VarInfo.DefaultValue = 2.243;
			MaxLeafWidthPerLeafNumber2VarInfo.Units = "[Adimensional]";
			MaxLeafWidthPerLeafNumber2VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			MaxLeafWidthPerLeafNumber3VarInfo.Name = "MaxLeafWidthPerLeafNumber3";
			MaxLeafWidthPerLeafNumber3VarInfo.Description = "It determines the relation by ordering of the second degree of the leaf number by the leaf width maximum per leaf.";
			MaxLeafWidthPerLeafNumber3VarInfo.MaxValue = 100;
			MaxLeafWidthPerLeafNumber3VarInfo.MinValue = -10;
			MaxLeafWidthPerLeafNumber3VarInfo.DefaultValue = 7.75;
			MaxLeafWidthPerLeafNumber3VarInfo.Units = "[Adimensional]";
			MaxLeafWidthPerLeafNumber3VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			MaximumLeafWidthVarInfo.Name = "MaximumLeafWidth";
			MaximumLeafWidthVarInfo.Description = "It is the maximum allowed for the leaf width value.";
			MaximumLeafWidthVarInfo.MaxValue = 10;
			MaximumLeafWidthVarInfo.MinValue = 1;
			MaximumLeafWidthVarInfo.DefaultValue = 3.5;
			MaximumLeafWidthVarInfo.Units = "[cm]";
			MaximumLeafWidthVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

		}

		/// <summary>
		/// Allow direct inspection of the VarInfo of parameter MaxLeafWidthPerLeafNumber1. 
		/// </summary>
		public static VarInfo MaxLeafWidthPerLeafNumber1VarInfo {
		 	get {
				return maxleafwidthperleafnumber1;			
			} 
		}

		/// <summary>
		/// Allow direct inspection of the VarInfo of parameter MaxLeafWidthPerLeafNumber2. 
		/// </summary>
		public static VarInfo MaxLeafWidthPerLeafNumber2VarInfo {
		 	get {
				return maxleafwidthperleafnumber2;			
			} 
		}

		/// <summary>
		/// Allow direct inspection of the VarInfo of parameter MaxLeafWidthPerLeafNumber3. 
		/// </summary>
		public static VarInfo MaxLeafWidthPerLeafNumber3VarInfo {
		 	get {
				return maxleafwidthperleafnumber3;			
			} 
		}

		/// <summary>
		/// Allow direct inspection of the VarInfo of parameter MaximumLeafWidth. 
		/// </summary>
		public static VarInfo MaximumLeafWidthVarInfo {
		 	get {
				return maximumleafwidth;			
			} 
		}
		#endregion

		#region Domain testing methods

		/// <summary>
		/// Test for postconditions.
		/// </summary>
		/// <param name="rates">
		/// Instantiation of the <see cref="Rates"/> domain class.
		/// </param>
		/// <param name="states">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="auxiliary">
		/// Instantiation of the <see cref="Auxiliary"/> domain class.
		/// </param>
		/// <param name="states1">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="exogenous">
		/// Instantiation of the <see cref="Exogenous"/> domain class.
		/// </param>
		/// <param name="ratesexternal">
		/// Instantiation of the <see cref="RatesExternal"/> domain class.
		/// </param>
		/// <param name="statesexternal">
		/// Instantiation of the <see cref="StatesExternal"/> domain class.
		/// </param>
		/// <param name="callID">
		/// Identifier of the method that is called to perform the tests.
		/// </param>
		/// <returns>
		/// Returns <c>null</c> if no issues are found and informative description to overcome any external test failure.
		///  </returns>
		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous
		, RatesExternal ratesexternal, StatesExternal statesexternal, 
			string callID)
		{
		    try {
				ConditionsCollection _postconditions = new ConditionsCollection();
				Preconditions _tests = new Preconditions();
				// The tiller is chosen by auxiliary.TillerID − 1, so TillerID is taken as 1-based.
				// A TillerID of 0 or above the tiller count throws, and the catch below wraps that
				// throw. A tiller with no leaves adds no width conditions.
				for ( int j = 0; j < states.TillerStates[auxiliary.TillerID - 1].LeafStates.Count; j++ ) {
					// Each leaf's stored values are written into the shared static StatesVarInfo
					// entries before a condition is built on them. The values are read from
					// states, not from states1, which Estimate writes.
					StatesVarInfo.MaxLeafWidth.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[j].MaxLeafWidth;
					StatesVarInfo.LeafWidth.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[j].LeafWidth;
					RangeBasedCondition _condition_MaxLeafWidth = new RangeBasedCondition(StatesVarInfo.MaxLeafWidth);
					if(_condition_MaxLeafWidth.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.MaxLeafWidth.ValueType)) {
						switch(this.Domain) {
							default: {
								_postconditions.AddCondition(_condition_MaxLeafWidth);
								break;
							}
						} // Switch ends

					}
					RangeBasedCondition _condition_LeafWidth = new RangeBasedCondition(StatesVarInfo.LeafWidth);
					if(_condition_LeafWidth.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LeafWidth.ValueType)) {
						_postconditions.AddCondition(_condition_LeafWidth);
					}

				}
				
				// A null or empty result means every condition passed. Otherwise the message is
				// passed to TestsOut and also returned.
				string _isOK = _tests.VerifyPostconditions(_postconditions, callID);
				if(!String.IsNullOrEmpty(_isOK)) {
					_tests.TestsOut(_isOK, true, "The postcondition tests were not passed in the strategy " + this.GetType().Name);
				}
				return _isOK;
			} catch ( Exception e ) {
				string _issue = "There were issues in testing the strategy " + this.GetType().Name + ".";
				throw new Exception(_issue, e);
			}
		
		}

		/// <summary>
		/// Test for preconditions.
		/// </summary>
		/// <param name="rates">
		/// Instantiation of the <see cref="Rates"/> domain class.
		/// </param>
		/// <param name="states">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="auxiliary">
		/// Instantiation of the <see cref="Auxiliary"/> domain class.
		/// </param>
		/// <param name="states1">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="exogenous">
		/// Instantiation of the <see cref="Exogenous"/> domain class.
		/// </param>
		/// <param name="ratesexternal">
		/// Instantiation of the <see cref="RatesExternal"/> domain class.
		/// </param>
		/// <param name="statesexternal">
		/// Instantiation of the <see cref="StatesExternal"/> domain class.
		/// </param>
		/// <param name="callID">
		/// Identifier of the method that is called to perform the tests.
		/// </param>
		/// <returns>
		/// Returns <c>null</c> if no issues are found and informative description to overcome any external test failure.
		///  </returns>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous
		, RatesExternal ratesexternal, StatesExternal statesexternal, 
			string callID)
		{
		    try {
				ConditionsCollection _preconditions = new ConditionsCollection();
				Preconditions _tests = new Preconditions();
				for ( int j = 0; j < states.TillerStates[auxiliary.TillerID - 1].LeafStates.Count; j++ ) {
					// LeafID is taken from the auxiliary leaf list, but the loop is bounded by the
					// leaf count in states. The auxiliary list for the same tiller must therefore
					// hold at least as many leaves.
					AuxiliaryVarInfo.LeafID.CurrentValue = auxiliary.TillerAuxiliary[auxiliary.TillerID - 1].LeafAuxiliary[j].LeafID;
					StatesVarInfo.LeafLength.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[j].LeafLength;
					StatesVarInfo.MaxLeafLength.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[j].MaxLeafLength;
					RangeBasedCondition _condition_LeafID = new RangeBasedCondition(AuxiliaryVarInfo.LeafID);
					if(_condition_LeafID.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.LeafID.ValueType)) {
						switch(this.Domain) {
							default: {
								_preconditions.AddCondition(_condition_LeafID);
								break;
							}
						} // Switch ends

					}
					RangeBasedCondition _condition_LeafLength = new RangeBasedCondition(StatesVarInfo.LeafLength);
					if(_condition_LeafLength.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LeafLength.ValueType)) {
						_preconditions.AddCondition(_condition_LeafLength);
					}
					RangeBasedCondition _condition_MaxLeafLength = new RangeBasedCondition(StatesVarInfo.MaxLeafLength);
					if(_condition_MaxLeafLength.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.MaxLeafLength.ValueType)) {
						_preconditions.AddCondition(_condition_MaxLeafLength);
					}

				}
				// Add preconditions for the non-state, non-rate model variables
				_preconditions.AddCondition(new RangeBasedCondition(modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber1")));
				_preconditions.AddCondition(new RangeBasedCondition(modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber2")));
				_preconditions.AddCondition(new RangeBasedCondition(modellingoptionsmanager.GetParameterByName("MaxLeafWidthPerLeafNumber3")));
				_preconditions.AddCondition(new RangeBasedCondition(modellingoptionsmanager.GetParameterByName("MaximumLeafWidth")));
				// A null or empty result means every condition passed. Otherwise the message is
				// passed to TestsOut and also returned.
				string _isOK = _tests.VerifyPreconditions(_preconditions, callID);
				if(!String.IsNullOrEmpty(_isOK)) {
					_tests.TestsOut(_isOK, true, "The preconditions tests were not passed in the strategy " + this.GetType().Name);  
				}
				return _isOK;
			} catch ( Exception e ) {
				string _issue = "There were issues in testing the strategy " + this.GetType().Name + ".";
				throw new Exception(_issue, e);
			}
		
		}

		#endregion

		#region Estimate methods

		/// <summary>
		/// Method used to comply with the IStrategy interface, but calls the specific method <see cref="Estimate"/>. 
		///It implements this strategy which updates the model variable(s) UpdatedValue of the endogenous domain class(es) UpdatedValue based upon the principles of UpdatedValue.
		/// </summary>
		/// <param name="rates">
		/// Instantiation of the <see cref="Rates"/> domain class.
		/// </param>
		/// <param name="states">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="auxiliary">
		/// Instantiation of the <see cref="Auxiliary"/> domain class.
		/// </param>
		/// <param name="states1">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="exogenous">
		/// Instantiation of the <see cref="Exogenous"/> domain class.
		/// </param>
		/// <param name="ratesexternal">
		/// Instantiation of the <see cref="RatesExternal"/> domain class.
		/// </param>
		/// <param name="statesexternal">
		/// Instantiation of the <see cref="StatesExternal"/> domain class.
		/// </param>
		/// <param name="actevents">
		/// Instantiation of the <see cref="ActEvents"/> domain class.
		/// </param>
		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous
		, RatesExternal ratesexternal, StatesExternal statesexternal, 
			CRA.AgroManagement.ActEvents actevents)
		{
			try {
				this.Estimate(rates, states, auxiliary, states1, exogenous
				, ratesexternal, statesexternal,
					 actevents);
			} catch ( Exception e ) {
				// The message carries the inner exception's type and text, so the cause stays
				// visible even where only Message is shown.
				string _issue = "There were issues running the strategy " + this.GetType().Name + ":\n" + e.GetType().FullName + "\n" + e.Message;
				throw new Exception(_issue, e);
			}
		}

		/// <summary>
		/// It implements this strategy which updates the model variable(s) UpdatedValue of the states1 domain class based upon the principles of UpdatedValue.
		/// </summary>
		/// <param name="rates">
		/// Instantiation of the <see cref="Rates"/> domain class.
		/// </param>
		/// <param name="states">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="auxiliary">
		/// Instantiation of the <see cref="Auxiliary"/> domain class.
		/// </param>
		/// <param name="states1">
		/// Instantiation of the <see cref="States"/> domain class.
		/// </param>
		/// <param name="exogenous">
		/// Instantiation of the <see cref="Exogenous"/> domain class.
		/// </param>
		/// <param name="ratesexternal">
		/// Instantiation of the <see cref="RatesExternal"/> domain class.
		/// </param>
		/// <param name="statesexternal">
		/// Instantiation of the <see cref="StatesExternal"/> domain class.
		/// </param>
		/// <param name="actevents">
		/// Instantiation of the <see cref="ActEvents"/> domain class.
		/// </param>
		public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous
		, RatesExternal ratesexternal, StatesExternal statesexternal, 
			CRA.AgroManagement.ActEvents actevents)
		{
		    // The leaf number comes from auxiliary, while lengths and both widths are read from or
		    // written to states1. The int-to-double conversion lets Math.Pow square it.
		    double _leafnumber = auxiliary.LeafID;
		    // Maximum width is a quadratic in the leaf number, divided by 10: (P3 + P2·n + P1·n²)
		    // / 10. With the defaults and n = 10: (7.75 + 22.43 − 3.45) / 10 = 2.673. A negative
		    // P1 makes the curve bend down for high leaf numbers.
		    states1.MaxLeafWidth = (MaxLeafWidthPerLeafNumber3 + MaxLeafWidthPerLeafNumber2 * _leafnumber + MaxLeafWidthPerLeafNumber1 * Math.Pow(_leafnumber, 2 )) / 10;
		    // Only leaves numbered above 15 get this floor, so for them MaxLeafWidth is never
		    // below MaximumLeafWidth. With the defaults, n = 16 gives 3.4806, which is raised to
		    // 3.5. n = 15 gives 3.36325 and is left as it is, because the test is strictly greater
		    // than 15.
		    if(_leafnumber > 15) {
		        states1.MaxLeafWidth = Math.Max(states1.MaxLeafWidth, MaximumLeafWidth);
		    }
		    // This must run after MaxLeafWidth is written above, because it reads the value just
		    // computed for this step. Width grows in step with length until the leaf reaches half
		    // its maximum length, then stays at MaxLeafWidth. For example, with MaxLeafWidth
		    // 2.673, LeafLength 30 and MaxLeafLength 120: 2.673 · 30 / 60 = 1.3365. If
		    // MaxLeafLength is zero and LeafLength is positive, the quotient is infinity and the
		    // result is MaxLeafWidth. If both are zero, the quotient is NaN and so is the result.
		    states1.LeafWidth = Math.Min(states1.MaxLeafWidth * states1.LeafLength / (states1.MaxLeafLength * 0.5), states1.MaxLeafWidth);
		}
		#endregion
	}
}
