/*
 * Computes a daily cane lodging score from wind, stalk and aerial mass, and topsoil saturation,
 * and turns it into two damage fractions: one for light interception and one for photosynthesis.
 * The constructor registers five numeric parameters and the input and output variables with a
 * ModellingOptionsManager, and the parameter properties read and write those values through that
 * manager by name. A caller can run TestPreConditions, then Update (which delegates to Estimate),
 * then TestPostConditions. The two test methods copy current domain values into the shared static
 * descriptors of StatesVarInfo, AuxiliaryVarInfo and ExogenousVarInfo before range-checking them.
 * Estimate reads the previous states and writes the auxiliary effects and the new states1, and the
 * damage fractions never fall below their previous values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;
using System.Linq;



namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies
{
	/// <summary>
	/// Represents the implementation of the LodgingEffects strategy.
	/// </summary>
	public class LodgingEffects : IStrategyCane, IAnnotatable
	{
		#region Fields (5) 

		/// <summary>
		/// Filled by InitializeAnnotationVariables, which the constructor calls, so every
		/// constructed instance returns a populated object from the PublisherData property.
		/// </summary>
		private PublisherData _publisherData;
		/// <summary>
		/// Holds the parameter VarInfo objects built in the constructor. Every parameter property,
		/// SetParametersDefaultValue and TestPreConditions look parameters up here by literal name,
		/// so those literals must match the Name values set in the constructor.
		/// </summary>
		private ModellingOptionsManager _modellingOptionsManager;

		/// <summary>
		/// Static descriptors shared by all instances and rewritten on each construction. They are
		/// different objects from the VarInfo list handed to the manager, so setting a parameter
		/// property does not change them.
		/// </summary>
		private static VarInfo _CriticalWindSpeedForLodgingVarInfo = new VarInfo();  
		private static VarInfo _SensitivityScoreToLodgingVarInfo = new VarInfo();  
		private static VarInfo _MassThresholdForLodgingVarInfo = new VarInfo();  
		private static VarInfo _MassRangeForLodgingVarInfo = new VarInfo();  
		private static VarInfo _MaximumSensitivityScoreToLodgingVarInfo = new VarInfo();  

		// Parameter names, as registered in the constructor.
		public const string CriticalWindSpeedForLodgingVarInfoName = "CriticalWindSpeedForLodging";
		public const string SensitivityScoreToLodgingVarInfoName = "SensitivityScoreToLodging";
		public const string MassThresholdForLodgingVarInfoName = "MassThresholdForLodging";
		public const string MassRangeForLodgingVarInfoName = "MassRangeForLodging";
		public const string MaximumSensitivityScoreToLodgingVarInfoName = "MaximumSensitivityScoreToLodging";
		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Initializes a new instance of LodgingEffects,
		/// that represents the implementation of the LodgingEffects strategy.
		/// </summary>
		public LodgingEffects()
		{
			// Collects the parameters, inputs, outputs and associated strategies, and is handed to
			// the manager near the end of the constructor.
			ModellingOptions modellingOptions = new ModellingOptions();
			List<VarInfo> pars = new List<VarInfo>();

			VarInfo cwsfl = new VarInfo();
			// Default 200, allowed range 100 to 300. Estimate uses this value both as the offset
			// and as the divisor of the wind effect, so the range keeps that divisor away from
			// zero.
			cwsfl.DefaultValue = 200;
			cwsfl.Description = "Critical wind speed for lodgin to occur (above which lodging could occur)";
			cwsfl.Id = 0;
			cwsfl.MaxValue = 300;
			cwsfl.MinValue = 100;
			cwsfl.Name = "CriticalWindSpeedForLodging";
			cwsfl.Size = 1;
			cwsfl.Units = "cm Day^-1";
			cwsfl.URL = "";
			cwsfl.VarType = VarInfo.Type.PARAMETER;

			// Each parameter gets the same value type name and size 1, while the properties below
			// read CurrentValue back by unboxing it to double.
			cwsfl.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			pars.Add(cwsfl);

			VarInfo ss2l = new VarInfo();
			// Used in Estimate as the multiplier of the mass term. Default 8, range 0 to 8.
			ss2l.DefaultValue = 8;
			ss2l.Description = "Maximum integrated score of lodging";
			ss2l.Id = 0;
			ss2l.MaxValue = 8;
			ss2l.MinValue = 0;
			ss2l.Name = "SensitivityScoreToLodging";
			ss2l.Size = 1;
			ss2l.Units = "#";
			ss2l.URL = "";
			ss2l.VarType = VarInfo.Type.PARAMETER;

			ss2l.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			pars.Add(ss2l);


			VarInfo mftl = new VarInfo();
			// Estimate compares this with AerialDryMass times StalkFreshMass over StalkDryMass.
			// Default 220, range 190 to 250.
			mftl.DefaultValue = 220;
			mftl.Description = "Threshold in the stalk FResh Weight/S Dry Weight ratio over which lodging increases susceptibility";
			mftl.Id = 0;
			mftl.MaxValue = 250;
			mftl.MinValue = 190;
			mftl.Name = "MassThresholdForLodging";
			mftl.Size = 1;
			mftl.Units = "";
			mftl.URL = "";
			mftl.VarType = VarInfo.Type.PARAMETER;

			mftl.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			pars.Add(mftl);

			VarInfo mrl = new VarInfo();
			// Divisor of the mass term in Estimate, so a range of 10 to 50 keeps that division
			// finite. With the default of 30, every 30 units above the threshold add one full
			// SensitivityScoreToLodging to the mass effect.
			mrl.DefaultValue = 30;
			mrl.Description = "Data range for mass effect on lodging";
			mrl.Id = 0;
			mrl.MaxValue = 50;
			mrl.MinValue = 10;
			mrl.Name = "MassRangeForLodging";
			mrl.Size = 1;
			mrl.Units = "";
			mrl.URL = "";
			mrl.VarType = VarInfo.Type.PARAMETER;

			mrl.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			pars.Add(mrl);

			VarInfo mss2l = new VarInfo();
			// Serves as the upper clamp of the lodging sum and as the divisor that turns it into a
			// 0 to 1 fraction. At its allowed minimum of 0, the clamped sum is 0 and the fraction
			// becomes 0/0, which is NaN.
			mss2l.DefaultValue = 8;
			mss2l.Description = "Maximum sensitivity score to lodging";
			mss2l.Id = 0;
			mss2l.MaxValue = 8;
			mss2l.MinValue = 0;
			mss2l.Name = "MaximumSensitivityScoreToLodging";
			mss2l.Size = 1;
			mss2l.Units = "#";
			mss2l.URL = "";
			mss2l.VarType = VarInfo.Type.PARAMETER;

			mss2l.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			pars.Add(mss2l);


			// Lookups elsewhere go by name, so the order of this list does not matter to the
			// properties.
			modellingOptions.Parameters = pars;

			// These four inputs are the ones TestPreConditions range-checks. Estimate also reads
			// IsTheTopsoilSaturated and the previous damage scores, which are not listed here.
			List<PropertyDescription> modellingOptionsInputs = new List<PropertyDescription>();
			PropertyDescription propertyDescription0 = new PropertyDescription();
			propertyDescription0.DomainClassType = typeof(States);
			propertyDescription0.PropertyName = "StalkDryMass";
			propertyDescription0.PropertyType = StatesVarInfo.StalkDryMass.ValueType.TypeForCurrentValue;
			propertyDescription0.PropertyVarInfo = StatesVarInfo.StalkDryMass;
			modellingOptionsInputs.Add(propertyDescription0);
			PropertyDescription propertyDescription1 = new PropertyDescription();
			propertyDescription1.DomainClassType = typeof(States);
			propertyDescription1.PropertyName = "StalkFreshMass";
			propertyDescription1.PropertyType = StatesVarInfo.StalkFreshMass.ValueType.TypeForCurrentValue;
			propertyDescription1.PropertyVarInfo = StatesVarInfo.StalkFreshMass;
			modellingOptionsInputs.Add(propertyDescription1);
			PropertyDescription propertyDescription13 = new PropertyDescription();
			propertyDescription13.DomainClassType = typeof(States);
			propertyDescription13.PropertyName = "AerialDryMass";
			propertyDescription13.PropertyType = StatesVarInfo.AerialDryMass.ValueType.TypeForCurrentValue;
			propertyDescription13.PropertyVarInfo = StatesVarInfo.AerialDryMass;
			modellingOptionsInputs.Add(propertyDescription13);
			PropertyDescription propertyDescription6 = new PropertyDescription();
			propertyDescription6.DomainClassType = typeof(Exogenous);
			propertyDescription6.PropertyName = "WindSpeed";
			propertyDescription6.PropertyType = ExogenousVarInfo.WindSpeed.ValueType.TypeForCurrentValue;
			propertyDescription6.PropertyVarInfo = ExogenousVarInfo.WindSpeed;
			modellingOptionsInputs.Add(propertyDescription6);
			modellingOptions.Inputs = modellingOptionsInputs;

			// These five outputs are the values TestPostConditions copies and range-checks after
			// Estimate.
			List<PropertyDescription> modellingOptionsOutputs = new List<PropertyDescription>();
			PropertyDescription propertyDescription2 = new PropertyDescription();
			propertyDescription2.DomainClassType = typeof(States);
			propertyDescription2.PropertyName = "LodgingDamageScoreOnLightInterception";
			propertyDescription2.PropertyType = StatesVarInfo.LodgingDamageScoreOnLightInterception.ValueType.TypeForCurrentValue;
			propertyDescription2.PropertyVarInfo = StatesVarInfo.LodgingDamageScoreOnLightInterception;
			modellingOptionsOutputs.Add(propertyDescription2);
			PropertyDescription propertyDescription3 = new PropertyDescription();
			propertyDescription3.DomainClassType = typeof(States);
			propertyDescription3.PropertyName = "LodgingDamageScoreOnPhotosynthesis";
			propertyDescription3.PropertyType = StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.ValueType.TypeForCurrentValue;
			propertyDescription3.PropertyVarInfo = StatesVarInfo.LodgingDamageScoreOnPhotosynthesis;
			modellingOptionsOutputs.Add(propertyDescription3);
			PropertyDescription propertyDescription10 = new PropertyDescription();
			propertyDescription10.DomainClassType = typeof(Auxiliary);
			propertyDescription10.PropertyName = "TopsoilSaturationEffectOnLodging";
			propertyDescription10.PropertyType = AuxiliaryVarInfo.TopsoilSaturationEffectOnLodging.ValueType.TypeForCurrentValue;
			propertyDescription10.PropertyVarInfo = AuxiliaryVarInfo.TopsoilSaturationEffectOnLodging;
			modellingOptionsOutputs.Add(propertyDescription10);
			PropertyDescription propertyDescription11 = new PropertyDescription();
			propertyDescription11.DomainClassType = typeof(Auxiliary);
			propertyDescription11.PropertyName = "WindEffectOnLodging";
			propertyDescription11.PropertyType = AuxiliaryVarInfo.WindEffectOnLodging.ValueType.TypeForCurrentValue;
			propertyDescription11.PropertyVarInfo = AuxiliaryVarInfo.WindEffectOnLodging;
			modellingOptionsOutputs.Add(propertyDescription11);
			PropertyDescription propertyDescription12 = new PropertyDescription();
			propertyDescription12.DomainClassType = typeof(Auxiliary);
			propertyDescription12.PropertyName = "MassEffectOnLodging";
			propertyDescription12.PropertyType = AuxiliaryVarInfo.MassEffectOnLodging.ValueType.TypeForCurrentValue;
			propertyDescription12.PropertyVarInfo = AuxiliaryVarInfo.MassEffectOnLodging;
			modellingOptionsOutputs.Add(propertyDescription12);
			modellingOptions.Outputs = modellingOptionsOutputs;

			List<string> associatedStrategies = new List<string>();
			modellingOptions.AssociatedStrategies = associatedStrategies;

			// Only the parameter properties, SetParametersDefaultValue and TestPreConditions
			// depend on this field. The two initializer calls that follow do not read it.
			this._modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
			// Writes the same constant values every time, so constructing more instances leaves
			// the static descriptors unchanged in content.
			LodgingEffects.InitializeParametersVarInfo();
			this.InitializeAnnotationVariables();

		}

		#endregion Constructors 

		#region Properties (15) 

		/// <summary>
		/// Description of the strategy.
		/// </summary>
		public string Description
		{
			get
			{
				return "Lodging is a phenomenon where the sugarcane canes are tilted 90° from the vertical axis. This modelled phenomemon is based on how susceptible to lodging is the plant and on how strong is the wind and simulates a percentual scale of how damanged is the canopy. In this scale the plant has 0 being static and 1 meaning the centre line of the canes is now horizontal. If this damage is known, then the predicted impact on both photosynthesis as well as radiation interception by the canopy can also be predicted.";
			}
		}

		/// <summary>
		/// URL of the strategy.
		/// </summary>
		public string URL
		{
			get
			{
				return "https://model-docs.example/";
			}
		}

		/// <summary>
		/// Domain of the strategy.
		/// </summary>
		public string Domain
		{
			get
			{
				return "LodgingEffects";
			}
		}

		/// <summary>
		/// ModelType of the strategy.
		/// </summary>
		public string ModelType
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Documents if the strategy is a context state.
		/// </summary>
		public bool IsContext
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Documents the eventual timesteps of the strategy.
		/// </summary>
		public IList<int> TimeStep
		{
			get
			{
				// A new empty list is built on every read, so a caller that changes it does not
				// affect later reads.
				IList<int> ret = new List<int>();
				return ret;
			}
		}
		#endregion Properties 

		#region Publisher Data 

		private void InitializeAnnotationVariables(){
			_publisherData = new PublisherData();
			_publisherData.Add("Creator", "Example Modelling Team");
			_publisherData.Add("Date", "01/01/2012");
			_publisherData.Add("Publisher", "Example University");

			}

		/// <summary>
		/// Gets the PublisherData associated to the strategy.
		/// </summary>
		public PublisherData PublisherData 
		{
			get 
			{
				return _publisherData;
			}
		}

		#endregion Publisher Data

		#region ModellingOptionsManager 

		/// <summary>
		/// Gets the ModellingOptionsManager configured for the current strategy.
		/// </summary>
		public ModellingOptionsManager ModellingOptionsManager 
		{
			get 
			{
				return _modellingOptionsManager;
			}
		}

		/// <summary>
		/// Gets the types of DomainClasses whose objects are referenced in
		/// the Update methods.
		/// </summary>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			// The order mirrors the parameter list of Update and Estimate. That is why States
			// appears twice: once for the previous states and once for states1, the states being
			// written.
			List<Type> types = new List<Type>();	
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
			types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
			types.Add(typeof(ActEvents ));
			return types;
		}
		#endregion ModellingOptionsManager 

		#region ParameterProperties (6) 

		/// <summary>
		/// Gets or sets the value of the CriticalWindSpeedForLodging parameter.
		/// Critical wind speed for lodgin to occur (above which lodging could occur)
		/// </summary>
		/// <remarks>
		/// Objects assigned to CriticalWindSpeedForLodging
		/// must be double.
		/// </remarks>
		public double CriticalWindSpeedForLodging
		{
			// Every parameter accessor follows the same pattern: look the VarInfo up by name in
			// the manager, then read or write CurrentValue, and throw if the name is not found.
			// The (double) cast is an unboxing conversion, so the getter throws
			// InvalidCastException if CurrentValue holds any other boxed type, such as an int.
			get
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("CriticalWindSpeedForLodging");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("CriticalWindSpeedForLodging not configured.");
			}
			set
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("CriticalWindSpeedForLodging");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("CriticalWindSpeedForLodging not configured.");
			}
		}

		/// <summary>
		/// Gets or sets the value of the SensitivityScoreToLodging parameter.
		/// Maximum integrated score of lodging
		/// </summary>
		/// <remarks>
		/// Objects assigned to SensitivityScoreToLodging
		/// must be double.
		/// </remarks>
		public double SensitivityScoreToLodging
		{
			// Estimate reads this through the getter as the multiplier of the mass effect, so each
			// read repeats the name lookup.
			get
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("SensitivityScoreToLodging");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("SensitivityScoreToLodging not configured.");
			}
			set
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("SensitivityScoreToLodging");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("SensitivityScoreToLodging not configured.");
			}
		}

		/// <summary>
		/// Gets or sets the value of the MassThresholdForLodging parameter.
		/// Threshold in the stalk FResh Weight/S Dry Weight ratio over which lodging increases susceptibility
		/// </summary>
		/// <remarks>
		/// Objects assigned to MassThresholdForLodging
		/// must be double.
		/// </remarks>
		public double MassThresholdForLodging
		{
			get
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("MassThresholdForLodging");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("MassThresholdForLodging not configured.");
			}
			set
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("MassThresholdForLodging");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("MassThresholdForLodging not configured.");
			}
		}

		/// <summary>
		/// Gets or sets the value of the MassRangeForLodging parameter.
		/// Data range for mass effect on lodging
		/// </summary>
		/// <remarks>
		/// Objects assigned to MassRangeForLodging
		/// must be double.
		/// </remarks>
		public double MassRangeForLodging
		{
			get
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("MassRangeForLodging");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("MassRangeForLodging not configured.");
			}
			set
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("MassRangeForLodging");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("MassRangeForLodging not configured.");
			}
		}

		/// <summary>
		/// Gets or sets the value of the MaximumSensitivityScoreToLodging parameter.
		/// Maximum sensitivity score to lodging
		/// </summary>
		/// <remarks>
		/// Objects assigned to MaximumSensitivityScoreToLodging
		/// must be double.
		/// </remarks>
		public double MaximumSensitivityScoreToLodging
		{
			get
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("MaximumSensitivityScoreToLodging");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("MaximumSensitivityScoreToLodging not configured.");
			}
			set
			{
				VarInfo varInfo
					= this._modellingOptionsManager.GetParameterByName("MaximumSensitivityScoreToLodging");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("MaximumSensitivityScoreToLodging not configured.");
			}
		}

		/// <summary>
		/// Delegates to the manager that holds the parameters registered in the constructor, whose
		/// DefaultValue fields are 200, 8, 220, 30 and 8.
		/// </summary>
		public void SetParametersDefaultValue(){
			this._modellingOptionsManager.SetParametersDefaultValue();
		}

		/// <summary>
		/// Fills the static descriptors exposed by the static properties below, using the same
		/// names, ranges, defaults and units as the constructor's parameters but longer
		/// descriptions.
		/// </summary>
		private static void InitializeParametersVarInfo() 
		{
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.Name = "CriticalWindSpeedForLodging";
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.Description = "Critical wind speed for lodgin to occur (above which lodging could occur), and above which lodging may occur";
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.MaxValue = 300;
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.MinValue = 100;
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.DefaultValue = 200;
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.Units = "cm Day^-1";
			LodgingEffects._CriticalWindSpeedForLodgingVarInfo.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			LodgingEffects._SensitivityScoreToLodgingVarInfo.Name = "SensitivityScoreToLodging";
			LodgingEffects._SensitivityScoreToLodgingVarInfo.Description = "Maximum integrated score of lodging (0-8)";
			LodgingEffects._SensitivityScoreToLodgingVarInfo.MaxValue = 8;
			LodgingEffects._SensitivityScoreToLodgingVarInfo.MinValue = 0;
			LodgingEffects._SensitivityScoreToLodgingVarInfo.DefaultValue = 8;
			LodgingEffects._SensitivityScoreToLodgingVarInfo.Units = "#";
			LodgingEffects._SensitivityScoreToLodgingVarInfo.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			LodgingEffects._MassThresholdForLodgingVarInfo.Name = "MassThresholdForLodging";
			LodgingEffects._MassThresholdForLodgingVarInfo.Description = "Threshold in the stalk FResh Weight/S Dry Weight ratio over which lodging increases susceptibility and below which lodging decreases susceptibility.";
			LodgingEffects._MassThresholdForLodgingVarInfo.MaxValue = 250;
			LodgingEffects._MassThresholdForLodgingVarInfo.MinValue = 190;
			LodgingEffects._MassThresholdForLodgingVarInfo.DefaultValue = 220;
			LodgingEffects._MassThresholdForLodgingVarInfo.Units = "";
			LodgingEffects._MassThresholdForLodgingVarInfo.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			LodgingEffects._MassRangeForLodgingVarInfo.Name = "MassRangeForLodging";
			LodgingEffects._MassRangeForLodgingVarInfo.Description = "Range usefull to collocate mass data into a known and scalable equation curve";
			LodgingEffects._MassRangeForLodgingVarInfo.MaxValue = 50;
			LodgingEffects._MassRangeForLodgingVarInfo.MinValue = 10;
			LodgingEffects._MassRangeForLodgingVarInfo.DefaultValue = 30;
			LodgingEffects._MassRangeForLodgingVarInfo.Units = "";
			LodgingEffects._MassRangeForLodgingVarInfo.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.Name = "MaximumSensitivityScoreToLodging";
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.Description = "Value of the maximum sensitivity the canes have to get damaged above this value every Day with same conditions of wind and topsoil moisture and predetected amount of damage";
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.MaxValue = 8;
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.MinValue = 0;
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.DefaultValue = 8;
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.Units = "#";
			LodgingEffects._MaximumSensitivityScoreToLodgingVarInfo.ValueType =
				VarInfoValueTypes.GetInstanceForName("REAL_1DARRAY");

		}

		/// <summary>
		/// Returns the static descriptor, not the manager's VarInfo, so its CurrentValue is not the
		/// value that the CriticalWindSpeedForLodging property reads or that Estimate uses.
		/// </summary>
		public static VarInfo CriticalWindSpeedForLodgingVarInfo
		{
			get
			{
				return _CriticalWindSpeedForLodgingVarInfo;
			}
		}

		public static VarInfo SensitivityScoreToLodgingVarInfo
		{
			get
			{
				return _SensitivityScoreToLodgingVarInfo;
			}
		}

		public static VarInfo MassThresholdForLodgingVarInfo
		{
			get
			{
				return _MassThresholdForLodgingVarInfo;
			}
		}

		public static VarInfo MassRangeForLodgingVarInfo
		{
			get
			{
				return _MassRangeForLodgingVarInfo;
			}
		}

		public static VarInfo MaximumSensitivityScoreToLodgingVarInfo
		{
			get
			{
				return _MaximumSensitivityScoreToLodgingVarInfo;
			}
		}

		#endregion ParameterProperties 

		#region Test Conditions 
		/// <summary>
		/// Checks outputs after Estimate. It copies the new damage scores from states1 and the
		/// three effects from auxiliary into the static descriptors, adds a range condition for
		/// each supported value type, and verifies them under callID. A non-empty result is also
		/// passed to TestsOut before being returned. Any exception, including one from a null
		/// argument, is rethrown wrapped with the strategy name. The rates, states, exogenous and
		/// external arguments are not read.
		/// </summary>
		public string TestPostConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,string callID)
		{
			try{

				// Values must be copied before the conditions are built, because each
				// RangeBasedCondition is constructed on these descriptors. Since the descriptors
				// are static, checks run by different instances write to the same objects.
				StatesVarInfo.LodgingDamageScoreOnLightInterception.CurrentValue = states1.LodgingDamageScoreOnLightInterception;
				StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.CurrentValue = states1.LodgingDamageScoreOnPhotosynthesis;
				AuxiliaryVarInfo.TopsoilSaturationEffectOnLodging.CurrentValue = auxiliary.TopsoilSaturationEffectOnLodging;
				AuxiliaryVarInfo.WindEffectOnLodging.CurrentValue = auxiliary.WindEffectOnLodging;
				AuxiliaryVarInfo.MassEffectOnLodging.CurrentValue = auxiliary.MassEffectOnLodging;

				ConditionsCollection pc = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();


				// A condition is added only when it lists the variable's value type among its
				// applicable types; variables of any other type are skipped without notice.
				var test9 = new RangeBasedCondition(StatesVarInfo.LodgingDamageScoreOnLightInterception);
				if (test9.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LodgingDamageScoreOnLightInterception.ValueType))	
					pc.AddCondition(test9);
				var test10 = new RangeBasedCondition(StatesVarInfo.LodgingDamageScoreOnPhotosynthesis);
				if (test10.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.ValueType))	
					pc.AddCondition(test10);
				var test11 = new RangeBasedCondition(AuxiliaryVarInfo.TopsoilSaturationEffectOnLodging);
				if (test11.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.TopsoilSaturationEffectOnLodging.ValueType))	
					pc.AddCondition(test11);
				var test12 = new RangeBasedCondition(AuxiliaryVarInfo.WindEffectOnLodging);
				if (test12.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.WindEffectOnLodging.ValueType))	
					pc.AddCondition(test12);
				var test13 = new RangeBasedCondition(AuxiliaryVarInfo.MassEffectOnLodging);
				if (test13.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.MassEffectOnLodging.ValueType))	
					pc.AddCondition(test13);

				// A null or empty string means every added condition passed; otherwise the text is
				// reported through TestsOut and also returned.
				string testResult = preconditions.VerifyPostconditions(pc, callID);
				if (!string.IsNullOrEmpty(testResult))
					preconditions.TestsOut(testResult, true, "Strategy: " + GetType().Name);
  
				return testResult;
			}
			catch(Exception ex)
			{
				string msg = "Error invoking TestPostConditions" +
					" for Strategy " + GetType().Name
					+ ": strategy descripted would not be available.";
				throw new Exception(msg, ex);
			}
		}

		/// <summary>
		/// Checks inputs before Estimate. It copies the stalk and aerial masses from states and the
		/// wind speed from exogenous, range-checks each of them whose value type is supported, and
		/// range-checks all five parameters of this instance. Failures are handled the same way as
		/// in TestPostConditions.
		/// </summary>
		public string TestPreConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,string callID)
		{
			try{

				StatesVarInfo.StalkDryMass.CurrentValue = states.StalkDryMass;
				StatesVarInfo.StalkFreshMass.CurrentValue = states.StalkFreshMass;
				StatesVarInfo.AerialDryMass.CurrentValue = states.AerialDryMass;
				ExogenousVarInfo.WindSpeed.CurrentValue = exogenous.WindSpeed;

				ConditionsCollection pc = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();


				var test4 = new RangeBasedCondition(StatesVarInfo.StalkDryMass);
				if (test4.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkDryMass.ValueType))	
					pc.AddCondition(test4);
				var test5 = new RangeBasedCondition(StatesVarInfo.StalkFreshMass);
				if (test5.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkFreshMass.ValueType))	
					pc.AddCondition(test5);
				var test6 = new RangeBasedCondition(StatesVarInfo.AerialDryMass);
				if (test6.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.AerialDryMass.ValueType))	
					pc.AddCondition(test6);
				var test3 = new RangeBasedCondition(ExogenousVarInfo.WindSpeed);
				if (test3.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.WindSpeed.ValueType))	
					pc.AddCondition(test3);
  
				// Parameter conditions skip the value type check used above. They are built on the
				// manager's VarInfo objects, so they test the exact values Estimate will read for
				// this instance.
				pc.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("CriticalWindSpeedForLodging")));

				pc.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("SensitivityScoreToLodging")));

				pc.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("MassThresholdForLodging")));

				pc.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("MassRangeForLodging")));

				pc.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("MaximumSensitivityScoreToLodging")));

				string testResult = preconditions.VerifyPreconditions(pc, callID);
				if (!string.IsNullOrEmpty(testResult))
					preconditions.TestsOut(testResult, true, "Strategy: " + GetType().Name);

				return testResult;
			}
			catch(Exception ex)
			{
				string msg = "Error invoking TestPreConditions" +
					" for Strategy " + GetType().Name
					+ ": strategy descripted would not be available.";
				throw new Exception(msg, ex);
			}
		}

		#endregion Test Conditions 

		#region Methods (2) 

		// Public Methods (2) 

		/// <summary>
		/// Updates the Rates part of DomainClasses received in input.
		/// </summary>
		public void Update(
			JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
			JALDALIN.Cassandra.CaneML.Interfaces.States states,
			JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
			JALDALIN.Cassandra.CaneML.Interfaces.States states1,
			JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
			JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
			JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
			ActEvents actevents
			)
		{
			// Any failure in Estimate is rethrown with this strategy's type name plus the inner
			// exception's type name and message, and the original exception is kept as
			// InnerException.
			try
			{
				Estimate(rates,states,auxiliary,states1,exogenous,ratesexternal,statesexternal,actevents);
			}
			catch(Exception ex)
			{
				string msg = "Error invoking "+GetType().Name+" for DomainClasses " +
					" for Strategy " + ex.GetType().FullName +
					": strategy not available. " + ex.Message;
				throw new Exception(msg, ex);
			}
		}

		/// <summary>
		/// Updates the Rates part of DomainClasses received in input.
		/// </summary>
		public void Estimate(
			JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
			JALDALIN.Cassandra.CaneML.Interfaces.States states,
			JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
			JALDALIN.Cassandra.CaneML.Interfaces.States states1,
			JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
			JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
			JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
			ActEvents actevents)
		{
			// Saturated topsoil adds a fixed 2 to the lodging sum; otherwise this term adds
			// nothing.
			if(auxiliary.IsTheTopsoilSaturated) {auxiliary.TopsoilSaturationEffectOnLodging = 2.0;} else {auxiliary.TopsoilSaturationEffectOnLodging = 0.0;};
			// For example, a WindSpeed of 3 gives WS2D = 259.2.
			double WS2D = exogenous.WindSpeed*86.4;
			// Expresses the excess of WS2D over the critical speed as a fraction of that speed,
			// clamped to 0..2. With the default 200 and WS2D 259.2, (259.2 - 200)/200 = 0.296. Any
			// WS2D at or below 200 gives 0, and any WS2D of 600 or more gives 2.
			auxiliary.WindEffectOnLodging = Math.Max(Math.Min((WS2D - this.CriticalWindSpeedForLodging)/this.CriticalWindSpeedForLodging, 2.0), 0.0);
			// Dividing AerialDryMass by the stalk dry to fresh ratio equals AerialDryMass times
			// StalkFreshMass over StalkDryMass. With AerialDryMass 50, StalkDryMass 20,
			// StalkFreshMass 100 and default parameters: the ratio is 0.2, 50/0.2 = 250, (250 -
			// 220)/30 = 1, and times 8 gives 8. Below the threshold the term is negative and can
			// cancel the other two. A StalkDryMass of 0 makes the term infinite when the other two
			// masses are positive, and NaN when AerialDryMass or StalkFreshMass is 0.
			auxiliary.MassEffectOnLodging = this.SensitivityScoreToLodging*((states.AerialDryMass/(states.StalkDryMass/states.StalkFreshMass) - this.MassThresholdForLodging)/this.MassRangeForLodging);

			// Continuing the example with unsaturated topsoil: 8 + 0.296 + 0 = 8.296.
			double lodging = auxiliary.MassEffectOnLodging + auxiliary.WindEffectOnLodging + auxiliary.TopsoilSaturationEffectOnLodging;
			// Clamps the sum to 0..MaximumSensitivityScoreToLodging, so 8.296 becomes 8 with the
			// default maximum. A NaN sum fails both comparisons and passes through unchanged.
			if(lodging < 0.0) {lodging = 0.0;} else if(lodging > this.MaximumSensitivityScoreToLodging)lodging = this.MaximumSensitivityScoreToLodging;

			// Dividing by the maximum maps the score onto 0..1: 8/8 gives 1, and a score of 4
			// would give 0.5. Math.Max against the previous value in states makes damage only
			// ratchet upward: a previous 0.6 stays 0.6 when today's fraction is 0.5. A NaN
			// fraction stays NaN, because Math.Max returns NaN when either argument is NaN.
			states1.LodgingDamageScoreOnLightInterception = Math.Max(lodging/this.MaximumSensitivityScoreToLodging,states.LodgingDamageScoreOnLightInterception);
			// Computed the same way as the light interception score, so the two scores differ only
			// when their previous values in states differ.
			states1.LodgingDamageScoreOnPhotosynthesis = Math.Max(lodging/this.MaximumSensitivityScoreToLodging,states.LodgingDamageScoreOnPhotosynthesis);
		}
		#endregion Methods 
	}
}
