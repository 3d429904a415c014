/*
 * Computes the maximum number of green leaves per shoot by reducing a fixed well-watered leaf
 * count in proportion to accumulated stress days, and wraps that rule in the framework's strategy
 * contract. The constructor describes two constant parameters, one input (StressDays) and one
 * output (MaxNumOfGreenLeaves) in a ModellingOptions object and hands it to a
 * ModellingOptionsManager. From then on the manager holds the parameter values, which the int
 * properties read and write by name. TestPreConditions and TestPostConditions each copy a state
 * value into a shared static StatesVarInfo descriptor and range-check it. Update delegates to
 * Estimate, which writes the result into states1.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{

using System;
using System.Collections.Generic;
using System.Linq;

using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.ModelLayer.Messaging;
using EC.DORDALIA.MARS.MetadataTypes;

using JALDALIN.Cassandra.CaneML.Interfaces;

using CRA.AgroManagement;


public class MaximumNumberOfGreenLeaves : IStrategyCane
  {
    /// <summary>
    /// Holds publisher metadata; it stays null until the constructor calls
    /// _InitializePublisherData.
    /// </summary>
    private PublisherData _PublisherData = null;
    /// <summary>
    /// Static descriptors are shared by every instance and are re-filled each time an instance is
    /// constructed. They are separate objects from the VarInfo entries the constructor puts in the
    /// Parameters list.
    /// </summary>
    private static VarInfo _MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo = new VarInfo();
    private static VarInfo _NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo = new VarInfo();
    public MaximumNumberOfGreenLeaves()
    {
      // These parameter names must match the strings used by the properties and TestPreConditions,
      // or those lookups find nothing. The 0 to 50 limits are what the range check in
      // TestPreConditions enforces.
      ModellingOptions strategyOptions = new ModellingOptions()
      {
        Parameters = new List<VarInfo>() { new VarInfo()
        {
          DefaultValue = 12.00000,
          Description = "Number of leaves per shoot",
          Id = 0,
          MaxValue = 50.000000,
          MinValue = 0.000000,
          Name = "MaximumNumberOfGreenLeavesUnderWellWaterConditions",
          Size = 1,
          Units = "---",
          URL = "",
          VarType = VarInfo.Type.Constant,
          ValueType = VarInfoValueTypes.GetInstanceForName("Number≥0")
        }, new VarInfo()
        {
          DefaultValue = 5.000000,
          Description = "Number of green leaves per shoot made senesced per 100 stress days",
          Id = 0,
          MaxValue = 50.000000,
          MinValue = 0.000000,
          Name = "NumberOfLeavesPerShootSenescedPer100StressDays",
          Size = 1,
          Units = "---",
          URL = "",
          VarType = VarInfo.Type.Constant,
          ValueType = VarInfoValueTypes.GetInstanceForName("Number≥0")
        } },
        Inputs = new List<PropertyDescription>() { new PropertyDescription()
        {
          DomainClassType = typeof(States),
          PropertyName = "StressDays",
          PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.StressDays.ValueType.TypeForCurrentValue,
          PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.StressDays
        } },
        Outputs = new List<PropertyDescription>() { new PropertyDescription()
        {
          DomainClassType = typeof(States),
          PropertyName = "MaxNumOfGreenLeaves",
          PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxNumOfGreenLeaves.ValueType.TypeForCurrentValue,
          PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxNumOfGreenLeaves
        } },
        AssociatedStrategies = new List<String>()
      };

      // The manager must be assigned before any parameter property is read, because every property
      // accessor looks up its value through it.
      _ModellingOptionsManager = new ModellingOptionsManager(strategyOptions);
      _AssociateInputsAndOutputsVarInfo();
      _InitializePublisherData();
    }

    /// <summary>
    /// Repeats the name, range, default, units and value type from the constructor's parameter
    /// list, so a change to one copy must be made in the other to keep them aligned.
    /// </summary>
    static void _AssociateInputsAndOutputsVarInfo()
    {
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.Name = "MaximumNumberOfGreenLeavesUnderWellWaterConditions";
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.Description = "Number of leaves per shoot";
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.MaxValue = 50.000000;
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.MinValue = 0.000000;
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.DefaultValue = 12.00000;
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.Units = "---";
      MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Number≥0");

      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.Name = "NumberOfLeavesPerShootSenescedPer100StressDays";
      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.Description = "Number of green leaves per shoot made senesced per 100 stress days";
      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.MaxValue = 50.000000;
      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.MinValue = 0.000000;
      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.DefaultValue = 5.000000;
      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.Units = "---";
      NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Number≥0");
    }

    #region IStrategyCane

    public string Description { get { return "Maximum number of green leaves controlled by stressdays (number of green leaves made senesced per stress day)"; } }

    public string URL { get { return "http://wiki.example/index.php/MaximumNumberOfGreenLeaves"; } }

    public string Domain { get { return "ALS_LeafAreaIndex"; } }

    public String ModelType { get { return ""; } }

    public Boolean IsContext { get { return false; } }

    /// <summary>
    /// Returns a new empty list on every call, so callers cannot change any stored time-step list
    /// through it.
    /// </summary>
    public IList<int> TimeStep { get { IList<int> l = new List<int>(); return l; } }

    /// <summary>
    /// Fills the metadata returned by PublisherData: publisher type, authors and last-update
    /// entries.
    /// </summary>
    private void _InitializePublisherData()
    {
      _PublisherData = new PublisherData();
      _PublisherData.Add("PublisherType", "Strategy");
      _PublisherData.Add("Author", "AB, CD, EF");
      _PublisherData.Add("LastUpdate", "8 October 2015");
    }

    public PublisherData PublisherData
    {
      get
      {
        return _PublisherData;
      }
    }


    private ModellingOptionsManager _ModellingOptionsManager = null;
    public ModellingOptionsManager ModellingOptionsManager
    {
      get { return _ModellingOptionsManager; }
    }


    /// <summary>
    /// The list follows the parameter order of Update and Estimate, which is why States appears
    /// twice, once for states and once for states1.
    /// </summary>
    public IEnumerable<Type> GetStrategyDomainClassesTypes()
    {
      // Returns the domain classes types needed for the test of the strategy preconditions/posconditions.

      List<Type> DomainClassesInCallOrder = new List<Type>();
      DomainClassesInCallOrder.Add(typeof(Rates));
      DomainClassesInCallOrder.Add(typeof(States));
      DomainClassesInCallOrder.Add(typeof(Auxiliary));
      DomainClassesInCallOrder.Add(typeof(States));
      DomainClassesInCallOrder.Add(typeof(Exogenous));
      DomainClassesInCallOrder.Add(typeof(RatesExternal));
      DomainClassesInCallOrder.Add(typeof(StatesExternal));
      DomainClassesInCallOrder.Add(typeof(ActEvents));
      return DomainClassesInCallOrder;
    }

    /// <summary>
    /// The getter casts the stored value to int, which truncates any fractional part (12.7 becomes
    /// 12). It throws if the manager has no parameter with this name.
    /// </summary>
    public int MaximumNumberOfGreenLeavesUnderWellWaterConditions
    {
      get
      {
        VarInfo mVarInfo = this.ModellingOptionsManager.GetParameterByName("MaximumNumberOfGreenLeavesUnderWellWaterConditions");
        if (mVarInfo != null)
          return (int)mVarInfo.CurrentValue;
        else
          throw new Exception("Variable not found in parameters list!");
      }
      // The setter does no range check; values outside 0 to 50 are only reported when
      // TestPreConditions runs.
      set
      {
        VarInfo mVarInfo = this.ModellingOptionsManager.GetParameterByName("MaximumNumberOfGreenLeavesUnderWellWaterConditions");
        if (mVarInfo != null)
          mVarInfo.CurrentValue = value;
        else
          throw new Exception("Variable not found in parameters list!");
      }
    }
    /// <summary>
    /// This property uses the same lookup-by-name pattern, with the same truncating cast and the
    /// same exception when the name is missing.
    /// </summary>
    public int NumberOfLeavesPerShootSenescedPer100StressDays
    {
      get
      {
        VarInfo mVarInfo = this.ModellingOptionsManager.GetParameterByName("NumberOfLeavesPerShootSenescedPer100StressDays");
        if (mVarInfo != null)
          return (int)mVarInfo.CurrentValue;
        else
          throw new Exception("Variable not found in parameters list!");
      }
      set
      {
        VarInfo mVarInfo = this.ModellingOptionsManager.GetParameterByName("NumberOfLeavesPerShootSenescedPer100StressDays");
        if (mVarInfo != null)
          mVarInfo.CurrentValue = value;
        else
          throw new Exception("Variable not found in parameters list!");
      }
    }

    /// <summary>
    /// Lets the manager reset both parameters to their declared defaults, 12 and 5.
    /// </summary>
    public void SetParametersDefaultValue()
    {
      ModellingOptionsManager.SetParametersDefaultValue();
    }

    public static VarInfo MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo
    {
      get
      {
        return _MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo;
      }
    }

    public static VarInfo NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo
    {
      get
      {
        return _NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo;
      }
    }


    /// <summary>
    /// Loads the shared MaxNumOfGreenLeaves descriptor from states.TillerStates at index TillerID -
    /// 1, so TillerID is one-based (TillerID 1 reads element 0). It then range-checks that value
    /// and returns the verification string, which is empty when every check passes.
    /// </summary>
    public String TestPostConditions( Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, String callID)
    {
      try
      {
        // Verify Post-conditions:
        //------------------------
        JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxNumOfGreenLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].MaxNumOfGreenLeaves;
        ConditionsCollection postconditions = new ConditionsCollection();
        Preconditions pre = new EC.DORDALIA.MARS.ModelLayer.Core.Preconditions();

        EC.DORDALIA.MARS.ModelLayer.Core.RangeBasedCondition cRange = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxNumOfGreenLeaves);
        // The range condition is added only when it supports the descriptor's value type;
        // otherwise the collection stays empty and verification has nothing to check.
        if (cRange.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.MaxNumOfGreenLeaves.ValueType))
          postconditions.AddCondition(cRange);
        // No additional tests in ModellingOptionsManager
        String s = pre.VerifyPostconditions(postconditions, callID);

        // A non-empty string holds the failure messages; it is passed to TestsOut and still
        // returned to the caller.
        if (!String.IsNullOrEmpty(s))
          pre.TestsOut(s, true, "Post-condition failed for strategy:" + this.GetType().Name);

        return s;
      }
      catch (Exception e)
      {
        // Any exception during verification is rethrown with the strategy name, keeping the
        // original as the inner exception.
        string s = "Pre-conditions could not be executed for verification of strategy:" + this.GetType().Name + ".";
        throw new Exception(s, e);
      }
    }

    public String TestPreConditions( Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, String callID)
    {
      try
      {
        // Verify Pre-conditions:
        //-----------------------
        JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.StressDays.CurrentValue = states.StressDays;
        ConditionsCollection preconditions = new ConditionsCollection();
        Preconditions pre = new EC.DORDALIA.MARS.ModelLayer.Core.Preconditions();
        
        // Checks the StressDays value copied from states into the shared descriptor just above,
        // and only when the range condition supports that value type.
        EC.DORDALIA.MARS.ModelLayer.Core.RangeBasedCondition cRange = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.StressDays);
        if (cRange.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.StressDays.ValueType))
          preconditions.AddCondition(cRange);
        // Both parameters are always checked against their own MinValue and MaxValue, whatever
        // their value type.
        preconditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MaximumNumberOfGreenLeavesUnderWellWaterConditions")));
        preconditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("NumberOfLeavesPerShootSenescedPer100StressDays")));
        String s = pre.VerifyPreconditions(preconditions, callID);

        // Failures are reported through TestsOut and also returned, so a caller can act on them.
        if (!String.IsNullOrEmpty(s))
          pre.TestsOut(s, true, "Pre-condition failed for strategy:" + this.GetType().Name);

        return s;
      }
      catch (Exception e)
      {
        string s = "Pre-conditions could not be executed for verification of strategy:" + this.GetType().Name + ".";
        throw new Exception(s, e);
      }
    }

    /// <summary>
    /// Adds the exception's full type name and message to the rethrown exception and keeps the
    /// original as the inner exception.
    /// </summary>
    public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
    {
      try
      {
        Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
      }
      catch (Exception e)
      {
        string msg = "The 'Estimate' method of the strategy '" + GetType().Name + "' could not be executed correctly (exception occurred):\n\n" + e.GetType().FullName + "\n" + e.Message;
        throw new Exception(msg, e);
      }
    }

    public void Estimate( Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
    {
      // Reads StressDays from states1 and writes the result there too. With the defaults 12 and 5:
      // 40 stress days gives 12 - 5 * 40 / 100 = 10. 300 stress days gives -3, which Math.Max
      // clamps to 0. 30 stress days gives 10.5, which Convert.ToInt32 rounds to the even
      // neighbour, 10.
      states1.MaxNumOfGreenLeaves = Convert.ToInt32(Math.Max(MaximumNumberOfGreenLeavesUnderWellWaterConditions - NumberOfLeavesPerShootSenescedPer100StressDays * states1.StressDays / 100.0000, 0.000000));
    }

    #endregion

  }
}
