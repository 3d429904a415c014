/*
 * Advances sugarcane stalk height by one step and derives a total height that adds the vertical
 * projection of the highest total expanded leaf. The constructor registers two parameters, two
 * inputs and two outputs with a ModellingOptionsManager. That manager then holds the live
 * parameter values read by the FractionOfPlantElongationAttributableToStalkElongation and
 * LeafAngle properties. Update delegates to Estimate, which reads stalk height from states and
 * rates and writes both heights into states1. TestPreConditions and TestPostConditions range-check
 * inputs, parameters and per-tiller outputs through the framework's condition reactor, writing
 * each value into the shared static StatesVarInfo and RatesVarInfo descriptors before building a
 * condition on it.
 */
#pragma warning disable 1591

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Collections;
	using EC.DORDALIA.MARS.ModelLayer.Core;
	using EC.DORDALIA.MARS.MetadataTypes;
	using EC.DORDALIA.MARS.ModelLayer.Strategy;



	using JALDALIN.Cassandra.CaneML.Interfaces;
	using CRA.AgroManagement;





	
	/// <summary>
	/// Description : Estimation of the stalk and the stick (total) height
	/// </summary>
	public class StalkHeight 
   :	IStrategyCane, EC.DORDALIA.MARS.ModelLayer.Strategy.IStrategy, EC.DORDALIA.MARS.MetadataTypes.IAnnotatable

   {
   /// <summary>
	/// Description: Estimation of the stalk and the stick (total) height
	/// </summary>
	public StalkHeight()
	{
					// The VarInfo objects added to Parameters below become the ones the manager
					// looks up by name, so a name that differs here from the one used in the
					// property getters makes those getters throw.
					ModellingOptions modOps = new ModellingOptions();
			
			List<VarInfo> listVarInfo = new List<VarInfo>();
			VarInfo varInfo;
			
					// Fraction parameter: default 0.16, bounded to [0, 1]. Id is 0 for both
					// parameters, so they are told apart only by Name.
					varInfo = new VarInfo(); 
	varInfo.DefaultValue = 0.16; 
	varInfo.Description = "FractionOfPlantElongationAttributableToStalkElongation"; 
	varInfo.Id = 0; 
	varInfo.MaxValue = 1; 
	varInfo.MinValue = 0; 
	varInfo.Name = "FractionOfPlantElongationAttributableToStalkElongation"; 
	varInfo.Size = 1; 
	varInfo.Units = "m2.dim-2"; 
	varInfo.URL = ""; 
	varInfo.VarType = VarInfo.Type.Parameter; 
	varInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double"); 
		listVarInfo.Add(varInfo); 
					// Leaf angle parameter in degrees, default 30.20, bounded to [0, 90]; Estimate
					// converts it to radians before taking the cosine.
					varInfo = new VarInfo(); 
	varInfo.DefaultValue = 30.20; 
	varInfo.Description = "LeafAngle"; 
	varInfo.Id = 0; 
	varInfo.MaxValue = 90; 
	varInfo.MinValue = 0; 
	varInfo.Name = "LeafAngle"; 
	varInfo.Size = 1; 
	varInfo.Units = "degree"; 
	varInfo.URL = ""; 
	varInfo.VarType = VarInfo.Type.Parameter; 
	varInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double"); 
		listVarInfo.Add(varInfo);		
		modOps.Parameters = listVarInfo;		
		// Inputs
		List<PropertyDescription> listIn = new List<PropertyDescription>(); 
		
				{
			// Each input or output is described by the domain class that owns it, the property
			// name and the framework's shared VarInfo, whose value type supplies the property
			// type.
			PropertyDescription propertyDescription = new PropertyDescription();
			
			propertyDescription.DomainClassType = typeof(Rates);
			
					propertyDescription.PropertyName = "PlantElongationRate";
		
		propertyDescription.PropertyType = RatesVarInfo.PlantElongationRate.ValueType.TypeForCurrentValue;
		propertyDescription.PropertyVarInfo = RatesVarInfo.PlantElongationRate; 
							listIn.Add(propertyDescription);
		}

				{
			PropertyDescription propertyDescription = new PropertyDescription();
			
			propertyDescription.DomainClassType = typeof(States);
			
					propertyDescription.PropertyName = "LengthOfHighestTotalExpandedLeaf";
		
		propertyDescription.PropertyType = StatesVarInfo.LengthOfHighestTotalExpandedLeaf.ValueType.TypeForCurrentValue;
		propertyDescription.PropertyVarInfo = StatesVarInfo.LengthOfHighestTotalExpandedLeaf; 
							listIn.Add(propertyDescription);
		}

		
				modOps.Inputs = listIn;
		
		// Outputs
		List<PropertyDescription> listOut = new List<PropertyDescription>();
		
				{
			// The outputs are the two heights that Estimate writes into its second States
			// argument.
			PropertyDescription propertyDescription = new PropertyDescription();
			
			propertyDescription.DomainClassType = typeof(States);
			
					propertyDescription.PropertyName = "StalkHeight";
		
		propertyDescription.PropertyType = StatesVarInfo.StalkHeight.ValueType.TypeForCurrentValue;
		propertyDescription.PropertyVarInfo = StatesVarInfo.StalkHeight; 
							listOut.Add(propertyDescription);
		}

				{
			PropertyDescription propertyDescription = new PropertyDescription();
			
			propertyDescription.DomainClassType = typeof(States);
			
					propertyDescription.PropertyName = "StalkHeightIncludingHighestTotalExpandedLeaf";
		
		propertyDescription.PropertyType = StatesVarInfo.StalkHeightIncludingHighestTotalExpandedLeaf.ValueType.TypeForCurrentValue;
		propertyDescription.PropertyVarInfo = StatesVarInfo.StalkHeightIncludingHighestTotalExpandedLeaf; 
							listOut.Add(propertyDescription);
		}

		
				modOps.Outputs = listOut;
		
		// No other strategies are associated, so this list stays empty.
		List<string> listStrategies = new List<string>();

		
		modOps.AssociatedStrategies = listStrategies;
		
		// The manager must exist before the parameter properties or SetParametersDefaultValue are
		// used, since each of them dereferences it without a null check.
		mModellingOptionsManager = new ModellingOptionsManager(modOps);
	 
				   // initializeVarInfo rewrites the shared static descriptors on every
				   // construction. These are separate objects from the parameter VarInfo instances
				   // built above and carry the longer descriptions.
				   initializeVarInfo();
				   initializePublisher();
	  			}

	// In MARS framework, parameters are encapsulated in VarInfo instances. 
	// To access user-model parameters, it is easier to rely on local variables;
	// these must be initialized;
	private static VarInfo fractionOfPlantElongationAttributableToStalkElongationVarInfo = new VarInfo ();
	/// <summary>
	/// Static descriptors shared by all instances hold metadata only; the values Estimate uses come
	/// from the manager's VarInfo objects.
	/// </summary>
	private static VarInfo leafAngleVarInfo = new VarInfo ();



	public string Description
		{
			get {
				return "Estimation of the stalk and the stick (total) height";
			}
		}

	public string URL
	{
		get { return ""; }
	}
		

	public string Domain {
		get {
			return "Cane";
		}
	}

	public string ModelType {
		get { return ""; }

	}

	public bool IsContext { get{ return false;} }

	/// <summary>
	/// A fresh empty list is returned on each call, so no time step is declared.
	/// </summary>
	public IList<int> TimeStep {
		get {
			IList<int> tss = new List<int> ();
	
			return tss;
		}
	}

	  void initializePublisher()
		{
			mPublisherData = new PublisherData(); 
			mPublisherData.Add("Name" , "StalkHeight");
			mPublisherData.Add("Version of code", "1.0");
			mPublisherData.Add("Place", "Crop Modelling Group, Example Institute");
		}
	
	private PublisherData mPublisherData;
	public PublisherData PublisherData { get { return mPublisherData; } }
	
	
		EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager mModellingOptionsManager;
	public EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager ModellingOptionsManager{ 
			   get { return mModellingOptionsManager; }
	}	


	/// <summary>
	/// The list mirrors the argument order of Update and Estimate, which is why States appears
	/// twice: once for states and once for states1.
	/// </summary>
	public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			List<System.Type> compatibleClasses = new List<System.Type>();

			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
			compatibleClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
			compatibleClasses.Add(typeof(CRA.AgroManagement.ActEvents));
			
			return compatibleClasses;
		} 
	
	public Double FractionOfPlantElongationAttributableToStalkElongation
	{

		get { 
					
					// Each access looks the parameter up by name in the manager instead of caching
					// it, so a value set through the manager is seen at once. A missing name
					// raises an exception naming the parameter and this strategy.
					VarInfo v = mModellingOptionsManager.GetParameterByName("FractionOfPlantElongationAttributableToStalkElongation");

					if(v != null)
					return (Double) v.CurrentValue;
					else throw new Exception("Parameter " + "FractionOfPlantElongationAttributableToStalkElongation" + " is missing in " + "StalkHeight");
					}
		set 
		{ 
					// Writes into the same manager VarInfo that the getter reads. Range checks on
					// parameters appear in TestPreConditions.
					VarInfo v = mModellingOptionsManager.GetParameterByName("FractionOfPlantElongationAttributableToStalkElongation");

					if(v != null)
					v.CurrentValue = value;
					else throw new Exception("Parameter " + "FractionOfPlantElongationAttributableToStalkElongation" + " is missing in " + "StalkHeight");
					}
	}
	
	public Double LeafAngle
	{

		get { 
					
					// Same lookup-by-name pattern as the fraction parameter; the value is in
					// degrees.
					VarInfo v = mModellingOptionsManager.GetParameterByName("LeafAngle");

					if(v != null)
					return (Double) v.CurrentValue;
					else throw new Exception("Parameter " + "LeafAngle" + " is missing in " + "StalkHeight");
					}
		set 
		{ 
					VarInfo v = mModellingOptionsManager.GetParameterByName("LeafAngle");

					if(v != null)
					v.CurrentValue = value;
					else throw new Exception("Parameter " + "LeafAngle" + " is missing in " + "StalkHeight");
					}
	}
	


	public void SetParametersDefaultValue()
		{
			// Resets both parameters through the manager, which was given the VarInfo defaults
			// registered in the constructor (0.16 and 30.20).
			mModellingOptionsManager.SetParametersDefaultValue ();
		}

	



		/// <summary>
		/// Writes through the static properties below, which return the private static fields;
		/// those fields are created at declaration, so they exist before the constructor calls
		/// this.
		/// </summary>
		static void initializeVarInfo()
		{		
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.Name = "FractionOfPlantElongationAttributableToStalkElongation" ;
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.Description = "Fraction of the daily plant elongation which is attributable to an increase in stalk height" ;
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.MaxValue = 1 ;
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.MinValue = 0 ;
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.DefaultValue = 0.16 ;
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.Units = "m2.dim-2" ; 
		FractionOfPlantElongationAttributableToStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double"); 
		LeafAngleVarInfo.Name = "LeafAngle" ;
		LeafAngleVarInfo.Description = "Angle of the highest total expanded leaf with the vertical" ;
		LeafAngleVarInfo.MaxValue = 90 ;
		LeafAngleVarInfo.MinValue = 0 ;
		LeafAngleVarInfo.DefaultValue = 30.20 ;
		LeafAngleVarInfo.Units = "degree" ; 
		LeafAngleVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double"); 
		}
		


		/// <summary>
		/// Object storing the description of the parameter 
		/// named FractionOfPlantElongationAttributableToStalkElongation.
		/// </summary>
		public static VarInfo FractionOfPlantElongationAttributableToStalkElongationVarInfo {

		get 
		{ 
			 return fractionOfPlantElongationAttributableToStalkElongationVarInfo;  
		}
		}

		/// <summary>
		/// Object storing the description of the parameter 
		/// named LeafAngle.
		/// </summary>
		public static VarInfo LeafAngleVarInfo {

		get 
		{ 
			 return leafAngleVarInfo;  
		}
		}

	

	#region TestReactor

	// Method to test post-conditions
	public string TestPostConditions(	JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
		JALDALIN.Cassandra.CaneML.Interfaces.States states,
		JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
		JALDALIN.Cassandra.CaneML.Interfaces.States states1,
		JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
		JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
		JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
		string callID)
        {
        try {
            	        
            ConditionsCollection conditions = new ConditionsCollection();
	
		    Preconditions postReactor = new Preconditions();
		 
		// Assign the condition value to the instance.
					
		// Assign the current value with the corresponding element of the collection returned
	        // by each state variable (no referred to a specific tiller).
		for (int i = 0; i < states.TillerStates.Count; i++)
		{
			
			// For each entry of states.TillerStates, the shared descriptors receive that tiller's
			// heights and a range condition is built on them. With no tillers, no condition is
			// added and an empty collection is verified.
			StatesVarInfo.StalkHeight.CurrentValue = states.TillerStates[i].StalkHeight;
			StatesVarInfo.StalkHeightIncludingHighestTotalExpandedLeaf.CurrentValue = states.TillerStates[i].StalkHeightIncludingHighestTotalExpandedLeaf;
		
		RangeBasedCondition conditionStalkHeight = new RangeBasedCondition(StatesVarInfo.StalkHeight);
			// A condition is added only when RangeBasedCondition supports the variable's value
			// type; otherwise that variable goes unchecked.
			if (conditionStalkHeight.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkHeight.ValueType))
			    {
			
			conditions.AddCondition(conditionStalkHeight);
			}	
			
			RangeBasedCondition conditionStalkHeightIncludingHighestTotalExpandedLeaf = new RangeBasedCondition(StatesVarInfo.StalkHeightIncludingHighestTotalExpandedLeaf);
			if (conditionStalkHeightIncludingHighestTotalExpandedLeaf.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkHeightIncludingHighestTotalExpandedLeaf.ValueType))
			    {
			conditions.AddCondition(conditionStalkHeightIncludingHighestTotalExpandedLeaf);
		    	}
		 }
	    	
		
		 // Call to the Postconditions ReactorTest
		 string postOut = postReactor.VerifyPostconditions(conditions,callID);
		 
		// A non-empty report is passed to TestsOut under this class name before being returned; an
		// empty or null report is returned without that call.
		if(! String.IsNullOrEmpty(postOut))
		postReactor.TestsOut(postOut, true, "" + this.GetType().Name);
	    
		return postOut;

	    }
		catch (Exception e)
		{
		// Any failure, including a null states argument, is rethrown wrapped with the class name,
		// and the original is kept as the inner exception.
		string msgErr = "Exception occurred in " + this.GetType().Name +
		" postconditions test";
		throw new Exception(msgErr, e);
		}
      }
    
    // Method to test pre-conditions
	public string TestPreConditions(	JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
		JALDALIN.Cassandra.CaneML.Interfaces.States states,
		JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
		JALDALIN.Cassandra.CaneML.Interfaces.States states1,
		JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
		JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
		JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
		string callID)
		{

		try {
	    	
            ConditionsCollection conditions = new ConditionsCollection();
	
		    Preconditions preReactor = new Preconditions();

	    	
	    	
		// Assign the condition value to the instance.
					
		// Assign the current value with the corresponding element of the collection returned
	    // by each state variable (no referred to a specific tiller).
		for (int i = 0; i < states.TillerStates.Count; i++)
		{
			
			// Leaf length is checked per tiller in the same way as the outputs in
			// TestPostConditions.
			StatesVarInfo.LengthOfHighestTotalExpandedLeaf.CurrentValue = states.TillerStates[i].LengthOfHighestTotalExpandedLeaf;
			RangeBasedCondition conditionLengthOfHighestTotalExpandedLeaf = new RangeBasedCondition(StatesVarInfo.LengthOfHighestTotalExpandedLeaf);
			if (conditionLengthOfHighestTotalExpandedLeaf.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LengthOfHighestTotalExpandedLeaf.ValueType))
			    {
			conditions.AddCondition(conditionLengthOfHighestTotalExpandedLeaf);
			}
		 }
	    	
		// The elongation rate is a single value taken from rates, so it is checked once, outside
		// the tiller loop.
		RatesVarInfo.PlantElongationRate.CurrentValue = rates.PlantElongationRate;
		RangeBasedCondition conditionPlantElongationRate = new RangeBasedCondition(RatesVarInfo.PlantElongationRate);
	    	if (conditionPlantElongationRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.PlantElongationRate.ValueType))
	    	{
	
		conditions.AddCondition(conditionPlantElongationRate);
		}
	    	
        // Parameter conditions are added without the value-type check used for inputs. They are
        // read from the manager, so the values checked are the current ones rather than the
        // defaults.
        conditions.AddCondition(new RangeBasedCondition(mModellingOptionsManager.GetParameterByName("FractionOfPlantElongationAttributableToStalkElongation")));
        conditions.AddCondition(new RangeBasedCondition(mModellingOptionsManager.GetParameterByName("LeafAngle")));
		
		 // Call to the ReactorTest
		 string preOut = preReactor.VerifyPreconditions(conditions,callID);
		 
		if(! String.IsNullOrEmpty(preOut))
		preReactor.TestsOut(preOut, true,"" + this.GetType().Name);
	    
		return preOut;

	    }
		catch (Exception e)
		{
		string msgErr = "Exception occurred in " + this.GetType().Name +
		" preconditions test";
		throw new Exception(msgErr, e);
		}
		}
	#endregion	


	public void Update( JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
		JALDALIN.Cassandra.CaneML.Interfaces.States states,
		JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
		JALDALIN.Cassandra.CaneML.Interfaces.States states1,
		JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
		JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
		JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
		CRA.AgroManagement.ActEvents actevents)
		{
			try
			{
				// Any exception from Estimate is rethrown with the strategy name, the domain and
				// the original exception type and message, and the original is kept as the inner
				// exception.
				Estimate(rates,states,auxiliary,states1,exogenous,ratesexternal,statesexternal,actevents);
			}
			catch(Exception e) 
			{
				string msg = "Exception occurred for the strategy " + GetType().Name +
					" of domain Cane" +
					", of type " + e.GetType().FullName +
					": " + e.Message;
				throw new Exception(msg, e);
			}
		}

	

		public void Estimate(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
		                     JALDALIN.Cassandra.CaneML.Interfaces.States states,
		                     JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
		                     JALDALIN.Cassandra.CaneML.Interfaces.States states1,
		                     JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
		                     JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
		                     JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
		                     CRA.AgroManagement.ActEvents actevents)
		{
                    // The new stalk height is the height from states plus the elongation rate
                    // scaled by the fraction and divided by 100. For example, a height of 50 with
                    // a rate of 10 and the default fraction 0.16 gives 50 + 10 × 0.16 / 100 =
                    // 50.016.
                    states1.StalkHeight=states.StalkHeight + rates.PlantElongationRate * FractionOfPlantElongationAttributableToStalkElongation /100.0; 
                    // Adds the vertical projection of the leaf length read from states1. Dividing
                    // by 57.296 (degrees per radian) turns the angle into radians for Math.Cos.
                    // With the default 30.20 degrees, cos(0.5271) ≈ 0.8643, so a leaf length of
                    // 100 adds 100 × 0.8643 / 100 ≈ 0.864, giving about 50.880 in the example
                    // above.
                    states1.StalkHeightIncludingHighestTotalExpandedLeaf=states1.StalkHeight + states1.LengthOfHighestTotalExpandedLeaf * Math.Cos(LeafAngle /  57.296) / 100.0;
                        // The clamp runs last, so only StalkHeight is floored at zero; the total
                        // height above keeps the value computed before it.
                        if (states1.StalkHeight<0)
                        {
                            states1.StalkHeight=0;
                        }
			}
}}
