/*
 * Computes daily sugarcane stem extension. The elongation rate is the water stress factor times a
 * potential extension rate times the degrees of mean temperature above a base temperature, and
 * that rate is added to the previous elongation to give the next state. The constructor describes
 * the two parameters, two inputs and two outputs in a ModellingOptions object and hands it to a
 * ModellingOptionsManager, which then holds the parameter values that the property getters read.
 * Update delegates to Estimate and wraps failures. TestPreConditions and TestPostConditions copy
 * inputs or outputs into the shared VarInfo descriptors, range-check them and return any messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{

    public class PlantElongation : IStrategyCane
    {

        /// <summary>
        /// Static descriptors shared by every instance and filled in by SetStaticVarInfoObjects.
        /// They are separate objects from the parameter VarInfos the manager holds, and the
        /// UnstressedPlantExtensionRate and BaseTemperatureForPlantExtension properties do not read
        /// them.
        /// </summary>
        private static VarInfo _unstressedPlantExtensionRateVarInfo = new VarInfo();
        private static VarInfo _baseTemperatureForPlantExtensionVarInfo = new VarInfo();

        PublisherData _publisherData;
        /// <summary>
        /// Holds the ModellingOptions built in the constructor. Every parameter get and set and the
        /// parameter range checks look entries up here by name, so those names must match the Name
        /// given to each VarInfo in the constructor.
        /// </summary>
        private ModellingOptionsManager _modellingOptionsManager;

        /// <summary>
        /// Runs on each construction, so it rewrites the same static objects every time an instance
        /// is created; each run writes the same values.
        /// </summary>
        private static void SetStaticVarInfoObjects()
        {
            UnstressedPlantExtensionRateVarInfo.Name = "UnstressedPlantExtensionRate";
            UnstressedPlantExtensionRateVarInfo.Description = "Potential plant extension rate";
            UnstressedPlantExtensionRateVarInfo.MaxValue = 5;
            UnstressedPlantExtensionRateVarInfo.MinValue = 0;
            UnstressedPlantExtensionRateVarInfo.DefaultValue = 0.176;
            UnstressedPlantExtensionRateVarInfo.Units = "cm";
            UnstressedPlantExtensionRateVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("DataType.Float");

            BaseTemperatureForPlantExtensionVarInfo.Name = "BaseTemperatureForPlantExtension";
            BaseTemperatureForPlantExtensionVarInfo.Description = "Temperature necessary for the start of plant extension";
            BaseTemperatureForPlantExtensionVarInfo.MaxValue = 20;
            BaseTemperatureForPlantExtensionVarInfo.MinValue = 5;
            BaseTemperatureForPlantExtensionVarInfo.DefaultValue = 10.057;
            BaseTemperatureForPlantExtensionVarInfo.Units = "?C";
            BaseTemperatureForPlantExtensionVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("DataType.Float");

        }

        public PlantElongation()
        {

            // The parameters, inputs and outputs declared here are the entries that
            // GetParameterByName and the condition checks later look up.
            ModellingOptions modellingOptions = new ModellingOptions();

            //Parameter
            List<VarInfo> VarInfoList = new List<VarInfo>();



            // The property setter stores any value without checking it; the range-based condition
            // in TestPreConditions is built from this VarInfo, including its MinValue and
            // MaxValue.
            VarInfo x0Parameter = new VarInfo();
            x0Parameter.DefaultValue = 0.176;
            x0Parameter.Description = "Potential plant extension rate";
            x0Parameter.Id = 0;
            x0Parameter.MaxValue = 5;
            x0Parameter.MinValue = 0;
            x0Parameter.Name = "UnstressedPlantExtensionRate";
            x0Parameter.Size = 1;
            x0Parameter.Units = "cm";
            x0Parameter.URL = "";
            x0Parameter.VarType = VarInfo.Type.Parameter;
            x0Parameter.ValueType = VarInfoValueTypes.GetInstanceForName("DataType.Float");

            VarInfoList.Add(x0Parameter);

            // Id 0 is also used by the parameter above; lookups in this class go by Name, not Id.
            VarInfo Temp0Parameter = new VarInfo();
            Temp0Parameter.DefaultValue = 10.57;
            Temp0Parameter.Description = "Temperature necessary for the start of leaf appearance";
            Temp0Parameter.Id = 0;
            Temp0Parameter.MaxValue = 20;
            Temp0Parameter.MinValue = 5;
            Temp0Parameter.Name = "BaseTemperatureForPlantExtension";
            Temp0Parameter.Size = 1;
            Temp0Parameter.Units = "?C";
            Temp0Parameter.URL = "";
            Temp0Parameter.VarType = VarInfo.Type.Parameter;
            Temp0Parameter.ValueType = VarInfoValueTypes.GetInstanceForName("DataType.Float");

            VarInfoList.Add(Temp0Parameter);

            modellingOptions.Parameters = VarInfoList;


            //Time independent Input
            List<PropertyDescription> timeIndependentDataList = new List<PropertyDescription>();

            // Each PropertyDescription ties a property name on a domain class to the static
            // VarInfo describing it, and takes the property type from that VarInfo's value type.
            PropertyDescription tempAuxiliaryList = new PropertyDescription();
            tempAuxiliaryList.DomainClassType = typeof(Auxiliary);
            tempAuxiliaryList.PropertyName = "CropWaterStressExpansiveGrowth_SWDF2";
            tempAuxiliaryList.PropertyType = AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.ValueType.TypeForCurrentValue;
            tempAuxiliaryList.PropertyVarInfo = AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2;
            timeIndependentDataList.Add(tempAuxiliaryList);

            PropertyDescription tempExogenousList = new PropertyDescription();
            tempExogenousList.DomainClassType = typeof(Exogenous);
            tempExogenousList.PropertyName = "MeanDailyTemperature";
            tempExogenousList.PropertyType = ExogenousVarInfo.MeanDailyTemperature.ValueType.TypeForCurrentValue;
            tempExogenousList.PropertyVarInfo = ExogenousVarInfo.MeanDailyTemperature;
            timeIndependentDataList.Add(tempExogenousList);

            modellingOptions.Inputs = timeIndependentDataList;

            //Time independent Output 

            List<PropertyDescription> timeIndependentOutputDataList = new List<PropertyDescription>();

            // The outputs name the rate written to Rates and the running total written to States
            // by Estimate.
            PropertyDescription PropertyDescription0 = new PropertyDescription();
            PropertyDescription0.DomainClassType = typeof(Rates);
            PropertyDescription0.PropertyName = "PlantElongationRate";
            PropertyDescription0.PropertyType = RatesVarInfo.PlantElongationRate.ValueType.TypeForCurrentValue;
            PropertyDescription0.PropertyVarInfo = RatesVarInfo.PlantElongationRate;
            timeIndependentOutputDataList.Add(PropertyDescription0);

                       
            PropertyDescription PropertyDescription8 = new PropertyDescription();
            PropertyDescription8.DomainClassType = typeof(States);
            PropertyDescription8.PropertyName = "PlantElongation";
            PropertyDescription8.PropertyType = StatesVarInfo.PlantElongation.ValueType.TypeForCurrentValue;
            PropertyDescription8.PropertyVarInfo = StatesVarInfo.PlantElongation;
            timeIndependentOutputDataList.Add(PropertyDescription8);


            modellingOptions.Outputs = timeIndependentOutputDataList;

            List<string> list = new List<string>();
            // No associated strategies are declared; an empty list is supplied rather than null.
            modellingOptions.AssociatedStrategies = list;
            _modellingOptionsManager = new ModellingOptionsManager(modellingOptions);


            // set static/internal fields with default values ...
            // ...and do all other internal initializations
            SetStaticVarInfoObjects();
            // SetStaticVarInfoObjects and CreatePublisherData run last; neither depends on the
            // manager built above.
            CreatePublisherData();

        }

        #region IStrategyCane Members

        public string Description
        {
            get { return "Calculates the rate and amount of crop-stem extension."; }
        }

        public string URL
        {
            get { return "icone/vdms URL"; }
        }

        public string Domain
        {
            get { return "Crop"; }
        }

        public string ModelType
        {
            get { return ""; }
        }

        public bool IsContext
        {
            get { return false; }
        }

        public IList<int> TimeStep
        {
            // A new empty list is returned on every read, so changes a caller makes to it are not
            // kept.
            get 
            {
                IList<int> timeStep = new List<int>();
                return timeStep;

            }
        }

        /// <summary>
        /// Fills in descriptive publication text under fixed keys; it is rebuilt for each instance.
        /// </summary>
        void CreatePublisherData()
        {
            _publisherData = new PublisherData();
            _publisherData.Add("publication_title", "Robust simulation of sugarcane primary growth processes with advanced process-based crop modeling techniques");
            _publisherData.Add("function", "Method for simulating sugarcane phenology and stem extension using the Phenology and Extension (PhE) module based on generic crop Plan-type approach");
            _publisherData.Add("description", "The purpose of the PhE module is to simulate phenological phases and primary growth in the extension of sugarcane stalks");
        }

        public PublisherData PublisherData
        {
            get { return _publisherData; }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                return _modellingOptionsManager;
            }
        }

        /// <summary>
        /// The types follow the parameter order of Update and Estimate, which is why States appears
        /// twice: once for states and once for states1.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> result = new List<Type>();
            result.Add(typeof(Rates));
            result.Add(typeof(States));
            result.Add(typeof(Auxiliary));
            result.Add(typeof(States));
            result.Add(typeof(Exogenous));
            result.Add(typeof(RatesExternal));
            result.Add(typeof(StatesExternal));
            result.Add(typeof(CRA.AgroManagement.ActEvents));
            return result;
        }

        public double UnstressedPlantExtensionRate
        {
            // Looks the parameter up in the manager on each access. If the name is not found, an
            // exception is thrown instead of a default being returned. The unboxing cast requires
            // CurrentValue to hold a double.
            get
            {
                VarInfo varInfo = _modellingOptionsManager.GetParameterByName("UnstressedPlantExtensionRate");
                if (varInfo != null) return (double)varInfo.CurrentValue;
                throw new Exception("ModellingOptions.GetParameterByName returned null when Getting the UnstressedPlantExtensionRate VarInfo CurrentValue");
            }
            // Stores the value as given; its range is checked later by TestPreConditions, which
            // builds its conditions from the same manager entry.
            set
            {
                VarInfo varInfo = _modellingOptionsManager.GetParameterByName("UnstressedPlantExtensionRate");
                if (varInfo != null) varInfo.CurrentValue = value;
                else throw new Exception("ModellingOptions.GetParameterByName returned null when Getting the UnstressedPlantExtensionRate VarInfo CurrentValue");
            }
        }
        /// <summary>
        /// Same lookup pattern as UnstressedPlantExtensionRate, for the base temperature that
        /// Estimate subtracts from the mean temperature.
        /// </summary>
        public double BaseTemperatureForPlantExtension
        {
            get
            {
                VarInfo varInfo = _modellingOptionsManager.GetParameterByName("BaseTemperatureForPlantExtension");
                if (varInfo != null) return (double)varInfo.CurrentValue;
                throw new Exception("ModellingOptions.GetParameterByName returned null when Getting the DoubleFruitTemperatureTimeParameterVarInfo CurrentValue");
            }
            set
            {
                VarInfo varInfo = _modellingOptionsManager.GetParameterByName("BaseTemperatureForPlantExtension");
                if (varInfo != null) varInfo.CurrentValue = value;
                else throw new Exception("ModellingOptions.GetParameterByName returned null when Getting the DoubleFruitTemperatureTimeParameterVarInfo CurrentValue");
            }
        }


        /// <summary>
        /// Delegates to the manager; the static VarInfo objects set in SetStaticVarInfoObjects are
        /// not involved.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            _modellingOptionsManager.SetParametersDefaultValue();
        }

        public static VarInfo UnstressedPlantExtensionRateVarInfo
        {
            get { return _unstressedPlantExtensionRateVarInfo; }
        }

        public static VarInfo BaseTemperatureForPlantExtensionVarInfo
        {
            get { return _baseTemperatureForPlantExtensionVarInfo; }
        }

        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {

            try
            {
                // we set the modified values (passed)
                RatesVarInfo.PlantElongationRate.CurrentValue = rates.PlantElongationRate;

                StatesVarInfo.PlantElongation.CurrentValue = states1.PlantElongation;


                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions precons = new Preconditions();

                RangeBasedCondition RangeBasedCondition0 = new RangeBasedCondition(RatesVarInfo.PlantElongationRate);
                // A condition is added only when its checker supports the variable's value type;
                // otherwise that variable goes unchecked and no message is produced.
                if (RangeBasedCondition0.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.PlantElongationRate.ValueType))
                {
                    
                    conditionsCollection.AddCondition(RangeBasedCondition0);
                }


                RangeBasedCondition RangeBasedCondition1 = new RangeBasedCondition(StatesVarInfo.PlantElongation);
                if (RangeBasedCondition1.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.PlantElongation.ValueType))
                {
                    conditionsCollection.AddCondition(RangeBasedCondition1);
                }


                
                // A non-empty result is output here with saveLog true and also returned, so the
                // logging Update overload in CanegroAPI outputs it again as part of its combined
                // text.
                string postCondResult = precons.VerifyPostconditions(conditionsCollection, callID);

                if (!string.IsNullOrEmpty(postCondResult))
                {
                    precons.TestsOut(postCondResult, true, "Canegro API: Post-conditions error, method TestPostconditions: " + GetType().Name);
                }

                return postCondResult;
            }
            catch (Exception ex)
            {
                string msg = "PostCondition checking error in the CropAPI for the strategy " + GetType().Name + ".";
                throw new Exception(msg, ex);
            }

        }

        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {

            try
            {
                // we set the modified values (passed)
                AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.CurrentValue = auxiliary.CropWaterStressExpansiveGrowth_SWDF2;
                ExogenousVarInfo.MeanDailyTemperature.CurrentValue = exogenous.MeanDailyTemperature;


                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions precons = new Preconditions();

                RangeBasedCondition RangeBasedCondition1 = new RangeBasedCondition(AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2);
                if (RangeBasedCondition1.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.ValueType))
                {
                    
                    conditionsCollection.AddCondition(RangeBasedCondition1);
                }


                RangeBasedCondition RangeBasedCondition2 = new RangeBasedCondition(ExogenousVarInfo.MeanDailyTemperature);
                if (RangeBasedCondition2.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.MeanDailyTemperature.ValueType))
                {
                    conditionsCollection.AddCondition(RangeBasedCondition2);
                }


                // Parameter conditions skip the value-type check used for the inputs. They take
                // the VarInfo objects held by the manager, so they check the values the property
                // setters stored.
                RangeBasedCondition RangeBasedCondition74 = new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("UnstressedPlantExtensionRate"));
                conditionsCollection.AddCondition(RangeBasedCondition74);
                RangeBasedCondition RangeBasedCondition75 = new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("BaseTemperatureForPlantExtension"));
                conditionsCollection.AddCondition(RangeBasedCondition75);

                
                string precondResult = precons.VerifyPreconditions(conditionsCollection, callID);


                if (!string.IsNullOrEmpty(precondResult))
                {
                    precons.TestsOut(precondResult, true, "Canegro API: Pre-conditions error, method TestPreconditions: " + GetType().Name);
                }

                return precondResult;
            }
            catch (Exception ex)
            {
                string msg = "PreCondition checking error in the CropAPI for the strategy " + GetType().Name + ".";
                throw new Exception(msg, ex);
            }

        }

        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
        {
            try
            {
                // Estimate does the calculation; any exception it throws is rethrown with the
                // strategy name and the original exception's type and message in the text.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string msg = "Estimation error for the strategy " + GetType().Name + ".\nException type: " + ex.GetType().FullName + ". Exception message: " + ex.Message;
                throw new Exception(msg, ex);
            }
        }

        #endregion

        /// <summary>
        /// Reads the two parameters through the manager-backed properties, so a missing parameter
        /// throws here. states is only read, and states1 receives the new total.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary,
                                       States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
        {
            // Mean temperatures at or below the base give zero, never a negative rate. The
            // expression is evaluated left to right in double arithmetic, so the 24 and 10 scale
            // the result without integer truncation. Example: stress factor 1, rate 0.176, mean
            // temperature 20 and base 10 give 1 × 0.176 × 10 × 24 / 10 = 4.224.
            rates.PlantElongationRate =
                auxiliary.CropWaterStressExpansiveGrowth_SWDF2 * UnstressedPlantExtensionRate * Math.Max(0, exogenous.MeanDailyTemperature - BaseTemperatureForPlantExtension) * 24 / 10;
            // The rate is added once per call, so PlantElongation accumulates over steps; with a
            // stress factor of 0 the state carries over unchanged.
            states1.PlantElongation =
                states.PlantElongation + rates.PlantElongationRate;
        }
    }
}
