using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer.Simulation;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Links;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
    public class LeafExpansionC : IStrategyCane
    {
        private PublisherData publisherData;
        private ModellingOptionsManager modellingOptionsManager;
        private LeafArea leafArea = new LeafArea();
        private LeafLength leafLength = new LeafLength();
        private LeafWidth leafWidth = new LeafWidth();

        public LeafExpansionC()
        {
            ModellingOptions modellingOptions = new ModellingOptions();
            var parameters = new List<VarInfo>
                                     { 
                                         new CompositeStrategyVarInfo(this.leafArea, LeafArea.MaximumNumberOfExpandingLeavesVarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafArea, LeafArea.LeafIDAboveWhichLeafAreaIsLimitedVarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafArea, LeafArea.MaxLeafArea1VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafArea, LeafArea.MaxLeafArea2VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafArea, LeafArea.MaxLeafArea3VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafLength, LeafLength.MaxLeafLengthPerLeafNumber1VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafLength, LeafLength.MaxLeafLengthPerLeafNumber2VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafLength, LeafLength.MaxLeafLengthPerLeafNumber3VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafWidth, LeafWidth.MaxLeafWidthPerLeafNumber1VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafWidth, LeafWidth.MaxLeafWidthPerLeafNumber2VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafWidth, LeafWidth.MaxLeafWidthPerLeafNumber3VarInfo.Name), 
                                         new CompositeStrategyVarInfo(this.leafArea, CompositeLinks.LeafAreaIndex.LeafArea_CumulativeForLeafCohort) 
                                     };

            modellingOptions.Parameters = parameters;

            var inputs = new List<PropertyDescription>();
            modellingOptions.Inputs = inputs;

            var outputs = new List<PropertyDescription>();
            modellingOptions.Outputs = outputs;

            var associatedStrategies = new List<string>
                                           {
                                               typeof(LeafArea).FullName, 
                                               typeof(LeafLength).FullName, 
                                               typeof(LeafWidth).FullName
                                           };
            modellingOptions.AssociatedStrategies = associatedStrategies;

            this.modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            InitializeParameters();
            InitializePublisherData();
        }

        #region Implementation of IStrategy
        public string Description
        {
            get
            {
                return "Computes the leaf area index according to the initial configuration, the current leaf number and possible cumulated thermal time standstills DVS all the leaves are estimated according to the already specified leaves plus the cumulated sink limited leaf area." ;
            }
        }

        public string URL
        {
            get
            {
                return "http://www.cropmodels.example";
            }
        }

        public string Domain
        {
            get
            {
                return "Potato";
            }
        }

        public string ModelType
        {
            get
            {
                return "";
            }
        }

        public bool IsContext
        {
            get
            {
                return false;
            }
        }

        public IList<int> TimeStep
        {
            get
            {
                IList<int> iList = new List<int>();
                return iList;
            }
        }

        #endregion

        #region Implementation of IAnnotatable

        private void InitializePublisherData()
        {
            this.publisherData = new PublisherData
                          {
                              {PublisherDataKeys.Author, "Crop Modelling Group"},
                              {PublisherDataKeys.Publisher, "Model Publishing Service web site: http://www.publisher.example"},
                              {PublisherDataKeys.Copyright, "European Communities - Joint Research Centre, 2016"}
                          };
        }

        public PublisherData PublisherData
        {
            get
            {
                return this.publisherData;
            }
        }

        #endregion

        #region Implementation of IModelInterface
        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                return this.modellingOptionsManager;
            }
        }

        /// <summary>
        /// Gets the Strategy Domain classes types wrapped by the current instance.
        /// </summary>
        /// <returns>The strategy domain classes types wrapped by the current instance, 
        /// in the format <cref see="IEnumerable{Type}"/></returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            var domainClasses = new List<Type>();
            domainClasses.Add(typeof (Rates));
            domainClasses.Add(typeof (States));
            domainClasses.Add(typeof (Auxiliary));
            domainClasses.Add(typeof (States));
            domainClasses.Add(typeof (Exogenous));
            domainClasses.Add(typeof (RatesExternal));
            domainClasses.Add(typeof (StatesExternal));
            domainClasses.Add(typeof (ActEvents));
            return domainClasses;
        }

        #endregion

        #region Strategy Parameters

        /// <summary>
        /// Maximum number of expanding leaves.
        /// Note that it can happen that more leaves (functional for radiation interception) are present. This due especially for low temperature conditions.
        /// </summary>
        public int MaximumNumberOfExpandingLeaves
        {
            get
            {
                return this.leafArea.MaximumNumberOfExpandingLeaves;
            }

            set
            {
                this.leafArea.MaximumNumberOfExpandingLeaves = value;
            }
        }

        /// <summary>
        /// From this leaf cohort-number upwards, leaf area will be limited based upon a maximum limit increasing with cumulated thermal time.
        /// </summary>
        public int LeafIDAboveWhichLeafAreaIsLimited
        {
            get
            {
                return this.leafArea.LeafIDAboveWhichLeafAreaIsLimited;
            }

            set
            {
                this.leafArea.LeafIDAboveWhichLeafAreaIsLimited = value;
            }
        }

        /// <summary>
        /// Maximum accumulated leaf area in phase 1.
        /// </summary>
        public double MaxLeafArea1
        {
            get
            {
                return this.leafArea.MaxLeafArea1;
            }

            set
            {
                this.leafArea.MaxLeafArea1 = value;
            }
        }

        /// <summary>
        /// Maximum accumulated leaf area in phase 2.
        /// </summary>
        public double MaxLeafArea2
        {
            get
            {
                return this.leafArea.MaxLeafArea2;
            }

            set
            {
                this.leafArea.MaxLeafArea2 = value;
            }
        }

        /// <summary>
        /// Maximum accumulated leaf area in phase 3.
        /// </summary>
        public double MaxLeafArea3
        {
            get
            {
                return this.leafArea.MaxLeafArea3;
            }

            set
            {
                this.leafArea.MaxLeafArea3 = value;
            }
        }

        /// <summary>
        /// Maximum length that a fully expanded leaf may reach in phase 1
        /// </summary>
        public double MaxLeafLengthPerLeafNumber1
        {
            get
            {
                return this.leafLength.MaxLeafLengthPerLeafNumber1;
            }

            set
            {
                this.leafLength.MaxLeafLengthPerLeafNumber1 = value;
            }
        }

        /// <summary>
        /// Maximum length that a fully expanded leaf may reach in phase 2.
        /// </summary>
        public double MaxLeafLengthPerLeafNumber2
        {
            get
            {
                return this.leafLength.MaxLeafLengthPerLeafNumber2;
            }

            set
            {
                this.leafLength.MaxLeafLengthPerLeafNumber2 = value;
            }
        }

        /// <summary>
        /// Maximum length that a fully expanded leaf may reach in phase 3.
        /// </summary>
        public double MaxLeafLengthPerLeafNumber3
        {
            get
            {
                return this.leafLength.MaxLeafLengthPerLeafNumber3;
            }

            set
            {
                this.leafLength.MaxLeafLengthPerLeafNumber3 = value;
            }
        }

        /// <summary>
        /// Maximum width that a fully expanded leaf may reach in phase 1.
        /// </summary>
        public double MaxLeafWidthPerLeafNumber1
        {
            get
            {
                return this.leafWidth.MaxLeafWidthPerLeafNumber1;
            }

            set
            {
                this.leafWidth.MaxLeafWidthPerLeafNumber1 = value;
            }
        }

        /// <summary>
        /// Maximum width that a fully expanded leaf may reach in phase 2.
        /// </summary>
        public double MaxLeafWidthPerLeafNumber2
        {
            get
            {
                return this.leafWidth.MaxLeafWidthPerLeafNumber2;
            }

            set
            {
                this.leafWidth.MaxLeafWidthPerLeafNumber2 = value;
            }
        }

        /// <summary>
        /// Maximum width that a fully expanded leaf may reach in phase 3.
        /// </summary>
        public double MaxLeafWidthPerLeafNumber3
        {
            get
            {
                return this.leafWidth.MaxLeafWidthPerLeafNumber3;
            }

            set
            {
                this.leafWidth.MaxLeafWidthPerLeafNumber3 = value;
            }
        }

        /// <summary>
        /// Maximum leaf area that a leaf may reach
        /// </summary>
        public double MaximumLeafArea
        {
            get
            {
                return this.leafArea.MaximumLeafArea;
            }

            set
            {
                this.leafArea.MaximumLeafArea = value;
            }
        }

        #endregion 

        #region Implementation of IStrategySetDefaultValues
        public void SetParametersDefaultValue()
        {
            this.modellingOptionsManager.SetParametersDefaultValue();
            this.leafArea.SetParametersDefaultValue();
            this.leafLength.SetParametersDefaultValue();
            this.leafWidth.SetParametersDefaultValue();
        }

        #endregion 

        #region Parameters initialization

        private static void InitializeParameters()
        {
        }

        #endregion

        #region Strategy's VarInfo

        /// <summary>
        /// Gets the VarInfo property <see cref="MaximumNumberOfExpandingLeavesVarInfo"/>
        /// </summary>
        public static VarInfo MaximumNumberOfExpandingLeavesVarInfo
        {
            get
            {
                return LeafArea.MaximumNumberOfExpandingLeavesVarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="LeafIDAboveWhichLeafAreaIsLimitedVarInfo"/>
        /// </summary>
        public static VarInfo LeafIDAboveWhichLeafAreaIsLimitedVarInfo
        {
            get
            {
                return LeafArea.LeafIDAboveWhichLeafAreaIsLimitedVarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafArea1VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafArea1VarInfo
        {
            get
            {
                return LeafArea.MaxLeafArea1VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafArea2VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafArea2VarInfo
        {
            get
            {
                return LeafArea.MaxLeafArea2VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafArea3VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafArea3VarInfo
        {
            get
            {
                return LeafArea.MaxLeafArea3VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafLengthPerLeafNumber1VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafLengthPerLeafNumber1VarInfo
        {
            get
            {
                return LeafLength.MaxLeafLengthPerLeafNumber1VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafLengthPerLeafNumber2VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafLengthPerLeafNumber2VarInfo
        {
            get
            {
                return LeafLength.MaxLeafLengthPerLeafNumber2VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafLengthPerLeafNumber3VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafLengthPerLeafNumber3VarInfo
        {
            get
            {
                return LeafLength.MaxLeafLengthPerLeafNumber3VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafWidthPerLeafNumber1VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafWidthPerLeafNumber1VarInfo
        {
            get
            {
                return LeafWidth.MaxLeafWidthPerLeafNumber1VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafWidthPerLeafNumber2VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafWidthPerLeafNumber2VarInfo
        {
            get
            {
                return LeafWidth.MaxLeafWidthPerLeafNumber2VarInfo;
            }
        }

        /// <summary>
        /// Gets the VarInfo property <see cref="MaxLeafWidthPerLeafNumber3VarInfo"/>
        /// </summary>
        public static VarInfo MaxLeafWidthPerLeafNumber3VarInfo
        {
            get
            {
                return LeafWidth.MaxLeafWidthPerLeafNumber3VarInfo;
            }
        }

        #endregion

        #region Strategy's methods

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity of pre-post code doesn't count")]
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                var conditions = new ConditionsCollection();
                Preconditions testsPrecond = new Preconditions();

                string errorR = string.Empty;
                errorR += this.leafArea.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
                errorR += this.leafLength.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
                errorR += this.leafWidth.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);  

                if (errorR != string.Empty)
                {
                    testsPrecond.TestsOut(errorR, true, "Dependents strategies post-conditions fail. ");
                }

                string comment = testsPrecond.VerifyPostconditions(conditions, callID);
                if (!String.IsNullOrEmpty(comment))
                {
#if DEBUG
                    Debug.Fail(comment);
#endif
                    testsPrecond.TestsOut(comment, true, "Post-conditions fail. " + this.GetType().Name);
                }

                return comment;
            }
            catch (Exception exception)
            {
                string errorMessage = string.Concat("Test post-conditions failed for ", this.GetType().Name, " Strategy.");
                throw new Exception(errorMessage, exception);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity of pre-post code doesn't count")]
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                var conditions = new ConditionsCollection();
                Preconditions testsPrecond = new Preconditions();
                string errorR = string.Empty;
                errorR += this.leafArea.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
                errorR += this.leafLength.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
                errorR += this.leafWidth.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, string.Empty);
                
                if (errorR != string.Empty)
                {
                    testsPrecond.TestsOut(errorR, true, "Dependents strategies post-conditions fail. ");
                }

                string comment = testsPrecond.VerifyPreconditions(conditions, callID);
                if (!String.IsNullOrEmpty(comment))
                {
#if DEBUG
                    Debug.Fail(comment);
#endif
                    testsPrecond.TestsOut(comment, true, "Pre-conditions fail. " + this.GetType().Name);
                }

                return comment;
            }
            catch (Exception exception)
            {
                string errorMessage = string.Concat("Test pre-conditions failed for ", this.GetType().Name, " Strategy.");
                throw new Exception(errorMessage, exception);
            }
        }

        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception exception)
            {
                string errorMessage = string.Concat("Update cycle failed for ", this.GetType().Name, ". ", exception.GetType().FullName, ": ", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {

            var tiller = auxiliary.TillerID;

            for (int leaf = 1; leaf < states1.TillerStates[tiller - 1].LeafStates.Count + 1; leaf++)
            {
                if (auxiliary.TillerAuxiliary[tiller - 1].LeafAuxiliary[leaf - 1].CanTheLeafFurtherExpand)
                {
                    auxiliary.LeafID = auxiliary.TillerAuxiliary[tiller - 1].LeafAuxiliary[leaf - 1].LeafID;

                    //Leaf experssion
                    states.LeafLength = states.TillerStates[tiller - 1].LeafStates[leaf - 1].LeafLength;
                    this.leafLength.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                    states1.TillerStates[tiller - 1].LeafStates[leaf - 1].LeafLength = states1.LeafLength;
                    states1.TillerStates[tiller - 1].LeafStates[leaf - 1].MaxLeafLength = states1.MaxLeafLength;


                    //Leaf widening
                    this.leafWidth.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                    states1.TillerStates[tiller - 1].LeafStates[leaf - 1].LeafWidth = states1.LeafWidth;
                    states1.TillerStates[tiller - 1].LeafStates[leaf - 1].MaxLeafWidth = states1.MaxLeafWidth;

                    //Leaf Area Index
                    this.leafArea.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                    states1.TillerStates[tiller - 1].LeafStates[leaf - 1].LeafArea = states1.LeafArea;
                    states1.TillerStates[tiller - 1].LeafStates[leaf - 1].LeafAreaMax = states1.LeafAreaMax;

                    auxiliary.TillerAuxiliary[tiller - 1].LeafAuxiliary[leaf - 1].CanTheLeafFurtherExpand =
                        auxiliary.CanTheLeafFurtherExpand;
                }

                if (!auxiliary.TillerAuxiliary[tiller - 1].LeafAuxiliary[leaf - 1].CanTheLeafFurtherExpand)
                {
                    states1.NumOfNoMoreExpandingLeaves += 1;
                }
            }
        }

        #region private calculation

        private void LINK_COMPOSITE_LEAFAREAINDEX_LEAFAREA_CUMULATIVEFORLEAFCOHORT(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
        }
        #endregion

        #endregion
    }
}
