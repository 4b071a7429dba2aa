/*
 * Drives the fire-flow window: it binds the designer's controls to field definitions and a table
 * model from the form model's editor model, and shows or hides them as the project event channel
 * reports a project opened or closed. Input edits, selection-set changes and grid data changes all
 * funnel into clearing stored results and disabling the Results button, so results shown always
 * come from the current inputs. Compute validates the active control, runs the calculation and,
 * when results exist, opens the results dialog at once. The range-type value picks which of two
 * stacked panels is on top.
 */
using System;
using System.Windows.Forms;

using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Support;
using Syrofen.Idaho.Application;
using Syrofen.Support.Support;

using WaterObjects.Net.EPSFireFlow.Application;
using Syrofen.Framework.Windows.Forms.Application;
using Syrofen.Framework.Windows.Forms.Forms;
using Syrofen.Framework.Windows.Forms.Library;

namespace WaterObjects.Net.EPSFireFlow.Forms
{
	public partial class EPSFireFlowForm: SyrofenParentForm {
		public EPSFireFlowForm(SyrofenParentFormUIModelBase parentFormUIModel): base(parentFormUIModel.SyrofenParentFormModel) {
			// The `as` cast leaves this property null when the supplied UI model is of another
			// type; the base constructor receives the inner parent form model instead.
			ParentFormUIModel = parentFormUIModel as IdahoParentFormUIModel;

			InitializeComponent();
		}

		IdahoParentFormUIModel ParentFormUIModel {
			get;
			set;
		}

		EPSFireFlowParentFormModel EPSFireFlowParentFormModel {
			get {
				// Returns null if the parent form model is another type, so every member access
				// below assumes the EPS fire-flow model was supplied.
				return ParentFormModel as EPSFireFlowParentFormModel;
			}
		}

		#region Initialize Methods

		protected override void InitializeBindings() {
			// Starts the count at zero; the selection-set handler replaces it with the real count
			// once a set is committed.
			labelNodeCount.Text = TextManager.Current["NodeCount", "0"];

			// Each control is bound by looking up a field definition by name on the editor model;
			// this method runs again on every project open so the controls pick up the new
			// project's definitions.
			fieldDefinitionControlSelectionSets.FieldDefinition =
					EPSFireFlowParentFormModel.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("SelectionSetID");

			fieldDefinitionControlDemandType.FieldDefinition =
					EPSFireFlowParentFormModel.EPSFireFlowEditorModel.BindingFieldDefinitionNamed (
							"FireFlowDemandType");
			
			fieldDefinitionControlFireFlowRangeType.FieldDefinition =
					EPSFireFlowParentFormModel.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("RangeType");

			fieldDefinitionControlMinimum.FieldDefinition =
					EPSFireFlowParentFormModel.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("Minimum");
			
			fieldDefinitionControlIncrement.FieldDefinition =
					EPSFireFlowParentFormModel.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("Increment");

			fieldDefinitionControlMaximum.FieldDefinition =
					EPSFireFlowParentFormModel.EPSFireFlowEditorModel.BindingFieldDefinitionNamed("Maximum");

			flexGridControlUserDefined.TableModel = EPSFireFlowParentFormModel.EPSFireFlowEditorModel.FireFlowRangeElementTableEditorModel;

			buttonScenarios.Text = TextManager.Current[buttonScenarios.Name];
		}

		protected override void InitializeText() {
			labelModelFilename.Text = TextManager.Current[labelModelFilename.Name];

			groupBoxFireFlowRange.Text = TextManager.Current[groupBoxFireFlowRange.Name];

			toolStripButtonNewFlow.ToolTipText = TextManager.Current[toolStripButtonNewFlow.Name];
			toolStripButtonDeleteFlow.ToolTipText = TextManager.Current[toolStripButtonDeleteFlow.Name];

			// The window caption comes from the form model, not from the text manager like the
			// other labels.
			Text = FormModel.Label;

			toolStripButtonBrowse.ToolTipText = TextManager.Current["buttonBrowse"];
			toolStripButtonCompute.ToolTipText = TextManager.Current["EPSFireFlow_Compute"];
			toolStripButtonResults.Text = TextManager.Current[toolStripButtonResults.Name];
		}

		protected override void InitializeVisually() {
			// The image list is shared by both tool strips, so the indices set below depend on the
			// order of these Add calls: 0 new, 1 delete, 2 open, 3 compute, 4 flextable.
			Icon = (System.Drawing.Icon) GraphicResourceManager.Current["fireflow"];

			ImageList imageList = new ImageList();
			imageList.Images.Add((System.Drawing.Icon) GraphicResourceManager.Current["new"]);
			imageList.Images.Add((System.Drawing.Icon) GraphicResourceManager.Current["delete"]);
			imageList.Images.Add((System.Drawing.Icon) GraphicResourceManager.Current["open"]);
			imageList.Images.Add((System.Drawing.Icon) GraphicResourceManager.Current["compute"]);
			imageList.Images.Add((System.Drawing.Icon) GraphicResourceManager.Current["flextable"]);
			toolStripUserDefinedFlows.ImageList = imageList;

			toolStripButtonNewFlow.ImageIndex = 0;
			toolStripButtonDeleteFlow.ImageIndex = 1;

			toolStripEPSFireFlow.ImageList = imageList;
			toolStripButtonBrowse.ImageIndex = 2;
			toolStripButtonCompute.ImageIndex = 3;
			toolStripButtonResults.ImageIndex = 4;
		}

		/// <summary>
		/// Every subscription here has a matching removal in DisposeEvents; adding one without the
		/// other leaves the form attached to long-lived channels.
		/// </summary>
		protected override void InitializeEvents() {
			// Application level events
			ParentFormModel.ProjectEventChannel.ProjectOpened +=
					ProjectEventChannel_ProjectOpened;

			ParentFormModel.ProjectEventChannel.ProjectClosed +=
					ProjectEventChannel_ProjectClosed;

			// Editor Model Events
			EPSFireFlowParentFormModel.EPSFireFlowEditorModel.ItemsChanged +=
					EPSFireFlowEditorModel_ItemsChanged;
			
			EPSFireFlowParentFormModel.EPSFireFlowEditorModel.FormatChanged +=
					EPSFireFlowEditorModel_FormatChanged;
		}

		protected override void DisposeEvents() {
			// Application level events
			ParentFormModel.ProjectEventChannel.ProjectOpened -=
					ProjectEventChannel_ProjectOpened;

			// Project-channel handlers are removed before the disposed check, while the
			// editor-model handlers below are only removed when the form is not yet disposed.
			ParentFormModel.ProjectEventChannel.ProjectClosed -=
					ProjectEventChannel_ProjectClosed;

			if(IsDisposed) {
				return;
			}
			EPSFireFlowParentFormModel.EPSFireFlowEditorModel.ItemsChanged -=
					EPSFireFlowEditorModel_ItemsChanged;

			EPSFireFlowParentFormModel.EPSFireFlowEditorModel.FormatChanged -=
					EPSFireFlowEditorModel_FormatChanged;
		}

		#endregion

		#region Overridable Methods

		protected override void RefreshBoundControls(object aoSender, EventArgs aea) {
			// New projects do not always rebind the controls, so checking that there is a IsOpen
			if(ParentFormModel.CurrentProject != null && ParentFormModel.CurrentProject.IsOpen) {
				fieldDefinitionControlSelectionSets.RefreshControls();
				fieldDefinitionControlDemandType.RefreshControls();
				fieldDefinitionControlFireFlowRangeType.RefreshControls();
				fieldDefinitionControlMinimum.RefreshControls();
				fieldDefinitionControlIncrement.RefreshControls();
				fieldDefinitionControlMaximum.RefreshControls();

				if (fieldDefinitionControlFireFlowRangeType.FieldDefinition != null) {
					// The unboxing cast requires Value to hold a boxed int. Zero puts the
					// min/increment/max panel on top; any other value shows the user-defined grid.
					// Both panels share the same location and size, so BringToFront alone decides
					// which one is visible.
					int selected = (int) fieldDefinitionControlFireFlowRangeType.FieldDefinition.Value;

					if(selected == 0) {
						// Flow Range
						panelFireFlowRange.BringToFront();
					}
					else {
						// User Defined
						panelUserDefined.BringToFront();
					}
				}

				if(flexGridControlUserDefined.TableModel != null) {
					// Skipped while no table model is bound, which is the case until the first
					// project opens.
					flexGridControlUserDefined.ForceRefreshIfNeeded();
				}
			}
		}
		#endregion

		#region Event Handlers

		void EPSFireFlowEditorModel_FormatChanged(object aobject, FormatChangeEventArgs afea) {
			RefreshBoundControls(this, afea);
		}

		void EPSFireFlowEditorModel_ItemsChanged(object aobject, ItemsChangedEventArgs e) {
			RefreshBoundControls(this, e);

			// Clear results anytime data is edited ob the global grid
			if(e.ItemChangeType == ItemChangeType.DataChanged) {
				// Only data edits invalidate results; other item change types just refresh the
				// bound controls.
				EPSFireFlowParentFormModel.ClearResults();
				toolStripButtonResults.Enabled = false;
			}
		}

		protected override void SyrofenForm_Load(object sender, EventArgs e) {
			// Saved settings are loaded before the base load handler runs.
			LoadFormSettings();
			base.SyrofenForm_Load(sender, e);
		}

		protected override void SyrofenForm_Closing(object sender, System.ComponentModel.CancelEventArgs acea)
		{
			if (ParentFormModel.CurrentProject != null)
			{
				// Marks the project clean both while closing and after close.
				ParentFormModel.CurrentProject.MakeClean();
			}

			base.SyrofenForm_Closing(sender, acea);
		}

		protected override void SyrofenForm_Closed(object sender, EventArgs e) {
			if(ParentFormModel.CurrentProject != null) {
				ParentFormModel.CurrentProject.MakeClean();
			}

			SaveFormSettings();

			base.SyrofenForm_Closed(sender, e);
		}

		void ProjectEventChannel_ProjectOpened(object aobject, ProjectEventArgs apea) {
			// Rebinds first so the refresh at the end reads the new project's field definitions;
			// Compute becomes available but Results stays off until a calculation succeeds.
			InitializeBindings();

			buttonScenarios.Visible = true;
			fieldDefinitionControlSelectionSets.Visible = true;
			fieldDefinitionControlDemandType.Visible = true;
			labelNodeCount.Visible = true;
			groupBoxFireFlowRange.Visible = true;

			toolStripButtonCompute.Enabled = true;
			toolStripButtonResults.Enabled = false;

			RefreshBoundControls(this, EventArgs.Empty);
		}

		void ProjectEventChannel_ProjectClosed(object aobject, ProjectEventArgs apea) {
			// The channel can still raise this after the form is disposed, so control access is
			// skipped then.
			if(IsDisposed) {
				return;
			}

			// Clearing the field definitions detaches the controls from the closed project;
			// RefreshBoundControls does nothing until another project is open.
			fieldDefinitionControlDemandType.FieldDefinition = null;
			fieldDefinitionControlFireFlowRangeType.FieldDefinition = null;
			fieldDefinitionControlIncrement.FieldDefinition = null;
			fieldDefinitionControlMaximum.FieldDefinition = null;
			fieldDefinitionControlMinimum.FieldDefinition = null;
			fieldDefinitionControlSelectionSets.FieldDefinition = null;

			toolStripButtonCompute.Enabled = false;
			toolStripButtonResults.Enabled = false;

			buttonScenarios.Visible = false;
			fieldDefinitionControlSelectionSets.Visible = false;
			fieldDefinitionControlDemandType.Visible = false;
			labelNodeCount.Visible = false;
			groupBoxFireFlowRange.Visible = false;
		}

		void buttonBrowse_Click(object sender, EventArgs e) {
			using(OpenFileDialog openFileDialog = NewOpenFileDialog()) {
				if(openFileDialog.ShowDialog(this) == DialogResult.OK) {
					if (ParentFormModel.CurrentProject != null)
					{
						// The current project is marked clean before CloseCurrentFile runs.
						ParentFormModel.CurrentProject.MakeClean();
					}

					// Short-circuit evaluation means OpenFile is only attempted when closing the
					// current file succeeds, and the filename box changes only when both succeed.
					if(CloseCurrentFile() && OpenFile(openFileDialog.FileName)) {
						textBoxFilename.Text = ParentFormModel.CurrentProject.FullPath;
					}
				}
			}
		}

		void fieldDefinitionControlFireFlowRangeType_ComboSelectionCommitted(object sender, ComboSelectionCommittedEventArgs e) {
			// Uses the same rule as RefreshBoundControls: zero shows the flow-range panel,
			// anything else the user-defined panel.
			int selected = (int) e.Value;

			if(selected == 0) {
				// Flow Range
				panelFireFlowRange.BringToFront();
			}
			else {
				// User Defined
				panelUserDefined.BringToFront();
			}
		}

		void toolStripButtonNewFlow_Click(object sender, EventArgs e) {
			if(flexGridControlUserDefined.TableModel != null) {
				// Does nothing when no project has bound a table model to the grid.
				flexGridControlUserDefined.TableModel.AddNew();
			}
		}

		void toolStripButtonDeleteFlow_Click(object sender, EventArgs e) {
			flexGridControlUserDefined.DeleteSelectedItems();
		}

		void fieldDefinitionControlSelectionSets_ComboSelectionCommitted (object sender, ComboSelectionCommittedEventArgs e) {
			int selectionId = (int) e.Value;

			// The node count label is recomputed for each committed selection set, any
			// previous results are dropped and Results is disabled.
			int nodeCount = EPSFireFlowParentFormModel.GetFireFlowNodeCount (selectionId);
			labelNodeCount.Text = TextManager.Current["NodeCount", nodeCount.ToString()];

			EPSFireFlowParentFormModel.ClearResults();
			toolStripButtonResults.Enabled = false;
		}

		void buttonScenarios_Click (object sender, EventArgs e) {
			ScenarioPickerFormModel pickerFormModel = EPSFireFlowParentFormModel.NewScenarioPickerFormModel();
			ScenarioPickerForm pickerForm = new ScenarioPickerForm (pickerFormModel);

			try {
				// The caption is set on Load so it replaces whatever text the picker form assigns
				// itself.
				pickerForm.Load += (s, arg) => {
					pickerForm.Text = TextManager.Current["EPSFireFlow_ScenarioSelection"];
				};

				pickerForm.FormClosing += (sdr, fce) => {
					if (pickerForm.DialogResult == DialogResult.OK) {
						// Scenario ID validation must be performed when dialog is closing.
						// This prevents users from circumventing the check for 0 scenarios
						// by selecting and clearing the default check box.
						if (!EPSFireFlowParentFormModel.ValidateSelectedScenarioIDs(
							pickerFormModel.ScenarioPickerListViewEditorModel.CheckedScenarioIds()
						)) {
							// Cancelling keeps the picker open, so the selected IDs are only
							// stored after validation passes and the dialog returns OK.
							fce.Cancel = true;
						}
					}
				};

				if (FormLibrary.ShowDialog (pickerForm, this, false) == DialogResult.OK) {
					EPSFireFlowParentFormModel.SetSelectedScenarioIDs (pickerFormModel.ScenarioPickerListViewEditorModel.CheckedScenarioIds());
				}
			}
			finally {
				// Disposed in finally so the picker is released even if validation or storing the
				// IDs throws.
				pickerForm.Dispose();
			}
		}

		void computeToolStripMenuItem_Click (object sender, EventArgs e) {

			// this causes a validation issue, forcing the column grid to commit its changes
			// to the underlying model.
			Control control = ActiveControl;
			// Moving focus away and back makes a control being edited, such as a grid cell, commit
			// its value before the calculation reads the model; when nothing is active the form
			// itself is used as the start point.
			SelectNextControl((ActiveControl ?? this), true, true, false, true);
			if (control != null) {
				control.Select();
			}

			EPSFireFlowParentFormModel.CalculateEPSFireFlow();

			// For example, if the calculation leaves HasResults false, Results stays disabled and
			// no dialog opens; if true, the button is enabled and clicked at once to show the
			// results.
			toolStripButtonResults.Enabled = EPSFireFlowParentFormModel.HasResults;

			if(toolStripButtonResults.Enabled) {
				toolStripButtonResults.PerformClick();
			}
		}

		void resultsToolStripMenuItem_Click (object sender, EventArgs e) {
			// Checked again here because the button can be clicked programmatically from Compute
			// as well as by the user.
			if(EPSFireFlowParentFormModel.HasResults) {
				EPSFireFlowResultsFormModel resultsFireFlowResultsFormModel = EPSFireFlowParentFormModel.NewEPSFireFlowResultsFormModel();
				EPSFireFlowResultsForm resultsForm = new EPSFireFlowResultsForm(resultsFireFlowResultsFormModel);
				FormLibrary.ShowDialog(resultsForm, this, true);
			}
			else {
				ShowWarning(TextManager.Current["EPSFF_NoResultsAvailable"]);
			}
		}

		private void flexGridControlUserDefined_ItemsChanged(object aobject, ItemsChangedEventArgs e) {
			// Mirrors the editor-model handler for edits made directly in the user-defined flows
			// grid.
			if (e.ItemChangeType == ItemChangeType.DataChanged) {
				EPSFireFlowParentFormModel.ClearResults();

				toolStripButtonResults.Enabled = false;
			}
		}

		#endregion
	}
}
