/*
 * Drives the EPS fire flow tool end to end through its parent form model, with its window shown,
 * against small XML models written to a fresh temp folder. The constructor builds the application,
 * parent model, UI model and form in that order, and routes message boxes into m_messages so a
 * test can compare the exact messages a run raised; Dispose undoes these steps. A typical test
 * opens a model with Open, sets input on the editor's element (often through SetRange), runs
 * CalculateEPSFireFlow and reads the results table through Results. Expected pressures come from
 * Pressure, which uses J-1's static pressure and resistance from the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Windows.Forms.Forms;
using Syrofen.Framework.Windows.Forms.Grid.Support;
using Syrofen.Framework.Windows.Forms.Library;
using Syrofen.Idaho.Application;
using Syrofen.LicensingFacade;
using Syrofen.Support.Support;
using WaterObjects.Net.EPSFireFlow.Application;
using WaterObjects.Net.EPSFireFlow.Domain;
using WaterObjects.Net.EPSFireFlow.EditorModel;
using WaterObjects.Net.EPSFireFlow.Forms;
using Xunit;

namespace WaterObjects.Net.EPSFireFlow.Tests
{
    /// <summary>The tool as Program.Main joins it, with its window shown (run under Xvfb).</summary>
    public class EPSFireFlowTests : IDisposable
    {
        /// <summary>
        /// {0} is the flow unit, filled in by Open. Hydrants holds both nodes and the pipe, Pipes
        /// only the pipe, Closed makes both nodes inactive and Steady is the only scenario that is
        /// not EPS. With pattern '1 2', J-1's demand of 100 becomes the 200 the tests expect at
        /// hour 1.
        /// </summary>
        const string Model = @"<Model flowUnit='{0}' pressureUnit='psi' duration='2' pattern='1 2'>
  <Junction id='1' label='J-1' staticPressure='100' resistance='0.0001' demand='100' />
  <Tank id='3' label='T-1' staticPressure='60' resistance='0.00002' demand='0' />
  <Pipe id='4' label='P-1' />
  <SelectionSet id='5' label='Hydrants' elements='1 3 4' />
  <SelectionSet id='6' label='Pipes' elements='4' />
  <Scenario id='7' label='Base' timeAnalysis='EPS' />
  <Scenario id='8' label='Closed' timeAnalysis='EPS' inactive='1 3' />
  <Scenario id='9' label='Steady' timeAnalysis='SteadyState' />
</Model>";

        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own
        /// folder, form and message list, and Dispose deletes that folder.
        /// </summary>
        readonly string m_folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly List<string> m_messages = new List<string>();
        readonly IdahoParentFormUIModel m_uiModel;
        readonly EPSFireFlowParentFormModel m_parent;
        readonly EPSFireFlowForm m_form;

        public EPSFireFlowTests()
        {
            Directory.CreateDirectory(m_folder);
            // Each message box text is added to m_messages; Dispose sets the handler back to null.
            MessageBoxLibrary.MessageHandler = m_messages.Add;
            IdahoApplicationModel application = new IdahoApplicationModel(LicensePlatformType.PipeScheduling, "1.0", new string[0]);
            m_parent = new EPSFireFlowParentFormModel(application);
            m_uiModel = new IdahoParentFormUIModel(m_parent);
            m_uiModel.InitializeOnStartUp();
            m_form = new EPSFireFlowForm(m_uiModel);
            m_form.Show();
        }

        public void Dispose()
        {
            // Teardown runs in the reverse order of the constructor.
            m_form.Close();
            m_uiModel.CloseParentFormUIModel();
            MessageBoxLibrary.MessageHandler = null;
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// The element behind the editor model; tests set their input through it.
        /// </summary>
        EPSFireFlowElement Element
        {
            get { return (EPSFireFlowElement)m_parent.EPSFireFlowEditorModel.Element; }
        }

        void Open(string flowUnit = "gpm")
        {
            // The '/' is removed because "L/s" would otherwise put a folder separator in the file
            // name, so "L/s" gives modelLs.xml. Opening twice with the same unit overwrites the
            // same file.
            string path = Path.Combine(m_folder, "model" + flowUnit.Replace("/", "") + ".xml");
            File.WriteAllText(path, string.Format(Model, flowUnit));
            m_parent.OpenProject(new DomainProject(path));
        }

        T Control<T>(string name)
        {
            // Reads a private field of the form by reflection; a wrong name makes GetField return
            // null, and the GetValue call then throws NullReferenceException.
            return (T)typeof(EPSFireFlowForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_form);
        }

        /// <summary>A valid range run over the Hydrants set in the Base scenario.</summary>
        void SetRange(double minimum, double increment, double maximum)
        {
            m_parent.SetSelectedScenarioIDs(new[] { 7 });
            Element.SelectionSetID = 5;
            // SetRange also puts RangeType back to Range, so it undoes any earlier switch to
            // UserDefined.
            Element.RangeType = (int)FireFlowRangeType.Range;
            Element.Minimum = minimum;
            Element.Increment = increment;
            Element.Maximum = maximum;
        }

        static double Pressure(double flow)
        {
            // For example, 1000^1.85 is about 354,813, so Pressure(1000) is about 100 − 35.5 =
            // 64.5.
            return 100 - 0.0001 * Math.Pow(flow, 1.85);
        }

        EPSFireFlowResultsTableEditorModel Results()
        {
            return m_parent.NewEPSFireFlowResultsFormModel().TableModel;
        }

        [Fact]
        public void StartsTitledWithComputeDisabled()
        {
            // With no project open, Compute is disabled and the scenarios button is hidden; the
            // opening test expects both to change once a model is loaded.
            Assert.Equal("EPS Fire Flow Analysis", m_form.Text);
            Assert.False(Control<ToolStripButton>("toolStripButtonCompute").Enabled);
            Assert.False(Control<Button>("buttonScenarios").Visible);
        }

        [Fact]
        public void OpeningAModelBuildsItsFieldsAndResetsTheInput()
        {
            Open();
            m_parent.SetSelectedScenarioIDs(new[] { 7 });
            Element.SelectionSetID = 5;
            Element.Maximum = 1000;
            Element.RangeType = (int)FireFlowRangeType.UserDefined;
            // The second Open must reset the scenario, selection set, maximum and range type set
            // just above.
            Open();
            Assert.Empty(Element.ScenarioIDs);

            ChoiceFieldDefinition selectionSets = (ChoiceFieldDefinition)m_parent.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("SelectionSetID");
            // The choices start with "<None>", followed by the model's selection sets in order.
            Assert.Equal(new[] { "<None>", "Hydrants", "Pipes" }, selectionSets.Choices(0).Cast<Syrofen.Support.Supplement.DictionaryEntryEx>().Select(c => c.Key));
            // The values are boxed, so each expected value must have the same type as its
            // property: 0.0 for the double Maximum, since 0 would not be equal.
            Assert.Equal(new object[] { 0, 0.0, (int)FireFlowRangeType.Range }, new object[] { Element.SelectionSetID, Element.Maximum, Element.RangeType });
            Assert.True(Control<ToolStripButton>("toolStripButtonCompute").Enabled);
            Assert.True(Control<Button>("buttonScenarios").Visible);
        }

        [Fact]
        public void NodeCountTakesJunctionsAndTanksOnly()
        {
            Open();
            // Hydrants counts two because its pipe is not counted; Pipes and the ID 0 (no set)
            // count zero.
            Assert.Equal(2, m_parent.GetFireFlowNodeCount(5));
            Assert.Equal(0, m_parent.GetFireFlowNodeCount(6));
            Assert.Equal(0, m_parent.GetFireFlowNodeCount(0));
        }

        [Fact]
        public void ScenarioCheckRejectsSteadyStateAndKeepsEps()
        {
            Open();
            Assert.False(m_parent.ValidateSelectedScenarioIDs(new[] { 7, 9 }));
            // The message names each non-EPS scenario followed by a newline, here only Steady.
            Assert.Equal(new[] { TextManager.Current["EPSFireFlow_NonEPSScenariosSelected", "Steady" + Environment.NewLine] }, m_messages);

            Assert.True(m_parent.ValidateSelectedScenarioIDs(new[] { 7, 8 }));
            m_parent.SetSelectedScenarioIDs(new[] { 8, 7 });
            // The scenarios were set as 8, 7, but the picker is expected to report them as 7, 8.
            Assert.Equal(new[] { 7, 8 }, m_parent.NewScenarioPickerFormModel().ScenarioPickerListViewEditorModel.CheckedScenarioIds());
            // The valid check on 7 and 8 must add no second message.
            Assert.Single(m_messages);
        }

        [Fact]
        public void RangeFieldsShowAndTakeTheFlowDisplayUnit()
        {
            Open("L/s");
            FieldDefinitionBase minimum = (FieldDefinitionBase)m_parent.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("Minimum");
            // In an L/s model, Element values stay in gpm: 1585.0323141489 gpm ÷ 15.850323141489
            // gpm per L/s gives 100, shown with 2 decimals because the flow formatter uses 0 only
            // for gpm.
            Element.Minimum = 1585.0323141489;
            Assert.Equal("100.00 L/s", minimum.GetText(0) + " " + minimum.UnitLabel);

            minimum.SetText(0, "50");
            // 50 L/s × 15.850323141489 gives about 792.516 gpm.
            Assert.Equal(792.516, Element.Minimum, 3);
        }

        [Fact]
        public void ComputesPressuresOverTheRangeAddingOrReplacingTheDemand()
        {
            Open();
            SetRange(1000, 1000, 2000);
            m_parent.CalculateEPSFireFlow();
            // J-1's lowest pressure is at hour 1, with demand 200; the curve runs 0, 1000, 2000 gpm.
            EPSFireFlowResultsElement junction = Results().GetEPSFireFlowResultsElement(0);
            Assert.Equal(new[] { 7.0, 1, 3600, 200 }, new[] { junction.ScenarioID, junction.NodeID, junction.TimeAtMinimumPressure, junction.DemandAtMinimumPressure });
            // Only the requested flows appear as keys, not the 0 gpm start of the curve.
            Assert.Equal(new[] { 1000.0, 2000 }, junction.PressureVsFlows.Values.Select(p => p.Key));
            // With the default demand type, the fire flow is added to the base demand of 200, so
            // 1000 gpm is read at 1200 on the curve, interpolated between the 1000 and 2000
            // points.
            Assert.Equal(Pressure(1000) + 200 * (Pressure(2000) - Pressure(1000)) / 1000, junction.PressureVsFlows[0].Value, 9);
            // 2000 + 200 = 2200 lies past the curve's 2000 gpm end, and the test expects NaN
            // there.
            Assert.True(double.IsNaN(junction.PressureVsFlows[1].Value));

            Element.FireFlowDemandType = (int)FireFlowDemandType.ReplaceBaseline;
            m_parent.CalculateEPSFireFlow();
            // When the demand is replaced, the pressure at 1000 gpm is read exactly at that curve
            // point.
            Assert.Equal(Pressure(1000), Results().GetEPSFireFlowResultsElement(0).PressureVsFlows[0].Value, 9);
            // One row per node of Hydrants (J-1 and T-1) in the Base scenario.
            Assert.Equal(2, Results().Count);
            Assert.Empty(m_messages);
        }

        [Fact]
        public void ComputesPressuresAtUserDefinedFlows()
        {
            Open();
            // The range is zeroed; once RangeType is UserDefined, the run is expected to use only
            // the user-defined flows.
            SetRange(0, 0, 0);
            Element.RangeType = (int)FireFlowRangeType.UserDefined;
            Element.UserDefinedFlows.Add(500.0);
            Element.UserDefinedFlows.Add(1500.0);
            m_parent.CalculateEPSFireFlow();
            // The flows span 1000 gpm, so the curve runs from 0 to 2000 gpm in steps of 200; with
            // the default demand type they are read over the base demand of 200, at 700 and 1700.
            EPSFireFlowResultsElement junction = Results().GetEPSFireFlowResultsElement(0);
            // 500 + 200 = 700 lies midway between the curve points 600 and 800, so linear
            // interpolation gives their mean; 1700 likewise lies between 1600 and 1800.
            Assert.Equal((Pressure(600) + Pressure(800)) / 2, junction.PressureVsFlows[0].Value, 9);
            Assert.Equal((Pressure(1600) + Pressure(1800)) / 2, junction.PressureVsFlows[1].Value, 9);
        }

        [Fact]
        public void InputChecksEachStopTheRunWithTheirMessage()
        {
            Open();
            // Each case breaks one input of an otherwise valid setup. Flows appear in gpm with no
            // decimals, which is how the flow formatter shows gpm. Increment 300 does not divide
            // the 0 to 1000 range evenly, and a minimum of 1000 leaves the maximum of 1000 no
            // higher. SetRange resets every input the cases change except UserDefinedFlows, so the
            // case that adds −5 has to stay last.
            var cases = new List<Tuple<Action, string>>
            {
                Tuple.Create<Action, string>(() => m_parent.SetSelectedScenarioIDs(new int[0]), TextManager.Current["EPSFF_Validation_NoScenarios"]),
                Tuple.Create<Action, string>(() => m_parent.SetSelectedScenarioIDs(new[] { 9 }), TextManager.Current["EPSFireFlow_NonEPSScenariosSelected", "Steady" + Environment.NewLine]),
                Tuple.Create<Action, string>(() => Element.SelectionSetID = 0, TextManager.Current["EPSFF_Validation_NoSelectionSet"]),
                Tuple.Create<Action, string>(() => Element.SelectionSetID = 6, TextManager.Current["EPSFF_Validation_NoFireFlowNodes", "Pipes"]),
                Tuple.Create<Action, string>(() => Element.Minimum = -1, TextManager.Current["EPSFF_Validation_MinimumInvalid", "-1 gpm", "0 gpm", "1000 gpm"]),
                Tuple.Create<Action, string>(() => Element.Minimum = 1000, TextManager.Current["EPSFF_Validation_MaximumInvalid", "1000 gpm", "1000 gpm"]),
                Tuple.Create<Action, string>(() => Element.Increment = 0, TextManager.Current["EPSFF_Validation_IncrementInvalid", "0 gpm", "0 gpm"]),
                Tuple.Create<Action, string>(() => Element.Increment = 300, TextManager.Current["EPSFF_Validation_IncrementNotEquallyDivided", "300 gpm", "0 gpm", "1000 gpm"]),
                Tuple.Create<Action, string>(() => Element.RangeType = (int)FireFlowRangeType.UserDefined, TextManager.Current["EPSFF_Validation_NoUserDefinedFlows"]),
                Tuple.Create<Action, string>(() =>
                {
                    Element.RangeType = (int)FireFlowRangeType.UserDefined;
                    Element.UserDefinedFlows.Add(-5.0);
                }, TextManager.Current["EPSFF_Validation_InvalidUserDefinedFlow", "-5 gpm", "0 gpm"]),
            };
            foreach (Tuple<Action, string> check in cases)
            {
                // Each pass first runs valid input and checks that results exist, so the
                // HasResults check that follows shows the failed run cleared them.
                SetRange(0, 500, 1000);
                m_parent.CalculateEPSFireFlow();
                Assert.True(m_parent.HasResults);
                // Clearing leaves only the failing run's message to compare.
                m_messages.Clear();

                check.Item1();
                m_parent.CalculateEPSFireFlow();
                Assert.Equal(new[] { check.Item2 }, m_messages);
                Assert.False(m_parent.HasResults);
            }
        }

        [Fact]
        public void AScenarioWithNoActiveNodeEndsTheRunKeepingEarlierResults()
        {
            Open();
            SetRange(0, 500, 1000);
            // Base runs first and yields its two rows; Closed has no active node, which gives the
            // message. The expected count of 2 holds only Base's rows.
            m_parent.SetSelectedScenarioIDs(new[] { 7, 8, 7 });
            m_parent.CalculateEPSFireFlow();
            Assert.Equal(new[] { TextManager.Current["EPSFF_Validation_NoActiveNodes", "Closed", "Hydrants"] }, m_messages);
            Assert.Equal(2, Results().Count);
        }

        [Fact]
        public void ResultsTableShowsEachNodesRowInDisplayUnits()
        {
            Open();
            SetRange(1000, 1000, 2000);
            m_parent.CalculateEPSFireFlow();
            EPSFireFlowResultsTableEditorModel table = Results();
            // Headers take their unit labels from the formatters: hours for time, gpm for flow and
            // psi for pressure.
            Assert.Equal(new[] { "Scenario", "Node", "Time at Minimum Pressure (hours)", "Demand at Minimum Pressure (gpm)",
                "Residual Pressure at 1000 gpm (psi)", "Residual Pressure at 2000 gpm (psi)" }, table.ColumnDefinitions.Select(c => c.FieldDefinition.Header));
            // 3600 s is shown as 1.00 hours, the demand with no decimals, pressure with one
            // decimal, and the NaN pressure at 2000 gpm as an empty cell.
            Assert.Equal(new[] { "Base", "J-1", "1.00", "200", (Pressure(1000) + 200 * (Pressure(2000) - Pressure(1000)) / 1000).ToString("F1"), "" },
                Enumerable.Range(0, 6).Select(column => table.CellText(0, column)));
        }

        [Fact]
        public void ExportWritesTheTableAsCsv()
        {
            Open();
            SetRange(1000, 1000, 2000);
            m_parent.CalculateEPSFireFlow();
            EPSFireFlowResultsFormModel resultsModel = m_parent.NewEPSFireFlowResultsFormModel();
            string file = Path.Combine(m_folder, "results.csv");
            // The results table is written with "," as the separator.
            new FileExportFromFlextableTool(resultsModel.NewFlexTableFormModel()).ExportToFile(resultsModel.TableModel, file, new ProgressIndicatorForm(true, m_form), ",");

            string[] lines = File.ReadAllLines(file);
            // A header line plus one line per node.
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("Scenario,Node,Time at Minimum Pressure (hours),", lines[0]);
            // T-1 has zero demand, so its flows are not shifted: 60 − 0.00002 × 1000^1.85 is about
            // 52.9, and 60 − 0.00002 × 2000^1.85 is about 34.4.
            Assert.Equal("Base,T-1,0.00,0,52.9,34.4", lines[2]);
        }
    }
}
