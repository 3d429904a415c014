/*
 * Computes, for one leaf, a maximum area from a linear function of its leaf number, a current area
 * from its length and width, and whether it may keep growing. The constructor builds the
 * parameter, input and output descriptors and hands them to a ModellingOptionsManager. The typed
 * parameter properties then read and write values through that manager by name. Update wraps
 * Estimate, which reads auxiliary and states1 and writes LeafAreaMax, LeafArea and
 * CanTheLeafFurtherExpand. TestPreConditions and TestPostConditions copy each leaf of the selected
 * tiller into shared static descriptors and build range checks from them.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;

#endregion

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{
	/// <summary>
	/// Keeps no per-leaf state of its own: every value Estimate uses arrives through its arguments
	/// or through the parameter manager, so one instance can serve any leaf.
	/// </summary>
	public class LeafArea : IStrategyCane
	{	
		#region IStrategy Members

		public string Description
		{
			get { return "Module to calculate the leaf area index by developed leaves."; }
		}
		public string URL
        {
            get { return ""; }
		}
		public string Domain
        {
            get { return "canegro"; }
		}

        public string ModelType
        {
            get { return ""; }
        }

		public bool IsContext 
        {
            get { return false; }
		}

		/// <summary>
		/// A new empty list is built on every read, so each caller gets its own instance and
		/// changing it affects nothing stored here.
		/// </summary>
		public IList<int> TimeStep 
        {
            get 
            {
                IList<int> result = new List<int>();
                return result; 
            }
        }
		
        
        #endregion

		#region IAnnotatable Members
		
		/// <summary>
		/// Filled once at the end of the constructor and exposed read-only.
		/// </summary>
		private PublisherData publisherData;
		public PublisherData PublisherData
		{
			get { return this.publisherData; }
		}

		#endregion
		
		#region Strategy's Options

		//All the strategy's parameters must be statically defined, and initialized in the constructor 
        #region Parameters

        private static VarInfo _maximumNumberOfExpandingLeavesVarInfo = new VarInfo();
        /// <summary>
        /// These static descriptors are shared by every instance, and each constructor call writes
        /// the same values into them again. They are separate objects from the ones placed in
        /// parList, so setting a parameter through the manager does not change them.
        /// </summary>
        private static VarInfo _leafIDAboveWhichLeafAreaIsLimitedVarInfo = new VarInfo();
        private static VarInfo _maxLeafArea1VarInfo = new VarInfo();
        private static VarInfo _maxLeafArea2VarInfo = new VarInfo();
        private static VarInfo _maxLeafArea3VarInfo = new VarInfo();
        private static VarInfo _maximumLeafAreaVarInfo = new VarInfo();

        #endregion

        /// <summary>
        /// Owns the parameter list built in the constructor; every typed parameter property and the
        /// parameter checks in TestPreConditions look values up in it by name.
        /// </summary>
        private ModellingOptionsManager _modellingOptionsManager;
        public ModellingOptionsManager ModellingOptionsManager
		{
			get{ return _modellingOptionsManager;}
		}
		
		/// <summary>
		/// Order matters here: the parameters, inputs, outputs and associated strategies must all
		/// be stored on opt before the manager is created from it.
		/// </summary>
		public LeafArea()
        {
            //Definition of the parameters and inputs specific to this module, the other are automatically recovered from
            //the already existent states, auxiliary etc. declared in the class Default
            ModellingOptions opt = new ModellingOptions();

            // Every entry gets Id 0; the typed properties find parameters by Name, so the Name
            // strings must match those used in the lookups exactly.
            List<VarInfo> parList = new List<VarInfo>();

            #region parList

            // MinValue and MaxValue give the range that TestPreConditions checks against through a
            // RangeBasedCondition built on this descriptor.
            VarInfo par0 = new VarInfo();
            par0.DefaultValue = 5.0;
            par0.Description = "Maximum number of leaves with expanding area (Plant und Dünger 2000)";
            par0.Id = 0;
            par0.MaxValue = 40;
            par0.MinValue = 0;
            par0.Name = "MaximumNumberOfExpandingLeaves";
            par0.Size = 1;
            par0.Units = "-";
            par0.URL = "";
            par0.VarType = VarInfo.Type.Parameter;
            par0.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");
            parList.Add(par0);


            // Estimate compares LeafID with this value twice: once to clamp the leaf number used
            // in the linear formula, and once to decide whether the absolute cap applies.
            VarInfo par1 = new VarInfo();
            par1.DefaultValue = 15;
            par1.Description = "For LeafID above this value area is linear (Plant und Dünger 2000)";
            par1.Id = 0;
            par1.MaxValue = 40;
            par1.MinValue = 0;
            par1.Name = "LeafIDAboveWhichLeafAreaIsLimited";
            par1.Size = 1;
            par1.Units = "-";
            par1.URL = "";
            par1.VarType = VarInfo.Type.Parameter;
            par1.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");
            parList.Add(par1);


            // Estimate does not read this coefficient; the area formula uses only MaxLeafArea2 and
            // MaxLeafArea3.
            VarInfo par2 = new VarInfo();
            par2.DefaultValue = 0;
            par2.Description = "Maximum Area Parameter from linear regression, first value (Plant und Dünger 2000).";
            par2.Id = 0;
            par2.MaxValue = 10;
            par2.MinValue = -10;
            par2.Name = "MaxLeafArea1";
            par2.Size = 1;
            par2.Units = "-";
            par2.URL = "";
            par2.VarType = VarInfo.Type.Parameter;
            par2.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
            parList.Add(par2);


            // Slope of the maximum-area line. With the defaults, leaf 10 gives -20.8 + 27.2 * 10 =
            // 251.2.
            VarInfo par3 = new VarInfo();
            par3.DefaultValue = 27.2;
            par3.Description = "Maximum Area Parameter from linear regression, first value (Plant und Dünger 2000).";
            par3.Id = 0;
            par3.MaxValue = 100;
            par3.MinValue = -10;
            par3.Name = "MaxLeafArea2";
            par3.Size = 1;
            par3.Units = "-";
            par3.URL = "";
            par3.VarType = VarInfo.Type.Parameter;
            par3.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
            parList.Add(par3);

            // Intercept of the maximum-area line. It is added to the slope times the clamped leaf
            // number.
            VarInfo par4 = new VarInfo();
            par4.DefaultValue = -20.8;
            par4.Description = "Maximum Area Parameter from linear regression, first value (Plant und Dünger 2000).";
            par4.Id = 0;
            par4.MaxValue = 100;
            par4.MinValue = -50;
            par4.Name = "MaxLeafArea3";
            par4.Size = 1;
            par4.Units = "-";
            par4.URL = "";
            par4.VarType = VarInfo.Type.Parameter;
            par4.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
            parList.Add(par4);

            // Upper bound for LeafAreaMax, applied only to leaves whose LeafID is above
            // LeafIDAboveWhichLeafAreaIsLimited.
            VarInfo par5 = new VarInfo();
            par5.DefaultValue = 360;
            par5.Description = "Maximum Area of an expanded leaf.(Sam Rivers)";
            par5.Id = 0;
            par5.MaxValue = 650;
            par5.MinValue = 50;
            par5.Name = "MaximumLeafArea";
            par5.Size = 1;
            par5.Units = "cm2";
            par5.URL = "";
            par5.VarType = VarInfo.Type.Parameter;
            par5.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
            parList.Add(par5);

            #endregion

            opt.Parameters = parList;


            // Declares which state and auxiliary properties the strategy reads; each entry ties a
            // domain class and property name to its shared VarInfo descriptor.
            List<PropertyDescription> inputList = new List<PropertyDescription>();
            #region inputList
            
            PropertyDescription input0 = new PropertyDescription();

            input0.DomainClassType = typeof(States);
            input0.PropertyName = "LeafLength";
            input0.PropertyType = StatesVarInfo.LeafLength.ValueType.TypeForCurrentValue;
            input0.PropertyVarInfo = StatesVarInfo.LeafLength;

            inputList.Add(input0);


            PropertyDescription input1 = new PropertyDescription();

            input1.DomainClassType = typeof(States);
            input1.PropertyName = "LeafWidth";
            input1.PropertyType = StatesVarInfo.LeafWidth.ValueType.TypeForCurrentValue;
            input1.PropertyVarInfo = StatesVarInfo.LeafWidth;


            inputList.Add(input1);


            PropertyDescription input2 = new PropertyDescription();

            input2.DomainClassType = typeof(States);
            input2.PropertyName = "MaxLeafLength";
            input2.PropertyType = StatesVarInfo.MaxLeafLength.ValueType.TypeForCurrentValue;
            input2.PropertyVarInfo = StatesVarInfo.MaxLeafLength;


            inputList.Add(input2);


            PropertyDescription input3 = new PropertyDescription();

            input3.DomainClassType = typeof(Auxiliary);
            input3.PropertyName = "LeafID";
            input3.PropertyType = AuxiliaryVarInfo.LeafID.ValueType.TypeForCurrentValue;
            input3.PropertyVarInfo = AuxiliaryVarInfo.LeafID;

            inputList.Add(input3);


            #endregion


            opt.Inputs = inputList;


            // Declares the two States properties Estimate writes. CanTheLeafFurtherExpand, which
            // Estimate also writes, goes to Auxiliary and is not listed here.
            List<PropertyDescription> outputList = new List<PropertyDescription>();
			
			#region outputList
			
            PropertyDescription output0 = new PropertyDescription();
        
            output0.DomainClassType = typeof(States);
            output0.PropertyName = "LeafAreaMax";
            output0.PropertyType = StatesVarInfo.LeafAreaMax.ValueType.TypeForCurrentValue;
            output0.PropertyVarInfo = StatesVarInfo.LeafAreaMax;
            
            outputList.Add(output0);

			
            PropertyDescription output1 = new PropertyDescription();
        
            output1.DomainClassType = typeof(States);
            output1.PropertyName = "LeafArea";
            output1.PropertyType = StatesVarInfo.LeafArea.ValueType.TypeForCurrentValue;
            output1.PropertyVarInfo = StatesVarInfo.LeafArea;
            
			outputList.Add(output1);
			
			#endregion
			
			
			
			opt.Outputs = outputList;
			
			// An empty list places no ordering constraint on this strategy relative to others.
			List<string> strategyPriority = new List<string>();
			//if this strategy needs to run after any other strategy list them with their IDs
			opt.AssociatedStrategies = strategyPriority;
			
			_modellingOptionsManager = new ModellingOptionsManager(opt);
		
			//Initialize parameters with default values
			MaximumNumberOfExpandingLeavesVarInfo.Name = "MaximumNumberOfExpandingLeaves";
			// This repeats the parList values on the static descriptor objects, so any change to a
			// default or range must be made in both places to keep them consistent.
			MaximumNumberOfExpandingLeavesVarInfo.Description = "Maximum number of leaves with expanding area (Plant und Dünger 2000)";
			MaximumNumberOfExpandingLeavesVarInfo.MaxValue = 40;
			MaximumNumberOfExpandingLeavesVarInfo.MinValue = 0;
			MaximumNumberOfExpandingLeavesVarInfo.DefaultValue = 5;
			MaximumNumberOfExpandingLeavesVarInfo.Units = "-";
			MaximumNumberOfExpandingLeavesVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.Name = "LeafIDAboveWhichLeafAreaIsLimited";
			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.Description = "For LeafID above this value area is linear (Plant und Dünger 2000)";
			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.MaxValue = 40;
			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.MinValue = 0;
			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.DefaultValue = 15;
			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.Units = "-";
			LeafIDAboveWhichLeafAreaIsLimitedVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			MaxLeafArea1VarInfo.Name = "MaxLeafArea1";
			MaxLeafArea1VarInfo.Description = "Maximum Area Parameter from linear regression, first value (Plant und Dünger 2000).";
			MaxLeafArea1VarInfo.MaxValue = 10;
			MaxLeafArea1VarInfo.MinValue = -10;
			MaxLeafArea1VarInfo.DefaultValue = 0;
			MaxLeafArea1VarInfo.Units = "-";
			MaxLeafArea1VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			MaxLeafArea2VarInfo.Name = "MaxLeafArea2";
			MaxLeafArea2VarInfo.Description = "Maximum Area Parameter from linear regression, first value (Plant und Dünger 2000).";
			MaxLeafArea2VarInfo.MaxValue = 100;
			MaxLeafArea2VarInfo.MinValue = -10;
			MaxLeafArea2VarInfo.DefaultValue = 27.2;
			MaxLeafArea2VarInfo.Units = "-";
			MaxLeafArea2VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			
			MaxLeafArea3VarInfo.Name = "MaxLeafArea3";
			MaxLeafArea3VarInfo.Description = "Maximum Area Parameter from linear regression, first value (Plant und Dünger 2000).";
			MaxLeafArea3VarInfo.MaxValue = 100;
			MaxLeafArea3VarInfo.MinValue = -50;
			MaxLeafArea3VarInfo.DefaultValue = -20.8;
			MaxLeafArea3VarInfo.Units = "-";
			MaxLeafArea3VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			MaximumLeafAreaVarInfo.Name = "MaximumLeafArea";
			MaximumLeafAreaVarInfo.Description = "Maximum Area of an expanded leaf.(Sam Rivers)";
			MaximumLeafAreaVarInfo.MaxValue = 650;
			MaximumLeafAreaVarInfo.MinValue = 50;
			MaximumLeafAreaVarInfo.DefaultValue = 360;
			MaximumLeafAreaVarInfo.Units = "cm2";
			MaximumLeafAreaVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			
			//Information about the component's author, support and so on
            publisherData = new PublisherData();
            publisherData.Add("Creator", "Sam Rivers");
            publisherData.Add("Date", "");
            publisherData.Add("Publisher", "Example University");
        }
		
		#endregion		
		
		#region Helper Methods
		//Use this region to define helper methods that your strategy will use
		
		//This method returns a description of the module's inner time domain classes
		
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			// The entries follow the parameter order of Update and Estimate, which is why States
			// appears both second and fourth.
			List<Type> result=new List<Type>();
			result.Add(typeof(Rates));
			result.Add(typeof(States));
			result.Add(typeof(Auxiliary));
			result.Add(typeof(States));
			result.Add(typeof(Exogenous));
			result.Add(typeof(RatesExternal));
			result.Add(typeof(StatesExternal));
			result.Add(typeof(ActEvents));
			return result;
		}
		
		

        #region Parameters management

        #region Properties

        public int MaximumNumberOfExpandingLeaves
        {
            get 
            {
                // The value is looked up in the manager on every access rather than cached, so a
                // value set through the setter or reset by SetParametersDefaultValue is seen at
                // once.
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaximumNumberOfExpandingLeaves");
                if (par != null)
                    return (int)par.CurrentValue; 
                else
                    throw new Exception("MaximumNumberOfExpandingLeaves parameter not found.");
            }
            // Writes straight into the manager's VarInfo; the static
            // MaximumNumberOfExpandingLeavesVarInfo is not affected.
            set 
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaximumNumberOfExpandingLeaves");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("MaximumNumberOfExpandingLeaves parameter not found.");
            }
        } 
        public int LeafIDAboveWhichLeafAreaIsLimited
        {
            get 
            {
                // A null result means the manager holds no parameter with this name, and the
                // getter throws rather than returning a default.
                VarInfo par = _modellingOptionsManager.GetParameterByName("LeafIDAboveWhichLeafAreaIsLimited");
                if (par != null)
                    return (int)par.CurrentValue; 
                else
                    throw new Exception("LeafIDAboveWhichLeafAreaIsLimited parameter not found.");
            }
            set
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("LeafIDAboveWhichLeafAreaIsLimited");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("LeafIDAboveWhichLeafAreaIsLimited parameter not found.");
            }
        }
        public double MaxLeafArea1
        {
            get 
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaxLeafArea1");
                if (par != null)
                    return (double)par.CurrentValue; 
                else
                    throw new Exception("MaxLeafArea1 parameter not found.");
            }
            set
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaxLeafArea1");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("MaxLeafArea1 parameter not found.");
            }
        }
        public double MaxLeafArea2
        {
            get 
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaxLeafArea2");
                if (par != null)
                    return (double)par.CurrentValue;
                else
                    throw new Exception("MaxLeafArea2 parameter not found.");
            }
            set
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaxLeafArea2");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("MaxLeafArea2 parameter not found.");
            }
        }
        public double MaxLeafArea3
        {
            get 
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaxLeafArea3");
                if (par != null)
                    return (double)par.CurrentValue; 
                else
                    throw new Exception("MaxLeafArea3 parameter not found.");
            }
            set
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaxLeafArea3");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("MaxLeafArea3 parameter not found.");
            }
        }
        public double MaximumLeafArea
        {
            get 
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaximumLeafArea");
                if (par != null)
                    return (double)par.CurrentValue; 
                else
                    throw new Exception("MaxLeafArea3 parameter not found.");
            }
            set
            {
                VarInfo par = _modellingOptionsManager.GetParameterByName("MaximumLeafArea");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("MaxLeafArea3 parameter not found.");
            }
        } 

        #endregion

        /// <summary>
        /// Delegates the reset to the manager, which holds the parameter descriptors from parList.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            _modellingOptionsManager.SetParametersDefaultValue();
        }

        #region VarInfo

        /// <summary>
        /// Exposes the shared static descriptor filled in by the constructor; until the first
        /// instance is created, it holds only a freshly constructed VarInfo.
        /// </summary>
        public static VarInfo MaximumNumberOfExpandingLeavesVarInfo
        {
            get { return _maximumNumberOfExpandingLeavesVarInfo; }
        }   
        public static VarInfo LeafIDAboveWhichLeafAreaIsLimitedVarInfo
        {
            get { return _leafIDAboveWhichLeafAreaIsLimitedVarInfo; }
        }   
        public static VarInfo MaxLeafArea1VarInfo
        {
            get { return _maxLeafArea1VarInfo; }
        }   
        public static VarInfo MaxLeafArea2VarInfo
        {
            get { return _maxLeafArea2VarInfo; }
        }   
        public static VarInfo MaxLeafArea3VarInfo
        {
            get { return _maxLeafArea3VarInfo; }
        }   
        public static VarInfo MaximumLeafAreaVarInfo
        {
            get { return _maximumLeafAreaVarInfo; }
        }

        #endregion

        #endregion

		#region Test Conditions
		/// <summary>
		/// Checks every leaf of the current tiller, not only the leaf just computed. It returns an
		/// empty or null string when no condition fails, and otherwise the verifier's message.
		/// </summary>
		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
            try
            {
                //Test post-conditions post-conditions on public writable variables
                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions preC = new Preconditions();
                #region leafStates List

                // TillerID is 1-based: tiller 1 is at index 0. A TillerID of 0 or one above the
                // tiller count makes the indexer throw, and the catch below wraps that failure.
                for (int i = 0; i < states.TillerStates[auxiliary.TillerID - 1].LeafStates.Count; i++)
                {
                    // The leaf's values are copied into the process-wide static descriptors before
                    // a condition is built on them. Each iteration overwrites the values left by
                    // the previous leaf.
                    StatesVarInfo.LeafAreaMax.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[i].LeafAreaMax;
                    StatesVarInfo.LeafArea.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[i].LeafArea;


                    // The condition is added only when it supports the descriptor's value type;
                    // otherwise that value is not checked.
                    RangeBasedCondition condition_LeafAreaMax = new RangeBasedCondition(StatesVarInfo.LeafAreaMax);
                    if (condition_LeafAreaMax.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LeafAreaMax.ValueType))
                    {
                        conditionsCollection.AddCondition(condition_LeafAreaMax);
                    }

                    RangeBasedCondition condition_LeafArea = new RangeBasedCondition(StatesVarInfo.LeafArea);
                    if (condition_LeafArea.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LeafArea.ValueType))
                    {
                        conditionsCollection.AddCondition(condition_LeafArea);
                    }

                }
                #endregion

                // Violations are reported through TestsOut, and the message is also returned to
                // the caller.
                string testResult = preC.VerifyPostconditions(conditionsCollection, callID);

                if (!string.IsNullOrEmpty(testResult))
                    preC.TestsOut(testResult, true, "POST-CONDITIONS VIOLATED in " + GetType().Name);
                return testResult;

            }
            catch (Exception ex)
            {
                // Any failure, including an index error from the tiller lookup, is rethrown with
                // the component name and the original kept as the inner exception.
                string message = "Error evaluating conditions in " + GetType().Name + ": post-conditions could not be evaluated.";
                throw new Exception(message, ex);
            }
		}
		
		/// <summary>
		/// Same pattern as TestPostConditions, but over the four inputs per leaf plus the six
		/// parameter ranges.
		/// </summary>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
            try
            {
                //Test pre-conditions on public readable variables
                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions preC = new Preconditions();

                #region leafStates List
                // The same index i is used for LeafStates and LeafAuxiliary, so the selected
                // tiller's LeafAuxiliary list must have at least as many entries as its LeafStates
                // list.
                for (int i = 0; i < states.TillerStates[auxiliary.TillerID - 1].LeafStates.Count; i++)
                {
                    StatesVarInfo.LeafLength.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[i].LeafLength;
                    StatesVarInfo.LeafWidth.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[i].LeafWidth;
                    StatesVarInfo.MaxLeafLength.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].LeafStates[i].MaxLeafLength;
                    // LeafID comes from the per-tiller auxiliary list rather than from
                    // auxiliary.LeafID, which is the value Estimate itself reads.
                    AuxiliaryVarInfo.LeafID.CurrentValue = auxiliary.TillerAuxiliary[auxiliary.TillerID - 1].LeafAuxiliary[i].LeafID;


            
                    RangeBasedCondition condition_LeafLength = new RangeBasedCondition(StatesVarInfo.LeafLength);
                    if (condition_LeafLength.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LeafLength.ValueType))
                    {
                        conditionsCollection.AddCondition(condition_LeafLength);
                    }
                    
                    RangeBasedCondition condition_LeafWidth = new RangeBasedCondition(StatesVarInfo.LeafWidth);
                    if (condition_LeafWidth.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LeafWidth.ValueType))
                    {
                        conditionsCollection.AddCondition(condition_LeafWidth);
                    }
                    
                    RangeBasedCondition condition_MaxLeafLength = new RangeBasedCondition(StatesVarInfo.MaxLeafLength);
                    if (condition_MaxLeafLength.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.MaxLeafLength.ValueType))
                    {
                        conditionsCollection.AddCondition(condition_MaxLeafLength);
                    }

                    RangeBasedCondition condition_LeafID = new RangeBasedCondition(AuxiliaryVarInfo.LeafID);
                    if (condition_LeafID.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.LeafID.ValueType))
                    {
                        conditionsCollection.AddCondition(condition_LeafID);
                    }

                }
                #endregion
                // The parameter ranges are added once per call, after the per-leaf loop, using the
                // manager's current values rather than the static descriptors.
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("MaximumNumberOfExpandingLeaves")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("LeafIDAboveWhichLeafAreaIsLimited")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("MaxLeafArea1")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("MaxLeafArea2")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("MaxLeafArea3")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("MaximumLeafArea")));

                // An empty or null result means every condition passed.
                string testResult = preC.VerifyPreconditions(conditionsCollection, callID);

                if (!string.IsNullOrEmpty(testResult))
                    preC.TestsOut(testResult, true, "PRE-CONDITIONS VIOLATED in " + GetType().Name);
                return testResult;
            }
            catch (Exception ex)
            {
                string message = "Error evaluating conditions in " + GetType().Name + ": pre-conditions could not be evaluated.";
                throw new Exception(message, ex);
            }
		}
		
		#endregion
		#endregion
		
		
     	#region IStrategyCane Members
		
	// Strategy update exception handling
	// Calls Estimate()
	
		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{

			// The only purpose of this wrapper is exception handling: the message gets the
			// component name and the original exception's full type name, and the original stays
			// as the inner exception.
			try
			{
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			}
			catch (Exception E)
			{
				string msg="In component "+GetType().Name+": ("+E.GetType().FullName+")"+E.Message;
				throw new Exception(msg, E);
			}
		}
		
		
	// Strategy custom logic. 
	// All strategy's parameters are accessible through their properties
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            #region Code

            //Calculate the maximum leaf area
            double newLeafID = auxiliary.LeafID;
            // The leaf number used in the formula is clamped to the threshold. With the defaults,
            // leaf 20 is treated as leaf 15, giving -20.8 + 27.2 * 15 = 387.2.
            if (auxiliary.LeafID > LeafIDAboveWhichLeafAreaIsLimited)
            {
                newLeafID = LeafIDAboveWhichLeafAreaIsLimited;
            }

            // States is written through states1, the fourth argument. The same object is read for
            // the leaf dimensions below.
            states1.LeafAreaMax = MaxLeafArea3 + MaxLeafArea2 * newLeafID;

            // The strict comparison means the cap applies only above the threshold. With the
            // defaults, leaf 20 is capped from 387.2 to 360, while leaf 15 keeps 387.2.
            if (auxiliary.LeafID > LeafIDAboveWhichLeafAreaIsLimited)
            {
                if (states1.LeafAreaMax > MaximumLeafArea)
                {
                    states1.LeafAreaMax = MaximumLeafArea;
                }
            }

            #region Leaf area calculations (ORIGINAL)
            //Calculate the leaf area

            double leafArea, leafAreaPartial;
            // The leaf is treated as a triangle up to half its maximum length, and as a strip of
            // constant width beyond that. The two branches agree at exactly half length: for
            // MaxLeafLength 100 and width 4, both give 100 at length 50.
            if (states1.LeafLength >= states1.MaxLeafLength / 2)
            {
                // Triangle part, equal to MaxLeafLength * LeafWidth / 4, plus the strip beyond
                // half length. For MaxLeafLength 100, width 4 and length 70, this gives 100 + (70
                // - 50) * 4 = 180.
                leafArea = states1.MaxLeafLength * 0.5 * states1.LeafWidth / 2;
                leafAreaPartial = (states1.LeafLength - states1.MaxLeafLength / 2) * states1.LeafWidth;
                states1.LeafArea = leafAreaPartial + leafArea;
            }
            else
            {
                // A leaf shorter than half its maximum length is a triangle. For length 40 and
                // width 4, the area is 40 * 4 / 2 = 80.
                states1.LeafArea = states1.LeafLength * states1.LeafWidth / 2;
            }
            //Check if the leaf can expand:
            bool canTheLeafFurtherExpand = true;
            // Reaching the maximum both clamps the area and stops expansion, so LeafArea never
            // ends above LeafAreaMax.
            if (states1.LeafArea >= states1.LeafAreaMax)
            {
                states1.LeafArea = states1.LeafAreaMax;
                canTheLeafFurtherExpand = false;
            }
            // Expansion also stops once this leaf is at least MaximumNumberOfExpandingLeaves
            // behind the newest leaf. With 12 leaves and the default of 5, leaf 7 (12 - 7 = 5)
            // stops, while leaf 8 (difference 4) may still grow.
            if ((states1.TotalNumOfLeaves - auxiliary.LeafID) >= MaximumNumberOfExpandingLeaves)
            {
                canTheLeafFurtherExpand = false;
            }
            // The flag goes to auxiliary, not to states1. It is false if either the area test or
            // the leaf-count test failed.
            auxiliary.CanTheLeafFurtherExpand = canTheLeafFurtherExpand;
            #endregion

            #endregion
        }
		#endregion
	}
}
