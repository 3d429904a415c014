using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using System;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
    public partial class RootGrowthC: IStrategyCane
    {
        /// <summary>
        /// Creates the strategy RootGrowthC with its modelling options and publisher data
        /// </summary>
        public RootGrowthC()
        {
            // Field initializers run before this body, so the sub-strategy instances that
            // CreateModellingOptions refers to already exist. The options must be built before the
            // manager that wraps them.
            ModellingOptions modellingOptionsInstance = CreateModellingOptions();
            this.modellingOptionsManager = new ModellingOptionsManager(modellingOptionsInstance);
            CreatePublisherData();
        }

        /// <summary>
        /// PublisherData for the strategy RootGrowthC
        /// </summary>
        private PublisherData publisherData;
        /// <summary>
        /// Gets the description for the Strategy RootGrowthC
        /// </summary>
        public string Description { get { return "Defines root depth, length and density"; } }
        /// <summary>
        /// Gets the URL of the reference documentation for the strategy RootGrowthC
        /// </summary>
        public string URL { get { return ""; } }
        /// <summary>
        /// Gets the computational domain of the strategy RootGrowthC
        /// </summary>
        public string Domain { get { return "canegro"; } }
        
        public string ModelType { get { return "";} }

		/// <summary>
		/// Gets if the strategy RootGrowthC is a context strategy.
		/// </summary>
		public bool IsContext  {  get{return false;}}

		/// <summary>
		/// A new empty list is returned on every read, so changes made by a caller are not kept.
		/// </summary>
		public IList<int> TimeStep
		{
		    get
		    {
		        IList<int> val = new List<int>();
		        return val;
		    }
		}
        
        /// <summary>
        /// Packs the PublisherData for the Strategy RootGrowthC
        /// </summary>
        private void CreatePublisherData()
        {
        	this.publisherData = new PublisherData()
	            {
{"affiliation","Example Institute"},
{"creator","J. Doe"},
{"name","R. Roe"}
	            };
                    
        }
        /// <summary>
        /// Gets the publisherData for the Strategy RootGrowthC
        /// </summary>
        public PublisherData PublisherData { get { return this.publisherData; } }
        
        private ModellingOptionsManager modellingOptionsManager;
        /// <summary>
        /// Gets a ModellingOptionsManager  for the Strategy RootGrowthC
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get { return this.modellingOptionsManager; } }
        
        /// <summary>
        /// Creates the ModellingOptions for this strategy.
        /// </summary>
        private ModellingOptions CreateModellingOptions()
        {
            ModellingOptions modellingOptions = new ModellingOptions();
            
            #region Parameters
            
            // Each parameter is bound by name to the sub-strategy that owns it.
            // RootLengthDensityCoefficient contributes no parameter here.
            List<VarInfo> parameters = new List<VarInfo>();
            
            // Add parameters for the StrategyType RootDepth
            VarInfo RootDepthIncreasePerGrowingDegreeDayCVarInfo = new CompositeStrategyVarInfo(_RootDepth,"RootDepthIncreasePerGrowingDegreeDay");
            parameters.Add(RootDepthIncreasePerGrowingDegreeDayCVarInfo);
            VarInfo BaseTemperatureForRootExtensionCVarInfo = new CompositeStrategyVarInfo(_RootDepth,"BaseTemperatureForRootExtension");
            parameters.Add(BaseTemperatureForRootExtensionCVarInfo);
            VarInfo CutOffTemperatureForRootExtensionCVarInfo = new CompositeStrategyVarInfo(_RootDepth,"CutOffTemperatureForRootExtension");
            parameters.Add(CutOffTemperatureForRootExtensionCVarInfo);
            // Add parameters for the StrategyType RootLengthDensity
            VarInfo MaxRootLengthDensityCVarInfo = new CompositeStrategyVarInfo(_RootLengthDensity,"MaxRootLengthDensity");
            parameters.Add(MaxRootLengthDensityCVarInfo);
            VarInfo MinRootLengthDensityCVarInfo = new CompositeStrategyVarInfo(_RootLengthDensity,"MinRootLengthDensity");
            parameters.Add(MinRootLengthDensityCVarInfo);
            
            modellingOptions.Parameters = parameters;
            
            #endregion Parameters
            
            #region Inputs
            // The list stays empty because all values come through the domain classes passed to
            // Update.
            List<PropertyDescription> inputs = new List<PropertyDescription>();
            modellingOptions.Inputs = inputs;
            #endregion Inputs
            
            #region IMIState & Carryover
            List<PropertyDescription> outputs = new List<PropertyDescription>();
            
            
            // RootMassBalanceCoefficient is the only output the composite declares itself. Other
            // outputs belong to the sub-strategies.
            outputs.Add(new PropertyDescription()
            {
            	DomainClassType = typeof(Auxiliary),
            	PropertyName = "RootMassBalanceCoefficient",
            	PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.RootMassBalanceCoefficient.ValueType.TypeForCurrentValue,
            	PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.RootMassBalanceCoefficient 
            });
            modellingOptions.Outputs = outputs;
            #endregion IMIState & Carryover
            
            #region AssociatedStrategies
            List<string> associatedStrategies = new List<string>();
            
            // These full type names must match the three sub-strategy fields.
            associatedStrategies.Add(typeof(JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootDepth).FullName);
            associatedStrategies.Add(typeof(JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensityCoefficient).FullName);
            associatedStrategies.Add(typeof(JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensity).FullName);
            modellingOptions.AssociatedStrategies = associatedStrategies;
            #endregion AssociatedStrategies
            
            return modellingOptions;
        }
        
        /// <summary>
        /// Gets the domain class types for this strategy
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // States is listed twice, once for the current states and once for the carryover
            // states. The list follows the parameter order of Update.
            List<System.Type> classes = new List<System.Type>();
            
            // Types for rates
            classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
            // Types for states
            classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            // Types for auxiliaries
            classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
            // Types for carryover
            classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            // Types for exogenous data
			classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
            // Types for external rates and states
            classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
            classes.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
            // Types for management events
            classes.Add(typeof(CRA.AgroManagement.ActEvents));
            
            return classes;
        }
    }
}
