using System;
using System.Collections.Generic;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite {
	/// <summary>
	/// Composite.AbioticStressesEstimator is a particular solver for a Estimator problem.
	/// It does not solve the problem directly, instead it delegates its solutions to the strategies
	/// associated with its properties. This Composite is a strategy with the role of
	/// computing the abiotic stresses that affect the crop (this component has been deliberately
	/// separated from the other "subsystems" that define the carbon assimilation module,
	/// see the dependency graph).
	///
	///This strategy simulates the stresses derived from scardity or excessive soil water and the lodging accident caused by wind.In both so does the use to do so not leads to performance better of simulation and therefore the user can only deactivate the simulation temporarily those stresses; for simulate them is necessary to select the check-box right  in the canegro module of the crop parameters’ dialogue.The water stresses are estimated at a daily time step and by considering various feedbacks on crop growth and development;the expression of some of these processes (such as stalk elongation and tillering)isin fact directly affected by the cumulated water stress.
	///
	///The effects of the lodging accident are extremely complex to simulate;specifically simulates the changes in crop structure caused by the mechanical un-balance determined by an excessive intensity of the wind.The denseness prevents the filtering of the sunlight up to the underfoliage;insufficient production of sugar for the growth of the roots.In the canegro module the feedback are on the root growth process because even in the case of natural lodging,when the canes touch the ground and root again,the "reactivation" of the roots does not occurim mediately.
	//</summary>
	public class AbioticStressesC : IStrategyCane {

		PublisherData publisherData;
		ModellingOptionsManager modellingOptionsManager;

		/// <summary>
		/// Both default to false. Both stresses stay off until a caller sets them, and Estimate
		/// then only writes neutral values. The water flag is the parameter of CropWaterStressC
		/// registered below, so setting it either way reaches the flag Estimate reads.
		/// </summary>
		public bool IsTheWaterStressSimulated {
			get { return cropwaterstress.IsTheWaterStressSimulated; }
			set { cropwaterstress.IsTheWaterStressSimulated = value; }
		}
		public bool IsTheLodgingSimulated { get; set; }

		/// <summary>
		/// Field initializers run before the constructor body. The three sub-strategies therefore
		/// exist when CompositeStrategyVarInfo wraps them.
		/// </summary>
		CropWaterStressC cropwaterstress = new CropWaterStressC();
		RootStressC rootstress = new RootStressC();
		LodgingEffects lodgingeffects = new LodgingEffects();

		public AbioticStressesC() {
			/// Initialisation of Strategy's Modelling Options
			ModellingOptions modellingOptions = new ModellingOptions();
			// Each entry binds a parameter of this composite to a named parameter of one
			// sub-strategy. Values are read and written on the sub-strategy itself.
			List<VarInfo> parametersList = new List<VarInfo>();
			// loads parameter: IsTheWaterStressSimulated from CropWaterStressC
			VarInfo IsTheWaterStressSimulatedParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.IsTheWaterStressSimulatedVarInfoName);
			parametersList.Add(IsTheWaterStressSimulatedParameter);
			// loads parameter: CropCoefficient from CropWaterStressC
			VarInfo CropCoefficientParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.CropCoefficientVarInfoName);
			parametersList.Add(CropCoefficientParameter);
			// loads parameter: SoilWaterSupplyPotentialETCoeff2 from CropWaterStressC
			VarInfo SoilWaterSupplyPotentialETCoeff2Parameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.SoilWaterSupplyPotentialETCoeff2VarInfoName);
			parametersList.Add(SoilWaterSupplyPotentialETCoeff2Parameter);
			// loads parameter: SoilWaterSupplyPotentialETCoeff1 from CropWaterStressC
			VarInfo SoilWaterSupplyPotentialETCoeff1Parameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.SoilWaterSupplyPotentialETCoeff1VarInfoName);
			parametersList.Add(SoilWaterSupplyPotentialETCoeff1Parameter);
			// loads parameter: WaterStressProlongedImpact from CropWaterStressC
			VarInfo WaterStressProlongedImpactParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.WaterStressProlongedImpactVarInfoName);
			parametersList.Add(WaterStressProlongedImpactParameter);
			// loads parameter: ThermalTimeForPhotosynthesisRecovery from CropWaterStressC
			VarInfo ThermalTimeForPhotosynthesisRecoveryParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.ThermalTimeForPhotosynthesisRecoveryVarInfoName);
			parametersList.Add(ThermalTimeForPhotosynthesisRecoveryParameter);
			// loads parameter: BaseTemperatureForPhotosynthesisRecovery from CropWaterStressC
			VarInfo BaseTemperatureForPhotosynthesisRecoveryParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.BaseTemperatureForPhotosynthesisRecoveryVarInfoName);
			parametersList.Add(BaseTemperatureForPhotosynthesisRecoveryParameter);
			// loads parameter: CutOffTemperatureForPhotosynthesisRecovery from CropWaterStressC
			VarInfo CutOffTemperatureForPhotosynthesisRecoveryParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.CutOffTemperatureForPhotosynthesisRecoveryVarInfoName);
			parametersList.Add(CutOffTemperatureForPhotosynthesisRecoveryParameter);
			// loads parameter: RainfallRequiredToResetStressDay from CropWaterStressC
			VarInfo RainfallRequiredToResetStressDayParameter = new CompositeStrategyVarInfo(cropwaterstress,CropWaterStressC.RainfallRequiredToResetStressDayVarInfoName);
			parametersList.Add(RainfallRequiredToResetStressDayParameter);
			// loads parameter: CriticalWindSpeedForLodging from LodgingEffects
			VarInfo CriticalWindSpeedForLodgingParameter = new CompositeStrategyVarInfo(lodgingeffects,LodgingEffects.CriticalWindSpeedForLodgingVarInfoName);
			parametersList.Add(CriticalWindSpeedForLodgingParameter);
			// loads parameter: SensitivityScoreToLodging from LodgingEffects
			VarInfo SensitivityScoreToLodgingParameter = new CompositeStrategyVarInfo(lodgingeffects,LodgingEffects.SensitivityScoreToLodgingVarInfoName);
			parametersList.Add(SensitivityScoreToLodgingParameter);
			// loads parameter: MassThresholdForLodging from LodgingEffects
			VarInfo MassThresholdForLodgingParameter = new CompositeStrategyVarInfo(lodgingeffects,LodgingEffects.MassThresholdForLodgingVarInfoName);
			parametersList.Add(MassThresholdForLodgingParameter);
			// loads parameter: MassRangeForLodging from LodgingEffects
			VarInfo MassRangeForLodgingParameter = new CompositeStrategyVarInfo(lodgingeffects,LodgingEffects.MassRangeForLodgingVarInfoName);
			parametersList.Add(MassRangeForLodgingParameter);
			// loads parameter: MaximumSensitivityScoreToLodging from LodgingEffects
			VarInfo MaximumSensitivityScoreToLodgingParameter = new CompositeStrategyVarInfo(lodgingeffects,LodgingEffects.MaximumSensitivityScoreToLodgingVarInfoName);
			parametersList.Add(MaximumSensitivityScoreToLodgingParameter);
			// Sets the parameters to the ModellingOption
			modellingOptions.Parameters = parametersList;
			// This composite declares no inputs or outputs of its own. Its variables come from the
			// associated strategies.
			List<PropertyDescription> inputsList = new List<PropertyDescription>();
			modellingOptions.Inputs = inputsList;
			List<PropertyDescription> outputsList = new List<PropertyDescription>();
			modellingOptions.Outputs = outputsList;
			// Lists the three sub-strategies by full type name. Keep this in step with the fields
			// above when adding or removing one.
			List<string> associateStrategiesList = new List<string>();
			associateStrategiesList.Add(typeof(CropWaterStressC).FullName);
			associateStrategiesList.Add(typeof(RootStressC).FullName);
			associateStrategiesList.Add(typeof(LodgingEffects).FullName);
			modellingOptions.AssociatedStrategies = associateStrategiesList;

			modellingOptionsManager = new ModellingOptionsManager(modellingOptions);

			// InitializeComponent1 creates publisherData. The PublisherData property returns null
			// until the constructor has run it.
			InitializeComponent0();
			InitializeComponent1();
		}

		static VarInfo isTheLodgingSimulatedVarInfo = new VarInfo { Name = "IsTheLodgingSimulated", Description = "1 if lodging is simulated, 0 if not", DefaultValue = 0, MinValue = 0, MaxValue = 1, Units = "-", ValueType = VarInfoValueTypes.GetInstanceForName("Integer") };

		public string Description {
			get { return "Composite.AbioticStressesEstimator is a particular solver for a Estimator problem."
				+ "It does not solve the problem directly, instead it delegates its solutions to the strategies"
				+"associated with its properties. This Composite is a strategy with the role of"
				+ "computing the abiotic stresses that affect the crop (this component has been deliberately"
				+ "separated from the other \"subsystems\" that define the carbon assimilation module,"
				+ "see the dependency graph)."
			+ ""
			+ "This strategy simulates the stresses derived from scardity or excessive soil water and the lodging accident caused by wind.In both so does the use to do so not leads to performance better of simulation and therefore the user can only deactivate the simulation temporarily those stresses; for simulate them is necessary to select the check-box right  in the canegro module of the crop parameters’ dialogue.The water stresses are estimated at a daily time step and by considering various feedbacks on crop growth and development;the expression of some of these processes (such as stalk elongation and tillering)isin fact directly affected by the cumulated water stress."
			+ ""
			+ "The effects of the lodging accident are extremely complex to simulate;specifically simulates the changes in crop structure caused by the mechanical un-balance determined by an excessive intensity of the wind.The denseness prevents the filtering of the sunlight up to the underfoliage;insufficient production of sugar for the growth of the roots.In the canegro module the feedback are on the root growth process because even in the case of natural lodging,when the canes touch the ground and root again,the \"reactivation\" of the roots does not occurim mediately."; }
		}

		public string URL {
			get {
				return "http://www.models.example/documentation/Stress1_full_html.html";
			}
		}

		public string Domain {
			get {
				return "";
			}
		}

		public string ModelType {
			get {
				return "";
			}
		}

		public bool IsContext {
			get {
				return false;
			}
		}

		public IList<int> TimeStep {
			get {
				// A new empty list is returned on each call. Changes to it are not kept.
				IList<int> toReturn =  new List<int>();
				return toReturn;
			}
		}
		void InitializeComponent1() {
			publisherData = new PublisherData();
			publisherData.Add("Citation", "Lisson, S., Mendham, N., Carberry, P., and Keating, B.: Development of Sugar Cane Model, ver. 2. pp, 17, 2005.");
			publisherData.Add("MirrorURL", "http://www.models.example/documentation/Model_develpmt_ver2.pdf");
			publisherData.Add("Reference", "development of sugar cane model ver 2");
		}
		public PublisherData PublisherData {
			get { return publisherData; }
		}

		public ModellingOptionsManager ModellingOptionsManager {
			get { return modellingOptionsManager; }
		}

		public IEnumerable<Type> GetStrategyDomainClassesTypes() {
			// States appears twice on purpose. The Update and Test signatures take two States
			// arguments, states and states1.
			List <Type> StrategyRequiredDimentionTypes = new List <Type>();
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
			StrategyRequiredDimentionTypes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
			StrategyRequiredDimentionTypes.Add(typeof(CRA.AgroManagement.ActEvents));
			return StrategyRequiredDimentionTypes;
		}
		// parameter: CropCoefficient from CropWaterStressC
		public double CropCoefficient {
			get{ return cropwaterstress.CropCoefficient; }
			set{ cropwaterstress.CropCoefficient = value; }
		}
		// parameter: SoilWaterSupplyPotentialETCoeff1 from CropWaterStressC
		public double SoilWaterSupplyPotentialETCoeff1 {
			get{ return cropwaterstress.SoilWaterSupplyPotentialETCoeff1; }
			set{ cropwaterstress.SoilWaterSupplyPotentialETCoeff1 = value; }
		}
		// parameter: SoilWaterSupplyPotentialETCoeff2 from CropWaterStressC
		public double SoilWaterSupplyPotentialETCoeff2 {
			get{ return cropwaterstress.SoilWaterSupplyPotentialETCoeff2; }
			set{ cropwaterstress.SoilWaterSupplyPotentialETCoeff2 = value; }
		}
		// parameter: WaterStressProlongedImpact from CropWaterStressC
		public double WaterStressProlongedImpact {
			get{ return cropwaterstress.WaterStressProlongedImpact; }
			set{ cropwaterstress.WaterStressProlongedImpact = value; }
		}
		// parameter: ThermalTimeForPhotosynthesisRecovery from CropWaterStressC
		public double ThermalTimeForPhotosynthesisRecovery {
			get{ return cropwaterstress.ThermalTimeForPhotosynthesisRecovery; }
			set{ cropwaterstress.ThermalTimeForPhotosynthesisRecovery = value; }
		}
		// parameter: BaseTemperatureForPhotosynthesisRecovery from CropWaterStressC
		public double BaseTemperatureForPhotosynthesisRecovery {
			get{ return cropwaterstress.BaseTemperatureForPhotosynthesisRecovery; }
			set{ cropwaterstress.BaseTemperatureForPhotosynthesisRecovery = value; }
		}
		// parameter: CutOffTemperatureForPhotosynthesisRecovery from CropWaterStressC
		public double CutOffTemperatureForPhotosynthesisRecovery {
			get{ return cropwaterstress.CutOffTemperatureForPhotosynthesisRecovery; }
			set{ cropwaterstress.CutOffTemperatureForPhotosynthesisRecovery = value; }
		}
		// parameter: RainfallRequiredToResetStressDay from CropWaterStressC
		public double RainfallRequiredToResetStressDay {
			get{ return cropwaterstress.RainfallRequiredToResetStressDay; }
			set{ cropwaterstress.RainfallRequiredToResetStressDay = value; }
		}
		// parameter: CriticalWindSpeedForLodging from LodgingEffects
		public double CriticalWindSpeedForLodging {
			get{ return lodgingeffects.CriticalWindSpeedForLodging; }
			set{ lodgingeffects.CriticalWindSpeedForLodging = value; }
		}
		// parameter: SensitivityScoreToLodging from LodgingEffects
		public double SensitivityScoreToLodging {
			get{ return lodgingeffects.SensitivityScoreToLodging; }
			set{ lodgingeffects.SensitivityScoreToLodging = value; }
		}
		// parameter: MassThresholdForLodging from LodgingEffects
		public double MassThresholdForLodging {
			get{ return lodgingeffects.MassThresholdForLodging; }
			set{ lodgingeffects.MassThresholdForLodging = value; }
		}
		// parameter: MassRangeForLodging from LodgingEffects
		public double MassRangeForLodging {
			get{ return lodgingeffects.MassRangeForLodging; }
			set{ lodgingeffects.MassRangeForLodging = value; }
		}
		// parameter: MaximumSensitivityScoreToLodging from LodgingEffects
		public double MaximumSensitivityScoreToLodging {
			get{ return lodgingeffects.MaximumSensitivityScoreToLodging; }
			set{ lodgingeffects.MaximumSensitivityScoreToLodging = value; }
		}
		// parameter: IsTheNitrogenBalanceSimulated from RootStressC
		public bool IsTheNitrogenBalanceSimulated {
			get{ return rootstress.IsTheNitrogenBalanceSimulated; }
			set{ rootstress.IsTheNitrogenBalanceSimulated = value; }
		}

		/// <summary>
		/// Set the all the Parameters of this class with their default value.
		/// </summary>
		public void SetParametersDefaultValue() {
			// Resets this composite's own manager first, then each sub-strategy. rootstress is
			// reset too, although the constructor registers none of its parameters.
			ModellingOptionsManager.SetParametersDefaultValue();
			cropwaterstress.SetParametersDefaultValue();
			rootstress.SetParametersDefaultValue();
			lodgingeffects.SetParametersDefaultValue();
		}

		static void InitializeComponent0() {
		}

		/// <summary>
		/// Static VarInfos shared by all instances; the water flag's is CropWaterStressC's own.
		/// </summary>
		public static VarInfo IsTheWaterStressSimulatedVarInfo {
			get { return CropWaterStressC.IsTheWaterStressSimulatedVarInfo; }
		}

		public static VarInfo IsTheLodgingSimulatedVarInfo {
			get { return isTheLodgingSimulatedVarInfo; }
		}

		/// <summary>
		/// Static forwarders return the sub-strategy's own VarInfo, so metadata is defined in one
		/// place only.
		/// </summary>
		public static VarInfo CropCoefficientVarInfo {
			get { return CropWaterStressC.CropCoefficientVarInfo; }
		}

		public static VarInfo SoilWaterSupplyPotentialETCoeff1VarInfo {
			get { return CropWaterStressC.SoilWaterSupplyPotentialETCoeff1VarInfo; }
		}

		public static VarInfo SoilWaterSupplyPotentialETCoeff2VarInfo {
			get { return CropWaterStressC.SoilWaterSupplyPotentialETCoeff2VarInfo; }
		}

		public static VarInfo WaterStressProlongedImpactVarInfo {
			get { return CropWaterStressC.WaterStressProlongedImpactVarInfo; }
		}

		public static VarInfo ThermalTimeForPhotosynthesisRecoveryVarInfo {
			get { return CropWaterStressC.ThermalTimeForPhotosynthesisRecoveryVarInfo; }
		}

		public static VarInfo BaseTemperatureForPhotosynthesisRecoveryVarInfo {
			get { return CropWaterStressC.BaseTemperatureForPhotosynthesisRecoveryVarInfo; }
		}

		public static VarInfo CutOffTemperatureForPhotosynthesisRecoveryVarInfo {
			get { return CropWaterStressC.CutOffTemperatureForPhotosynthesisRecoveryVarInfo; }
		}

		public static VarInfo RainfallRequiredToResetStressDayVarInfo {
			get { return CropWaterStressC.RainfallRequiredToResetStressDayVarInfo; }
		}

		public static VarInfo CriticalWindSpeedForLodgingVarInfo {
			get { return LodgingEffects.CriticalWindSpeedForLodgingVarInfo; }
		}

		public static VarInfo SensitivityScoreToLodgingVarInfo {
			get { return LodgingEffects.SensitivityScoreToLodgingVarInfo; }
		}

		public static VarInfo MassThresholdForLodgingVarInfo {
			get { return LodgingEffects.MassThresholdForLodgingVarInfo; }
		}

		public static VarInfo MassRangeForLodgingVarInfo {
			get { return LodgingEffects.MassRangeForLodgingVarInfo; }
		}

		public static VarInfo MaximumSensitivityScoreToLodgingVarInfo {
			get { return LodgingEffects.MaximumSensitivityScoreToLodgingVarInfo; }
		}

		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID) {
			try {
				ConditionsCollection conditionscollection = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();
				string Test = "";
				// Sub-strategy messages are concatenated in a fixed order: crop water, then root,
				// then lodging. An empty string means that sub-strategy reported nothing.
				Test += cropwaterstress.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID);
				Test += rootstress.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID);
				Test += lodgingeffects.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID);
				if (Test != "") {
					// Sub-strategy messages go to TestsOut but are not part of the return value.
					// Only ErrorMsg from this composite's own check is returned.
					preconditions.TestsOut(Test, true, "");
				}
				// conditionscollection has nothing added to it in this method. This check covers
				// only what the collection holds.
				string ErrorMsg = preconditions.VerifyPostconditions(conditionscollection, callID);
				if (!string.IsNullOrEmpty(ErrorMsg)) {
					preconditions.TestsOut(ErrorMsg, true, "Post-conditions for FilteringC4 " + this.GetType().Name);
				}
				return ErrorMsg;

			} catch (Exception e) {
				string MessageNow = "Post-conditions for FilteringC4" +this.GetType().Name + " are not met.";
				throw new Exception(MessageNow, e);
			}
		}
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID) {
			try {
				ConditionsCollection conditionscollection = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();
				string Test = "";
				// Same order and aggregation as the post-condition test: crop water, root, then
				// lodging.
				Test += cropwaterstress.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID);
				Test += rootstress.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID);
				Test += lodgingeffects.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID);
				if (Test != "") {
					preconditions.TestsOut(Test, true, "");
				}
				string ErrorMsg = preconditions.VerifyPreconditions(conditionscollection, callID);
				if (!string.IsNullOrEmpty(ErrorMsg)) {
					preconditions.TestsOut(ErrorMsg, true, "Pre-conditions for FilteringC4 " + this.GetType().Name);
				}
				// As with post-conditions, the return value carries only this composite's own
				// result, not the concatenated sub-strategy messages.
				return ErrorMsg;

			} catch (Exception e) {
				string MessageNow = "Pre-conditions for FilteringC4" +this.GetType().Name + " are not met.";
				throw new Exception(MessageNow, e);
			}
		}

		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents) {
			try {
				// Exceptions from Estimate are rewrapped. The message includes the original
				// exception's type name and text, and the original is kept as the inner exception.
				Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			} catch ( Exception e) {
				throw new Exception("RateCalculationComposite of type " + this.GetType().Name + " has not been executed. The Error is: " +e.GetType().FullName + "\n" + e.Message, e);
			}
		}
		public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents) {
			// Root stress is updated only together with crop water stress. Its order, after
			// cropwaterstress, is kept in case it reads what the crop stress step writes.
			if (IsTheWaterStressSimulated) {
				cropwaterstress.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
				rootstress.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			} else {
				/// In this case some variables of internal states and external states must have
				/// a default value almost equal to 1.
				/// Here we don't check if the crop development stage is inside the Emergence or
				/// Germination or Ripening phase (these were the assumptions of the original code).
				auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = 1.0;
				auxiliary.CropWaterStressExpansiveGrowth_SWDF2 = 1.0;
				// Clearing StressDays means cumulated water stress starts from zero if simulation
				// is switched back on later.
				states1.StressDays = 0.0;
				auxiliary.WaterStressOnTillerDevelopment = 1.0;
				auxiliary.CropWaterStressForRootDepth = 1.0;
				// Every soil layer gets neutral root factors, including nitrogen and anaerobic
				// stress. The lodging step below then sums the anaerobic values. rootstress.Update
				// does not run in this branch at all.
				for (int SoilLayersCounts = 0; SoilLayersCounts < statesexternal.SoilLayers.Count; SoilLayersCounts++) {
					statesexternal.SoilLayers[SoilLayersCounts].WaterStressFactorForRootDevelopment = 1.0;
					statesexternal.SoilLayers[SoilLayersCounts].NitrogenStressForRootGrowth = 1.0;
					statesexternal.SoilLayers[SoilLayersCounts].AnaerobicStressForRootGrowth = 1.0;
					statesexternal.SoilLayers[SoilLayersCounts].WaterStressFactorForTillerDevelopment = 1.0;
				}
			}
			// This runs after the water-stress branch on purpose. The anaerobic factors read below
			// are the ones written earlier in this same step, either by the sub-strategies or by
			// the reset to 1.0.
			if (IsTheLodgingSimulated) {
				// Lodging is evaluated only when stalk dry mass is strictly above 1.0. At or below
				// that, IsTheTopsoilSaturated is not written in this step and keeps whatever value
				// it already had.
				if (states.StalkDryMass > 1.0) {
					double SoilLayersAnaerobicStressfoRootGrowthSum = 0.0;
					// Only layers whose bottom depth is 30.0 or less count as topsoil. A layer
					// that straddles that depth is left out.
					for (int SoilLayersCounts = 0; SoilLayersCounts < statesexternal.SoilLayers.Count; SoilLayersCounts++) {
						if (statesexternal.SoilLayers[SoilLayersCounts].LayerBottomDepth <= 30.0)
							SoilLayersAnaerobicStressfoRootGrowthSum += statesexternal.SoilLayers[SoilLayersCounts].AnaerobicStressForRootGrowth;
					}
					// A sum of exactly 0.0 marks the topsoil as saturated. That also happens when
					// no layer has its bottom at or above 30.0, including an empty layer list.
					// With water stress switched off, every layer's factor was just set to 1.0, so
					// any qualifying layer makes the flag false.
					if (SoilLayersAnaerobicStressfoRootGrowthSum == 0.0) {
						auxiliary.IsTheTopsoilSaturated = true;
					} else {
						auxiliary.IsTheTopsoilSaturated = false;
					}
					// IsTheTopsoilSaturated has to be set before this call, so lodging sees this
					// step's topsoil state.
					lodgingeffects.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
				}
			}
		}
	}
}
