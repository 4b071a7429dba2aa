/*
 * Runs an EPS fire flow analysis. It validates the inputs held in an EPSFireFlowElement,
 * calculates each chosen scenario, and for every active junction or tank in the chosen selection
 * set builds a pressure-versus-flow table from a hydrant curve read at that node's time of minimum
 * pressure. CalculateEPSFireFlow drives the work in this order: ClearResults, IsInputValid, then
 * for each scenario GetFireFlowNodes, CalculateScenario, a read of the results file, and one
 * CalculateHFC call per node. The input element and the results manager are created once in the
 * constructor and passed by reference to the editor, scenario picker and results form models. The
 * picker's checked scenarios and the results form's rows are therefore the same objects this class
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Syrofen.Domain;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Manager;
using Syrofen.Framework.Support;
using Syrofen.Framework.Windows.Forms.Forms;
using Syrofen.Framework.Windows.Forms.Library;
using Syrofen.Idaho.Application;
using Syrofen.Lib.CalculationEngineHelpers;
using Syrofen.LicensingFacade;
using Syrofen.Support.Support;
using Syrofen.Support.Units;
using Syrofen.Calculations.Pressure.Domain;
using WaterObjects.Net.EPSFireFlow.EditorModel;
using WaterObjects.Net.EPSFireFlow.Domain;
using Syrofen.Support.Library;
using Syrofen.Support.NumericalMethods;
using Syrofen.Support.NumericalMethods.Interpolation;
using Syrofen.Calculations.Pressure.ResultsReader;
using Syrofen.Framework.Windows.Forms.Application;

namespace WaterObjects.Net.EPSFireFlow.Application
{
    /// <summary>
    /// Implementation of a ParentFormModel for EPS Fire Flow. This class adds some specialized implementation for to
    /// the IdahoParentFormModel class.
    /// </summary>
    public class EPSFireFlowParentFormModel : IdahoParentFormModel
    {
        /// <summary>
        /// Creates the input element and the empty results manager that every later method reads
        /// and writes. Only the constructor sets them, so models handed these objects keep seeing
        /// current values.
        /// </summary>
        public EPSFireFlowParentFormModel(IApplicationModel applicationModel) : base(applicationModel)
        {
            EPSFireFlowElement = new EPSFireFlowElement();
            EPSFireFlowResultsElementManager = new EPSFireFlowResultsElementManager();
        }

        #region Model Derived Properties

        /// <summary>
        /// Gets the EPS Fire Flow editor model.
        /// </summary>
        /// <returns></returns>
        public EPSFireFlowEditorModel EPSFireFlowEditorModel
        {
            get
            {
                // Built on first access from the shared input element. After Dispose sets the
                // field back to null, the next access builds a fresh one.
                if (m_epsFireFlowEditorModel == null)
                {
                    m_epsFireFlowEditorModel = NewEPSFireFlowEditorModel();
                }
                return m_epsFireFlowEditorModel;
            }
        }

        /// <summary>
        /// Gets whether any results are available.
        /// </summary>
        public bool HasResults
        {
            get
            {
                // Reads the shared results manager, which CalculateHFC adds to during a run.
                return EPSFireFlowResultsElementManager.Count > 0;
            }
        }

        #endregion

        #region UI Logic

        public override string Label
        {
            get
            {
                // Localized tool name, also used as the caption of each message box this class
                // shows.
                return TextManager.Current["EPSFireFlowAnalysisTool"];
            }
        }

        /// <summary>
        /// <para>Generates a new forms model for the Results Form.</para>
        /// </summary>
        public EPSFireFlowResultsFormModel NewEPSFireFlowResultsFormModel()
        {
            // Passes the same results manager instance, so the results form shows whatever
            // CalculateEPSFireFlow has stored in it.
            return new EPSFireFlowResultsFormModel(DomainApplicationModel, EPSFireFlowResultsElementManager);
        }

        public override void Dispose()
        {
            // The editor model is disposed only if it was ever built, and the field is cleared
            // before base disposal.
            if (m_epsFireFlowEditorModel != null)
            {
                m_epsFireFlowEditorModel.Dispose();
            }
            m_epsFireFlowEditorModel = null;
            base.Dispose();
        }
      
        #endregion
        
        #region Methods

        /// <summary>
        /// <para>Gets how many nodes are included in the given selection set.</para>
        /// </summary>
        /// <param name="selectionSetID">Selection set to check.</param>
        /// <returns>Node count</returns>
        public int GetFireFlowNodeCount(int selectionSetID)
        {
            ISelectionSetManager selectionSetManager = CurrentDomainProject.DomainDataSet.SelectionSetManager;

            // An ID of 0 means no selection set was chosen. Both it and an ID unknown to the
            // manager give 0 without reading the set.
            if (selectionSetID == 0 || selectionSetManager.Exists(selectionSetID) == false)
            {
                return 0;
            }

            IField selectionSetIDsField = selectionSetManager.ModelingElementField("SelectionSetElementIDs");
            HmIDCollection selectionSetIDs = (HmIDCollection)selectionSetIDsField.GetValue(selectionSetID);
            int nodeCount = 0;

            for (int i = 0; i < selectionSetIDs.Count; i++)
            {
                // Skips non-positive IDs and IDs no longer in the data set, so elements still
                // listed by the selection set but gone from the data set are not counted.
                if (selectionSetIDs[i] > 0 && CurrentDomainProject.DomainDataSet.Exists(selectionSetIDs[i]))
                {
                    int domainElementTypeID = CurrentDomainProject.DomainDataSet.DomainElementTypeID(selectionSetIDs[i]);

                    // Only junctions and tanks count. Unlike GetFireFlowNodes, this ignores
                    // whether the node is active, so a nonzero count here does not promise an
                    // active node in any given scenario.
                    if (domainElementTypeID == JunctionDomainElementTypeID || domainElementTypeID == TankDomainElementTypeID)
                    {
                        nodeCount++;
                    }
                }
            }

            return nodeCount;
        }

        public ScenarioPickerFormModel NewScenarioPickerFormModel()
        {
            // Hands the picker the live ScenarioIDs collection, which the picker returns as its
            // initially checked scenarios.
            return new EPSFireFlowScenarioPickerFormModel(DomainApplicationModel, CurrentDomainProject, EPSFireFlowElement.ScenarioIDs);
        }

        public void SetSelectedScenarioIDs(int[] scenarioIDs)
        {
            // A null array leaves the current selection untouched. Otherwise the collection is
            // refilled in place, so the object shared with the picker stays the same instance.
            if (scenarioIDs != null)
            {
                EPSFireFlowElement.ScenarioIDs.Clear();
                EPSFireFlowElement.ScenarioIDs.AddRange(scenarioIDs);
            }
        }
        
        public void ClearResults()
        {
            // Empties the manager's element collection itself, the same manager the results form
            // model holds.
            EPSFireFlowResultsElementManager.Elements().Clear();
        }

        /// <summary>
        /// <para>Checks to see if the given scenarios have an EPS calculation option.</para>
        /// </summary>
        /// <param name="scenarioIDs">Scenarios to check.</param>
        /// <returns>Failed to validate or not.</returns>
        public bool ValidateSelectedScenarioIDs(int[] scenarioIDs)
        {
            // A null array fails without any message. An empty array passes, since the loop then
            // finds nothing invalid.
            if (scenarioIDs == null)
            {
                return false;
            }

            // Reads TimeAnalysisType from each scenario's EpaNetEngine calculation options. Any
            // value other than EPS marks that scenario invalid.
            ICalculationOptionsManager coManager = CurrentDomainProject.DomainDataSet.ScenarioManager.CalculationOptionsManager("EpaNetEngine");
            IField timeAnalysisTypeField = coManager.CalculationOptionsField("TimeAnalysisType");
            StringBuilder invalidScenarioStringBuilder = new StringBuilder();
            bool invalidScenariosFound = false;

            for (int i = 0; i < scenarioIDs.Length; i++)
            {
                // The scenario manager is cast to IModelingElementManager to look the scenario up
                // by ID; its label is collected for the message.
                IScenario tempScenario = ((IModelingElementManager)CurrentDomainProject.DomainDataSet.ScenarioManager).Element(scenarioIDs[i]) as IScenario;
                int calcOptID = tempScenario.CalculationOptionsID("EpaNetEngine");

                int timeAnalysisTypeValue = (int)timeAnalysisTypeField.GetValue(calcOptID);

                if (timeAnalysisTypeValue != (int)Syrofen.Domain.CalculationEngine.TimeAnalysisType.EPS)
                {
                    invalidScenariosFound = true;
                    invalidScenarioStringBuilder.AppendLine(tempScenario.Label);
                }
            }

            // All invalid scenario labels, one per line, go into a single info box rather than one
            // box per scenario.
            if (invalidScenariosFound == true)
            {
                MessageBoxLibrary.ShowInfo(ApplicationModel.UserInterface.OwnerWindow as IWin32Window, TextManager.Current["EPSFireFlow_NonEPSScenariosSelected", invalidScenarioStringBuilder.ToString()], Label);
            }

            return !invalidScenariosFound;
        }
        /// <summary>
        /// <para>Generates the time series plots for each fire flow node in each scenario and processes the results.</para>
        /// </summary>
        public void CalculateEPSFireFlow()
        {
            // Results are cleared before validation, so rejected input leaves no stale rows from
            // an earlier run.
            ClearResults();

            if (IsInputValid() == false)
            {
                return;
            }

            IWin32Window owner = ApplicationModel.UserInterface.OwnerWindow as IWin32Window;
            IField selectionSetLabelField = CurrentDomainProject.DomainDataSet.SelectionSetManager.ModelingElementField("Label");
            // The selection set label is read here only for the warning shown when a scenario has
            // no active fire flow nodes.
            string selectionSetLabel = (string)selectionSetLabelField.GetValue(EPSFireFlowElement.SelectionSetID);
            IField scenarioLabelField = CurrentDomainProject.DomainDataSet.ScenarioManager.ModelingElementField("Label");
            // Design flow formatter. Here only its DecimalDigits is used, for the interval count
            // in Range mode.
            NumericFormatter flowFormatter = CurrentNumericPresentationManager[NumericFormatterLibrary.GetNumericFormatterName(StandardNumericFormatters.Design)];

            // One progress form spans all scenarios. Each processed scenario adds a task whose
            // steps are its fire flow nodes, and Done in the outer finally closes the form on
            // every exit path.
            IProgressIndicator progress = new ProgressIndicatorForm(true, owner);
            // Copies the user-defined flows only so their minimum and maximum can be found below.
            DoubleCollection flows = new DoubleCollection(EPSFireFlowElement.UserDefinedFlows.Count);
            for (int i = 0; i < EPSFireFlowElement.UserDefinedFlows.Count; i++)
            {
                flows.Add(((FireFlowRangeElement)EPSFireFlowElement.UserDefinedFlows.Elements()[i]).Flow);
            }

            // Used only in user-defined mode. It is the spread of the user-defined flows and is
            // passed to the curve generator as its nominal flow with 10 intervals.
            double rangeArea = double.NaN;

            if (EPSFireFlowElement.RangeType == (int)FireFlowRangeType.UserDefined)
            {
                double min = MathLibrary.Min(flows.ToArray());
                double max = MathLibrary.Max(flows.ToArray());
                rangeArea = max - min;
                if (MathLibrary.EqualsWithinAbsoluteTolerance(rangeArea, 0, 1e-08))
                {
                    // A spread of zero, for example a single user-defined flow of 800, would give
                    // the curve no width, so 1000 is used instead.
                    rangeArea = 1000;
                }
            }

            try
            {
                for (int i = 0; i < EPSFireFlowElement.ScenarioIDs.Count; i++)
                {
                    int scenarioID = EPSFireFlowElement.ScenarioIDs[i];
                    string scenarioLabel = (string)scenarioLabelField.GetValue(scenarioID);

                    // These are the active junctions and tanks of the selection set under this
                    // scenario's active topology.
                    HmIDCollection fireFlowNodeIDs = GetFireFlowNodes(scenarioID, EPSFireFlowElement.SelectionSetID);

                    if (fireFlowNodeIDs.Count > 0)
                    {
                        string outputFileName = string.Empty;
                        // A scenario whose calculation does not succeed is skipped with no message
                        // and no progress task, and the loop moves on to the next scenario.
                        if (CalculateScenario(scenarioID, out outputFileName))
                        {
                            progress.AddTask(TextManager.Current["ProcessingScenario", new string[] { scenarioLabel }]);
                            progress.IncrementTask();
                            // number of fire flow nodes
                            progress.BeginTask(fireFlowNodeIDs.Count);

                            try
                            {
                                // If the output file is missing, the scenario's task is begun and
                                // ended with no nodes processed and no message.
                                if (System.IO.File.Exists(outputFileName))
                                {
                                    IPressureResultsReader resultsReader = null;
                                    try
                                    {
                                        resultsReader = new PressureResultsReader();
                                        resultsReader.Open(outputFileName);

                                        // An invalid file is likewise passed over without a
                                        // message, and the reader is still closed in the finally.
                                        if (resultsReader.IsValid)
                                        {
                                            // Loop through each fire flow node in the scenario
                                            foreach (int fireFlowNodeID in fireFlowNodeIDs)
                                            {
                                                // Find the time at minimum pressure so we know what the 'base case demand' is
                                                int timeAtMinimumPressureInSeconds = ((INodeRanges)resultsReader).GetTimeOfMinPressure(fireFlowNodeID.ToString());
                                                // The demand is read at the time of minimum
                                                // pressure. In AddToBaseline mode it becomes the
                                                // base demand added to each manual flow.
                                                double demandAtMinPressure = ((INodeResults)resultsReader).GetDemand(fireFlowNodeID.ToString(), timeAtMinimumPressureInSeconds);

                                                // HCF is responsible for creating and adding a result element
                                                if (EPSFireFlowElement.RangeType == (int)FireFlowRangeType.Range)
                                                {
                                                    int decimalDigits = flowFormatter.DecimalDigits == 0 ? 2 : flowFormatter.DecimalDigits;
                                                    // In Range mode the interval count comes from
                                                    // Minimum, Increment and Maximum as stored, using 2
                                                    // decimal digits when the formatter shows none. The
                                                    // nominal flow is the full range width, so Minimum
                                                    // 500 and Maximum 1500 give 1000.
                                                    int intervals = Syrofen.Support.Library.MathLibrary.GetRowCount(EPSFireFlowElement.Minimum, EPSFireFlowElement.Increment, EPSFireFlowElement.Maximum, decimalDigits);
                                                    double tempRangeArea = EPSFireFlowElement.Maximum - EPSFireFlowElement.Minimum;
                                                    CalculateHFC(scenarioID, fireFlowNodeID, tempRangeArea, intervals, timeAtMinimumPressureInSeconds, demandAtMinPressure);
                                                }
                                                else
                                                {
                                                    // User-defined mode always asks for 10 intervals
                                                    // across the spread worked out before the loop.
                                                    CalculateHFC(scenarioID, fireFlowNodeID, rangeArea, 10, timeAtMinimumPressureInSeconds, demandAtMinPressure);
                                                }

                                                // Abort is checked after each node, so the node in
                                                // progress finishes first. Returning here runs every
                                                // enclosing finally, which closes the reader, ends
                                                // the task and closes the progress form, and the
                                                // results already added are kept.
                                                if (progress.IsAborted)
                                                {
                                                    MessageBoxLibrary.ShowInfo(owner, TextManager.Current["EPSFF_CalculationStopped"], Label);
                                                    return;
                                                }

                                                progress.IncrementStep();
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (resultsReader != null)
                                        {
                                            resultsReader.Close();
                                        }
                                        resultsReader = null;
                                    }
                                }
                            }
                            finally
                            {
                                progress.EndTask();
                            }
                        }
                    }
                    else
                    {
                        // A scenario with no active fire flow nodes stops the whole run after this
                        // warning. Later scenarios are not processed, while results from earlier
                        // scenarios stay.
                        MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_NoActiveNodes", scenarioLabel, selectionSetLabel], Label);
                        break;
                    }
                }
            }
            finally
            {
                progress.Done();
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Both project event overrides only forward to the base class.
        /// </summary>
        protected override void ProjectEventChannel_ProjectOpened(object aobject,
                                                                  Syrofen.Framework.Application.ProjectEventArgs apea)
        {
            base.ProjectEventChannel_ProjectOpened(aobject, apea);
        }

        protected override void ProjectEventChannel_ProjectClosed(object aobject,
                                                                  Syrofen.Framework.Application.ProjectEventArgs apea)
        {
            base.ProjectEventChannel_ProjectClosed(aobject, apea);
        }
        #endregion
        #region Class Members

        /// <summary>
        /// The first two type IDs are compared with DomainElementTypeID to pick junctions and
        /// tanks. NodeDomainElementTypeID and BooleanFieldType are passed to the FieldManager when
        /// fetching the node active flag.
        /// </summary>
        private const int JunctionDomainElementTypeID = 55;
        private const int TankDomainElementTypeID = 54;
        private const int NodeDomainElementTypeID = 53;
        private const int BooleanFieldType = 3;

        /// <summary>
        /// Backing field for the lazily built editor model. It is null until first use and again
        /// after Dispose.
        /// </summary>
        private EPSFireFlowEditorModel m_epsFireFlowEditorModel;

        #endregion
        
        #region Private Methods

        /// <summary>
        /// <para>Calculates the hydrant flow chart for the given scenario, node, flow, and time frame. Adds elements to the results list.</para>
        /// </summary>
        private void CalculateHFC(int scenarioID, int fireFlowNodeID, double nominalFlow, int intervals, int timeAtMinPressureInSeconds, double demandAtMinPressure)
        {
            // The EpaNetEngine engine serves both as the hydrant curve generator and, through a
            // second cast, as the receiver of the active license before calculating.
            IHydrantCurveGenerator hcf = CurrentDomainProject.DomainDataSet.NumericalEngine("EpaNetEngine") as IHydrantCurveGenerator;
            ((IWaterNumericalEngine)hcf).SetLicensingInfo(ApplicationModel.LicensedFeatureSet.GetActiveLicense());

            // The curve is calculated with this scenario made active. The previously active
            // scenario is saved here and restored in the finally, even when the calculation
            // throws.
            int previouslyActiveScenarioID = CurrentDomainProject.DomainDataSet.ScenarioManager.ActiveScenarioID;
            try
            {
                CurrentDomainProject.DomainDataSet.ScenarioManager.ActiveScenarioID = scenarioID;
                // Only the minimum-pressure time is requested, so the flow and pressure points
                // read back below are those for that single time.
                hcf.CalculateHydrantCurve(fireFlowNodeID, nominalFlow, intervals, new int[] { timeAtMinPressureInSeconds });

                double[] flows = hcf.GetXValuesForTime(timeAtMinPressureInSeconds);
                double[] pressures = hcf.GetYValuesForTime(timeAtMinPressureInSeconds);

                // The result element is created first with the time, base demand and interval
                // count. Rows are then added to it by index.
                EPSFireFlowResultsElement result = (EPSFireFlowResultsElement)EPSFireFlowResultsElementManager.Add(scenarioID, fireFlowNodeID, timeAtMinPressureInSeconds, demandAtMinPressure, intervals);
                NumericFormatter flowFormatter = CurrentNumericPresentationManager[NumericFormatterLibrary.GetNumericFormatterName(StandardNumericFormatters.Design)];
                // In AddToBaseline mode the curve is read at flow plus base demand, but the row
                // stores the bare flow. For example, a flow of 1000 with a base demand of 50
                // stores 1000 with the pressure found at 1050.
                double addedDemand = EPSFireFlowElement.FireFlowDemandType == (int)FireFlowDemandType.AddToBaseline ? demandAtMinPressure : 0.0;
                // The row count uses the display-unit values converted to float, while flow itself
                // steps in stored units from Minimum by Increment. With Minimum 500 and Increment
                // 250, the first three rows hold 500, 750 and 1000.
                if (EPSFireFlowElement.RangeType == (int)FireFlowRangeType.Range)
                {
                    double flow = EPSFireFlowElement.Minimum;
                    float minimum = Convert.ToSingle(flowFormatter.DisplayUnit.ConvertFrom(EPSFireFlowElement.Minimum, Unit.GPM));
                    float increment = Convert.ToSingle(flowFormatter.DisplayUnit.ConvertFrom(EPSFireFlowElement.Increment, Unit.GPM));
                    float maximum = Convert.ToSingle(flowFormatter.DisplayUnit.ConvertFrom(EPSFireFlowElement.Maximum, Unit.GPM));
                    int decimalDigits = flowFormatter.DecimalDigits == 0 ? 2 : flowFormatter.DecimalDigits;
                    int rows = MathLibrary.GetRowCount(minimum, increment, maximum, decimalDigits);

                    for (int i = 0; i < rows; i++)
                    {
                        double demandedFlow = flow + addedDemand;

                        double slope = 0;
                        double pressure = 0;

                        // Linear interpolation along the curve's flow and pressure arrays gives
                        // the pressure at the demanded flow; the slope is not used.
                        Interpolator.Linear(flows, pressures, demandedFlow, ref pressure, ref slope);

                        // A negative interpolated pressure is stored as NaN rather than as a
                        // number.
                        if (pressure < 0.0)
                        {
                            pressure = double.NaN;
                        }

                        // Row index i is the key in the result's dictionary, so each index is
                        // added only once per result element.
                        result.AddPressureForFlow(i, flow, pressure);
                        flow += EPSFireFlowElement.Increment;
                    }
                }
                else
                {
                    // User defined flows.
                    for (int i = 0; i < EPSFireFlowElement.UserDefinedFlows.Count; i++)
                    {
                        // Each user-defined flow gives one row in list order, indexed the same way
                        // as in Range mode.
                        FireFlowRangeElement tempRange = (FireFlowRangeElement)EPSFireFlowElement.UserDefinedFlows.Elements()[i];

                        double slope = 0;
                        double pressure = 0;
                        Interpolator.Linear(flows, pressures, tempRange.Flow + addedDemand, ref pressure, ref slope);

                        if (pressure < 0.0)
                        {
                            pressure = double.NaN;
                        }

                        result.AddPressureForFlow(i, tempRange.Flow, pressure);
                    }
                }
            }
            finally
            {
                CurrentDomainProject.DomainDataSet.ScenarioManager.ActiveScenarioID = previouslyActiveScenarioID;
            }
        }

        /// <summary>
        /// <para>Supposed to calculate a scenario.</para>
        /// </summary>
        /// <param name="outputFilename">Out filename.</param>
        /// <param name="scenarioID">Scenario to calculate.</param>
        /// <returns>Calculation success.</returns>
        private bool CalculateScenario(int scenarioID, out string outputFilename)
        {
            outputFilename = string.Empty;
            // Compute's result is inverted here, so Compute returning false counts as success.
            bool calculateSucceeded = !Compute(scenarioID);
            INumericalEngine engine = CurrentDomainProject.DomainDataSet.NumericalEngine("EpaNetEngine");
            // The file name is derived from the data set and scenario, whether or not the
            // calculation succeeded.
            outputFilename = WaterResultDataConnection.OutputFileName(CurrentDomainProject.DomainDataSet, scenarioID);

            // If the engine still has this scenario's result connection open, it is closed before
            // returning, ahead of CalculateEPSFireFlow opening the output file with its own
            // reader.
            if (engine.ResultDataConnection.IsActive(scenarioID))
            {
                engine.ResultDataConnection.Close(scenarioID);
            }

            return calculateSucceeded;
        }

        /// <summary>
        /// <para>Returns a list of the active fire flow nodes in this scenario and selection set.</para>
        /// </summary>
        /// <param name="scenarioID">Scenario to get the list from.</param>
        /// <param name="selectionSetID">Selection set to intersect with.</param>
        private HmIDCollection GetFireFlowNodes(int scenarioID, int selectionSetID)
        {
            IScenario scenario = CurrentDomainProject.DomainDataSet.ScenarioManager.Element(scenarioID) as IScenario;
            // The scenario's alternative for the active topology decides which nodes count as
            // active in this scenario.
            int alternativeID = scenario.AlternativeID("ZALVEBEXActiveTopology");
            IField nodeIsActiveField = CurrentDomainProject.DomainDataSet.FieldManager.AlternativeField("ZALVEBEXActiveTopologyIsActive", BooleanFieldType, NodeDomainElementTypeID, alternativeID);
            IField selectionSetIDsField = CurrentDomainProject.DomainDataSet.SelectionSetManager.ModelingElementField("SelectionSetElementIDs");
            HmIDCollection selectedIDs = (HmIDCollection)selectionSetIDsField.GetValue(selectionSetID);
            HmIDCollection fireFlowNodes = new HmIDCollection();

            for (int i = 0; i < selectedIDs.Count; i++)
            {
                int currentID = selectedIDs[i];

                if (currentID > 0 && CurrentDomainProject.DomainDataSet.Exists(currentID))
                {
                    int domainElementTypeID = CurrentDomainProject.DomainDataSet.DomainElementTypeID(currentID);

                    if (domainElementTypeID == JunctionDomainElementTypeID || domainElementTypeID == TankDomainElementTypeID)
                    {
                        // The existence and type checks match GetFireFlowNodeCount. The extra
                        // active-flag test here is read per scenario through the alternative
                        // field.
                        if ((bool)nodeIsActiveField.GetValue(currentID))
                        {
                            fireFlowNodes.Add(currentID);
                        }
                    }
                }
            }

            return fireFlowNodes;
        }

        private EPSFireFlowEditorModel NewEPSFireFlowEditorModel()
        {
            // The editor model edits the same input element this class later validates and
            // calculates.
            return new EPSFireFlowEditorModel(EPSFireFlowElement, DomainApplicationModel);
        }

        /// <summary>
        /// <para>Checks form integrity based on user options.</para>
        /// </summary>
        /// <returns>Form is valid or not.</returns>
        private bool IsInputValid()
        {
            // Checks run in order and stop at the first failure, each showing its own warning:
            // scenarios chosen, scenarios all EPS, selection set chosen, selection set holding
            // fire flow nodes, then the flow range or list.
            IWin32Window owner = DomainApplicationModel.UserInterface.OwnerWindow as IWin32Window;

            // Checking Scenario IDs.
            if (EPSFireFlowElement.ScenarioIDs.Count == 0)
            {
                MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_NoScenarios"], Label);
                return false;
            }

            // Check that the selected scenarios all have EPS properties
            if (ValidateSelectedScenarioIDs(EPSFireFlowElement.ScenarioIDs.ToArray()) == false)
            {
                return false;
            }

            // Checking Selection Set
            if (EPSFireFlowElement.SelectionSetID == 0)
            {
                MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_NoSelectionSet"], Label);
                return false;
            }

            if (GetFireFlowNodeCount(EPSFireFlowElement.SelectionSetID) == 0)
            {
                // The label is needed only for the message, so it is read only on this failing
                // path.
                IField selectionSetLabelField = CurrentDomainProject.DomainDataSet.FieldManager.ModelingElementField("Label", ModelingElementType.SelectionSet, 0);
                string selectionSetLabel = (string)selectionSetLabelField.GetValue(EPSFireFlowElement.SelectionSetID);
                MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_NoFireFlowNodes", selectionSetLabel], Label);
                return false;
            }

            // Range Formatters
            NumericFormatter flowFormatter = CurrentNumericPresentationManager[NumericFormatterLibrary.GetNumericFormatterName(StandardNumericFormatters.Design)];
            // Zero formatted with the display unit, inserted into the minimum, increment and
            // user-defined flow messages.
            string flowUnitString = TextManager.Current["ValueWithUnits", flowFormatter.StringFromDoubleUnit(0.00, Unit.GPM), flowFormatter.DisplayUnit.Label];

            // Manual Range
            if (EPSFireFlowElement.RangeType == (int)FireFlowRangeType.Range)
            {
                string minString = TextManager.Current["ValueWithUnits", flowFormatter.StringFromDoubleUnit(EPSFireFlowElement.Minimum, Unit.GPM), flowFormatter.DisplayUnit.Label];
                string incString = TextManager.Current["ValueWithUnits", flowFormatter.StringFromDoubleUnit(EPSFireFlowElement.Increment, Unit.GPM), flowFormatter.DisplayUnit.Label];
                string maxString = TextManager.Current["ValueWithUnits", flowFormatter.StringFromDoubleUnit(EPSFireFlowElement.Maximum, Unit.GPM), flowFormatter.DisplayUnit.Label];
                // Negative minimum, minimum above maximum, maximum equal to minimum and a zero or
                // negative increment are each rejected with their own message.
                if (EPSFireFlowElement.Minimum < 0 || EPSFireFlowElement.Minimum > EPSFireFlowElement.Maximum)
                {
                    MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_MinimumInvalid", minString, flowUnitString, maxString], Label);
                    return false;
                }
                if (EPSFireFlowElement.Maximum <= EPSFireFlowElement.Minimum)
                {
                    MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_MaximumInvalid", maxString, minString], Label);
                    return false;
                }
                if (EPSFireFlowElement.Increment <= 0.0)
                {
                    MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_IncrementInvalid", incString, flowUnitString], Label);
                    return false;
                }

                // The divisibility test works on values converted to the display unit as floats,
                // so the range must divide evenly in the units the user sees.
                float minimum = Convert.ToSingle(flowFormatter.DisplayUnit.ConvertFrom(EPSFireFlowElement.Minimum, Unit.GPM));
                float increment = Convert.ToSingle(flowFormatter.DisplayUnit.ConvertFrom(EPSFireFlowElement.Increment, Unit.GPM));
                float maximum = Convert.ToSingle(flowFormatter.DisplayUnit.ConvertFrom(EPSFireFlowElement.Maximum, Unit.GPM));

                // Check if range is divided equally, allowing for the float rounding of the
                // converted values (6.3 to 63 L/s by 6.3 leaves a remainder just under 6.3).
                if (Math.Abs(Math.IEEERemainder(maximum - minimum, increment)) > increment * 1e-4)
                {
                    MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_IncrementNotEquallyDivided", incString, minString, maxString], Label);
                    return false;
                }

            }
            // Manual User Defined Flows
            else
            {
                // User-defined mode needs at least one non-negative flow, because the range is
                // derived from the minimum and maximum of these flows.
                if (EPSFireFlowElement.UserDefinedFlows.Count == 0)
                {
                    MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_NoUserDefinedFlows"], Label);
                    return false;
                }

                for (int i = 0; i < EPSFireFlowElement.UserDefinedFlows.Count; i++)
                {
                    FireFlowRangeElement tempRange = (FireFlowRangeElement)EPSFireFlowElement.UserDefinedFlows.Elements()[i];
                    if (tempRange.Flow < 0.0)
                    {
                        string flowString = TextManager.Current["ValueWithUnits", flowFormatter.StringFromDoubleUnit(tempRange.Flow, Unit.GPM), flowFormatter.DisplayUnit.Label];
                        MessageBoxLibrary.ShowWarning(owner, TextManager.Current["EPSFF_Validation_InvalidUserDefinedFlow", flowString, flowUnitString], Label);
                        return false;
                    }
                }
            }

            return true;
        }

        EPSFireFlowElement EPSFireFlowElement { get; set; }
        EPSFireFlowResultsElementManager EPSFireFlowResultsElementManager { get; set; }
        #endregion

    }
}
