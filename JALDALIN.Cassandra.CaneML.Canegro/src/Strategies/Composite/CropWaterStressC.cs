using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.CropWaterStress;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
	/// <summary>
	/// Composite that estimates the crop water stress: the maximum transpiration rate, the stress
	/// factors on carbon assimilation and expansive growth, the cumulated stress days and the
	/// water stress on tiller development. AbioticStressesC runs it before RootStressC.
	/// </summary>
	public class CropWaterStressC : IStrategyCane
	{
		#region Parameter names

		// Each value is the name the parameter is registered under, which is also the property name.
		public const string IsTheWaterStressSimulatedVarInfoName = "IsTheWaterStressSimulated";
		public const string CropCoefficientVarInfoName = "CropCoefficient";
		public const string SoilWaterSupplyPotentialETCoeff1VarInfoName = "SoilWaterSupplyPotentialETCoeff1";
		public const string SoilWaterSupplyPotentialETCoeff2VarInfoName = "SoilWaterSupplyPotentialETCoeff2";
		public const string WaterStressProlongedImpactVarInfoName = "WaterStressProlongedImpact";
		public const string ThermalTimeForPhotosynthesisRecoveryVarInfoName = "ThermalTimeForPhotosynthesisRecovery";
		public const string BaseTemperatureForPhotosynthesisRecoveryVarInfoName = "BaseTemperatureForPhotosynthesisRecovery";
		public const string CutOffTemperatureForPhotosynthesisRecoveryVarInfoName = "CutOffTemperatureForPhotosynthesisRecovery";
		public const string RainfallRequiredToResetStressDayVarInfoName = "RainfallRequiredToResetStressDay";

		#endregion

		#region Child strategies

		/// <summary>
		/// Field initializers run before the constructor body, so the children exist when
		/// CompositeStrategyVarInfo wraps their parameters. WSForTillerDevelopment is reused for
		/// every soil layer.
		/// </summary>
		CanopyCoverCoefficient _canopyCoverCoefficient = new CanopyCoverCoefficient();
		WSForAssimilationAndGrowth _wSForAssimilationAndGrowth = new WSForAssimilationAndGrowth();
		WSForTillerDevelopment _wSForTillerDevelopment = new WSForTillerDevelopment();

		#endregion

		#region Constructors

		public CropWaterStressC()
		{
			ModellingOptions modellingOptions = new ModellingOptions();

			// Own parameters are new objects copied from the static descriptors below, so each
			// instance keeps its own values. The other six are the WSForAssimilationAndGrowth
			// parameters, read and written on that instance.
			List<VarInfo> parameters = new List<VarInfo>();
			parameters.Add(CreateParameter(IsTheWaterStressSimulatedVarInfo));
			parameters.Add(CreateParameter(CropCoefficientVarInfo));
			parameters.Add(new CompositeStrategyVarInfo(_wSForAssimilationAndGrowth, SoilWaterSupplyPotentialETCoeff1VarInfoName));
			parameters.Add(new CompositeStrategyVarInfo(_wSForAssimilationAndGrowth, SoilWaterSupplyPotentialETCoeff2VarInfoName));
			parameters.Add(new CompositeStrategyVarInfo(_wSForAssimilationAndGrowth, WaterStressProlongedImpactVarInfoName));
			parameters.Add(new CompositeStrategyVarInfo(_wSForAssimilationAndGrowth, ThermalTimeForPhotosynthesisRecoveryVarInfoName));
			parameters.Add(new CompositeStrategyVarInfo(_wSForAssimilationAndGrowth, BaseTemperatureForPhotosynthesisRecoveryVarInfoName));
			parameters.Add(new CompositeStrategyVarInfo(_wSForAssimilationAndGrowth, CutOffTemperatureForPhotosynthesisRecoveryVarInfoName));
			parameters.Add(CreateParameter(RainfallRequiredToResetStressDayVarInfo));
			modellingOptions.Parameters = parameters;

			List<PropertyDescription> inputs = new List<PropertyDescription>();
			inputs.Add(Describe(typeof(Exogenous), ExogenousVarInfo.ReferenceEvapotranspiration));
			inputs.Add(Describe(typeof(Exogenous), ExogenousVarInfo.Precipitation));
			inputs.Add(Describe(typeof(States), StatesVarInfo.StressDays));
			inputs.Add(Describe(typeof(States), StatesVarInfo.RootDepth));
			modellingOptions.Inputs = inputs;

			List<PropertyDescription> outputs = new List<PropertyDescription>();
			outputs.Add(Describe(typeof(Rates), RatesVarInfo.MaximumTranspirationRate));
			outputs.Add(Describe(typeof(States), StatesVarInfo.StressDays));
			outputs.Add(Describe(typeof(Auxiliary), AuxiliaryVarInfo.WaterStressOnTillerDevelopment));
			modellingOptions.Outputs = outputs;

			// Keep in step with the child fields above.
			List<string> associatedStrategies = new List<string>();
			associatedStrategies.Add(typeof(CanopyCoverCoefficient).FullName);
			associatedStrategies.Add(typeof(WSForAssimilationAndGrowth).FullName);
			associatedStrategies.Add(typeof(WSForTillerDevelopment).FullName);
			modellingOptions.AssociatedStrategies = associatedStrategies;

			_modellingOptionsManager = new ModellingOptionsManager(modellingOptions);

			_publisherData = new PublisherData();
			_publisherData.Add("Reference", "development of sugar cane model ver 2");
		}

		static VarInfo CreateParameter(VarInfo descriptor)
		{
			return new VarInfo
			{
				Name = descriptor.Name,
				Description = descriptor.Description,
				DefaultValue = descriptor.DefaultValue,
				MinValue = descriptor.MinValue,
				MaxValue = descriptor.MaxValue,
				Units = descriptor.Units,
				URL = "",
				VarType = VarInfo.Type.PARAMETER,
				ValueType = descriptor.ValueType,
				Id = 0,
				Size = 1
			};
		}

		static PropertyDescription Describe(Type domainClassType, VarInfo varInfo)
		{
			return new PropertyDescription
			{
				DomainClassType = domainClassType,
				PropertyName = varInfo.Name,
				PropertyType = varInfo.ValueType.TypeForCurrentValue,
				PropertyVarInfo = varInfo
			};
		}

		#endregion

		#region IStrategy Members

		public string Description
		{
			get { return "Estimates the maximum transpiration rate, the crop water stress factors on carbon assimilation and expansive growth, the cumulated stress days and the water stress on tiller development of the rooted soil layers."; }
		}

		public string URL { get { return ""; } }

		public string Domain { get { return Constants.CANE; } }

		public string ModelType { get { return ""; } }

		public bool IsContext { get { return false; } }

		/// <summary>
		/// Returns a new empty list on every call.
		/// </summary>
		public IList<int> TimeStep
		{
			get { return new List<int>(); }
		}

		PublisherData _publisherData;
		public PublisherData PublisherData
		{
			get { return _publisherData; }
		}

		ModellingOptionsManager _modellingOptionsManager;
		public ModellingOptionsManager ModellingOptionsManager
		{
			get { return _modellingOptionsManager; }
		}

		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			// States appears twice: states and states1.
			List<Type> types = new List<Type>();
			types.Add(typeof(Rates));
			types.Add(typeof(States));
			types.Add(typeof(Auxiliary));
			types.Add(typeof(States));
			types.Add(typeof(Exogenous));
			types.Add(typeof(RatesExternal));
			types.Add(typeof(StatesExternal));
			types.Add(typeof(ActEvents));
			return types;
		}

		#endregion

		#region Parameters

		/// <summary>
		/// Held for AbioticStressesC, which decides whether this composite runs; Estimate does not
		/// read it. Stored as an Integer parameter, 0 (false, the default) or 1.
		/// </summary>
		public bool IsTheWaterStressSimulated
		{
			get { return (int)GetParameter(IsTheWaterStressSimulatedVarInfoName).CurrentValue != 0; }
			set { GetParameter(IsTheWaterStressSimulatedVarInfoName).CurrentValue = value ? 1 : 0; }
		}

		public double CropCoefficient
		{
			get { return (double)GetParameter(CropCoefficientVarInfoName).CurrentValue; }
			set { GetParameter(CropCoefficientVarInfoName).CurrentValue = value; }
		}

		public double RainfallRequiredToResetStressDay
		{
			get { return (double)GetParameter(RainfallRequiredToResetStressDayVarInfoName).CurrentValue; }
			set { GetParameter(RainfallRequiredToResetStressDayVarInfoName).CurrentValue = value; }
		}

		// The six forwarders hold no value of their own; reads and writes go to the child.
		public double SoilWaterSupplyPotentialETCoeff1
		{
			get { return _wSForAssimilationAndGrowth.SoilWaterSupplyPotentialETCoeff1; }
			set { _wSForAssimilationAndGrowth.SoilWaterSupplyPotentialETCoeff1 = value; }
		}

		public double SoilWaterSupplyPotentialETCoeff2
		{
			get { return _wSForAssimilationAndGrowth.SoilWaterSupplyPotentialETCoeff2; }
			set { _wSForAssimilationAndGrowth.SoilWaterSupplyPotentialETCoeff2 = value; }
		}

		public double WaterStressProlongedImpact
		{
			get { return _wSForAssimilationAndGrowth.WaterStressProlongedImpact; }
			set { _wSForAssimilationAndGrowth.WaterStressProlongedImpact = value; }
		}

		public double ThermalTimeForPhotosynthesisRecovery
		{
			get { return _wSForAssimilationAndGrowth.ThermalTimeForPhotosynthesisRecovery; }
			set { _wSForAssimilationAndGrowth.ThermalTimeForPhotosynthesisRecovery = value; }
		}

		public double BaseTemperatureForPhotosynthesisRecovery
		{
			get { return _wSForAssimilationAndGrowth.BaseTemperatureForPhotosynthesisRecovery; }
			set { _wSForAssimilationAndGrowth.BaseTemperatureForPhotosynthesisRecovery = value; }
		}

		public double CutOffTemperatureForPhotosynthesisRecovery
		{
			get { return _wSForAssimilationAndGrowth.CutOffTemperatureForPhotosynthesisRecovery; }
			set { _wSForAssimilationAndGrowth.CutOffTemperatureForPhotosynthesisRecovery = value; }
		}

		/// <summary>
		/// A missing name throws rather than falling back to a default.
		/// </summary>
		VarInfo GetParameter(string name)
		{
			VarInfo parameter = _modellingOptionsManager.GetParameterByName(name);
			if (parameter == null)
				throw new Exception(name + " parameter not found.");
			return parameter;
		}

		/// <summary>
		/// Resets this composite's own parameters, then each child's.
		/// </summary>
		public void SetParametersDefaultValue()
		{
			_modellingOptionsManager.SetParametersDefaultValue();
			_canopyCoverCoefficient.SetParametersDefaultValue();
			_wSForAssimilationAndGrowth.SetParametersDefaultValue();
			_wSForTillerDevelopment.SetParametersDefaultValue();
		}

		#endregion

		#region Static VarInfos

		// Defaults chosen for this composite (the tree gives none): a crop coefficient of 1.25, a
		// typical mid-season value for a full sugarcane canopy, and 25 mm of rain, a soaking
		// rainfall, to end a run of stress days.
		static VarInfo _IsTheWaterStressSimulatedVarInfo = new VarInfo
		{
			Name = IsTheWaterStressSimulatedVarInfoName,
			Description = "1 if the crop water stress is simulated, 0 if not",
			DefaultValue = 0,
			MinValue = 0,
			MaxValue = 1,
			Units = "-",
			ValueType = VarInfoValueTypes.GetInstanceForName("Integer")
		};

		static VarInfo _CropCoefficientVarInfo = new VarInfo
		{
			Name = CropCoefficientVarInfoName,
			Description = "Crop coefficient: ratio of the maximum crop evapotranspiration to the reference evapotranspiration",
			DefaultValue = 1.25,
			MinValue = 0.0,
			MaxValue = 2.0,
			Units = "unitless",
			ValueType = VarInfoValueTypes.GetInstanceForName("Double")
		};

		static VarInfo _RainfallRequiredToResetStressDayVarInfo = new VarInfo
		{
			Name = RainfallRequiredToResetStressDayVarInfoName,
			Description = "Daily rainfall at or above which the cumulated stress days are reset to zero",
			DefaultValue = 25.0,
			MinValue = 0.0,
			MaxValue = 200.0,
			Units = "mm",
			ValueType = VarInfoValueTypes.GetInstanceForName("Double")
		};

		public static VarInfo IsTheWaterStressSimulatedVarInfo { get { return _IsTheWaterStressSimulatedVarInfo; } }
		public static VarInfo CropCoefficientVarInfo { get { return _CropCoefficientVarInfo; } }
		public static VarInfo RainfallRequiredToResetStressDayVarInfo { get { return _RainfallRequiredToResetStressDayVarInfo; } }

		// These forward to the child's own descriptors, so the metadata is defined in one place.
		public static VarInfo SoilWaterSupplyPotentialETCoeff1VarInfo { get { return WSForAssimilationAndGrowth.SoilWaterSupplyPotentialETCoeff1VarInfo; } }
		public static VarInfo SoilWaterSupplyPotentialETCoeff2VarInfo { get { return WSForAssimilationAndGrowth.SoilWaterSupplyPotentialETCoeff2VarInfo; } }
		public static VarInfo WaterStressProlongedImpactVarInfo { get { return WSForAssimilationAndGrowth.WaterStressProlongedImpactVarInfo; } }
		public static VarInfo ThermalTimeForPhotosynthesisRecoveryVarInfo { get { return WSForAssimilationAndGrowth.ThermalTimeForPhotosynthesisRecoveryVarInfo; } }
		public static VarInfo BaseTemperatureForPhotosynthesisRecoveryVarInfo { get { return WSForAssimilationAndGrowth.BaseTemperatureForPhotosynthesisRecoveryVarInfo; } }
		public static VarInfo CutOffTemperatureForPhotosynthesisRecoveryVarInfo { get { return WSForAssimilationAndGrowth.CutOffTemperatureForPhotosynthesisRecoveryVarInfo; } }

		#endregion

		#region IStrategyCane Members

		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				// The range checks read CurrentValue, so the outputs are copied into the static
				// descriptors before the conditions are built.
				RatesVarInfo.MaximumTranspirationRate.CurrentValue = rates.MaximumTranspirationRate;
				StatesVarInfo.StressDays.CurrentValue = states1.StressDays;
				AuxiliaryVarInfo.WaterStressOnTillerDevelopment.CurrentValue = auxiliary.WaterStressOnTillerDevelopment;
				ConditionsCollection conditions = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();
				foreach (VarInfo output in new[] { RatesVarInfo.MaximumTranspirationRate, StatesVarInfo.StressDays, AuxiliaryVarInfo.WaterStressOnTillerDevelopment })
				{
					RangeBasedCondition condition = new RangeBasedCondition(output);
					if (condition.ApplicableVarInfoValueTypes.Contains(output.ValueType))
						conditions.AddCondition(condition);
				}
				// Child messages are reported through TestsOut; only this composite's own result
				// is returned.
				string result = "";
				result += _canopyCoverCoefficient.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "CanopyCoverCoefficient");
				result += _wSForAssimilationAndGrowth.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "WSForAssimilationAndGrowth");
				result += _wSForTillerDevelopment.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "WSForTillerDevelopment");
				if (result != "")
				{
					preconditions.TestsOut(result, true, "Conditions not met for associated strategy ");
				}
				string outRanges = preconditions.VerifyPostconditions(conditions, callID);
				if (!string.IsNullOrEmpty(outRanges))
				{
					preconditions.TestsOut(outRanges, true, "PostCondition error for " + this.GetType().Name);
				}
				return outRanges;
			}
			catch (Exception ex)
			{
				string message = "Exception when estimating PostCondition of " + this.GetType().Name + ".";
				throw new Exception(message, ex);
			}
		}

		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				ExogenousVarInfo.ReferenceEvapotranspiration.CurrentValue = exogenous.ReferenceEvapotranspiration;
				ExogenousVarInfo.Precipitation.CurrentValue = exogenous.Precipitation;
				StatesVarInfo.StressDays.CurrentValue = states.StressDays;
				StatesVarInfo.RootDepth.CurrentValue = states.RootDepth;
				ConditionsCollection conditions = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();
				foreach (VarInfo input in new[] { ExogenousVarInfo.ReferenceEvapotranspiration, ExogenousVarInfo.Precipitation, StatesVarInfo.StressDays, StatesVarInfo.RootDepth })
				{
					RangeBasedCondition condition = new RangeBasedCondition(input);
					if (condition.ApplicableVarInfoValueTypes.Contains(input.ValueType))
						conditions.AddCondition(condition);
				}
				// Own parameters are always range-checked; the children check theirs.
				conditions.AddCondition(new RangeBasedCondition(GetParameter(CropCoefficientVarInfoName)));
				conditions.AddCondition(new RangeBasedCondition(GetParameter(RainfallRequiredToResetStressDayVarInfoName)));
				string result = "";
				result += _canopyCoverCoefficient.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "CanopyCoverCoefficient");
				result += _wSForAssimilationAndGrowth.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "WSForAssimilationAndGrowth");
				result += _wSForTillerDevelopment.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "WSForTillerDevelopment");
				if (result != "")
				{
					preconditions.TestsOut(result, true, "Conditions not met for associated strategy ");
				}
				string outRanges = preconditions.VerifyPreconditions(conditions, callID);
				if (!string.IsNullOrEmpty(outRanges))
				{
					preconditions.TestsOut(outRanges, true, "PreCondition error for " + this.GetType().Name);
				}
				return outRanges;
			}
			catch (Exception ex)
			{
				string message = "Exception when estimating PreCondition of " + this.GetType().Name + ".";
				throw new Exception(message, ex);
			}
		}

		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			try
			{
				Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			}
			catch (Exception ex)
			{
				string externalInfo = "Exception on strategy: " + this.GetType().Name + ". Name of the exception: " + ex.GetType().FullName + ". More info: " + ex.Message;
				throw new Exception(externalInfo, ex);
			}
		}

		/// <summary>
		/// The stressed counterpart of the neutral values AbioticStressesC writes when water stress
		/// is not simulated.
		/// </summary>
		public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			// 1. Fraction of ground covered by the canopy, from LAI and the PAR extinction coefficient.
			_canopyCoverCoefficient.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

			// 2. Maximum crop evapotranspiration (Kc x ET0), of which the covered fraction is
			// transpired. Example: Kc 1.25, ET0 6 mm and a cover of 0.8 give 6 mm d-1.
			rates.MaximumTranspirationRate = CropCoefficient * exogenous.ReferenceEvapotranspiration * auxiliary.CanopyCoverCoefficient;

			// 3. SWDF1 and SWDF2 from the ratio of potential root water uptake to that rate.
			_wSForAssimilationAndGrowth.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

			// 4. A day counts as stressed when the factor on carbon assimilation is below 1, that is
			// when the roots cannot supply the maximum transpiration. Enough rain on the day resets
			// the count, also on a stressed day.
			states1.StressDays = states.StressDays;
			if (auxiliary.CropWaterStressCarbonAssimilation_SWDF1 < 1.0)
			{
				states1.StressDays += 1.0;
			}
			if (exogenous.Precipitation >= RainfallRequiredToResetStressDay)
			{
				states1.StressDays = 0.0;
			}

			// 5. and 6. The child reads only the scalar fields, so each layer is loaded into them
			// first (as RootStressC does) and the result is copied back into the layer. The tiller
			// factor is the lowest one among the layers whose top lies above the root depth (cm);
			// with no rooted layer it stays 1.
			auxiliary.WaterStressOnTillerDevelopment = 1.0;
			for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
			{
				statesexternal.SoilWaterContent = statesexternal.SoilLayers[i].SoilWaterContent;
				statesexternal.PermanentWiltingPoint = statesexternal.SoilLayers[i].PermanentWiltingPoint;
				statesexternal.FieldCapacity = statesexternal.SoilLayers[i].FieldCapacity;
				_wSForTillerDevelopment.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
				statesexternal.SoilLayers[i].WaterStressFactorForTillerDevelopment = statesexternal.WaterStressFactorForTillerDevelopment;

				if (statesexternal.SoilLayers[i].LayerBottomDepth - statesexternal.SoilLayers[i].LayerThickness < states.RootDepth)
				{
					auxiliary.WaterStressOnTillerDevelopment = Math.Min(auxiliary.WaterStressOnTillerDevelopment, statesexternal.SoilLayers[i].WaterStressFactorForTillerDevelopment);
				}
			}
		}

		#endregion
	}
}
