using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syrofen.Domain;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Support;
using Syrofen.Framework.Windows.Forms.Components;
using Syrofen.Framework.Windows.Forms.Forms;
using Syrofen.Framework.Windows.Forms.Grid.Components;
using Syrofen.Idaho.Application;
using Syrofen.Support.Library;
using Syrofen.Support.NumericalMethods;
using Syrofen.Support.Support;

namespace WaterObjects.Net.EPSFireFlow.Forms
{
	partial class EPSFireFlowForm {
		IContainer components;
		Label labelModelFilename;
		TextBox textBoxFilename;
		Button buttonScenarios;
		FieldDefinitionControl fieldDefinitionControlSelectionSets;
		Label labelNodeCount;
		GroupBox groupBoxFireFlowRange;
		Panel panelFireFlowRange;
		FieldDefinitionControl fieldDefinitionControlMaximum;
		FieldDefinitionControl fieldDefinitionControlIncrement;
		FieldDefinitionControl fieldDefinitionControlMinimum;
		Panel panelUserDefined;
		FieldDefinitionControl fieldDefinitionControlFireFlowRangeType;
		FlexGridControl flexGridControlUserDefined;
		ToolStripButton toolStripButtonNewFlow;
		ToolStripButton toolStripButtonDeleteFlow;
		ToolStripEx toolStripUserDefinedFlows;
		ToolStrip toolStripEPSFireFlow;
		private ToolStripButton toolStripButtonBrowse;
		private ToolStripButton toolStripButtonCompute;
		private ToolStripButton toolStripButtonResults;
		private FieldDefinitionControl fieldDefinitionControlDemandType;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EPSFireFlowForm));
			labelModelFilename = new Label();
			textBoxFilename = new TextBox();
			buttonScenarios = new Button();
			fieldDefinitionControlSelectionSets = new FieldDefinitionControl();
			labelNodeCount = new Label();
			groupBoxFireFlowRange = new GroupBox();
			panelFireFlowRange = new Panel();
			fieldDefinitionControlMaximum = new FieldDefinitionControl();
			fieldDefinitionControlMinimum = new FieldDefinitionControl();
			fieldDefinitionControlIncrement = new FieldDefinitionControl();
			fieldDefinitionControlFireFlowRangeType = new FieldDefinitionControl();
			panelUserDefined = new Panel();
			flexGridControlUserDefined = new FlexGridControl();
			toolStripUserDefinedFlows = new ToolStripEx();
			toolStripButtonNewFlow = new ToolStripButton();
			toolStripButtonDeleteFlow = new ToolStripButton();
			toolStripEPSFireFlow = new ToolStrip();
			toolStripButtonBrowse = new ToolStripButton();
			toolStripButtonCompute = new ToolStripButton();
			toolStripButtonResults = new ToolStripButton();
			fieldDefinitionControlDemandType = new FieldDefinitionControl();
			groupBoxFireFlowRange.SuspendLayout();
			panelFireFlowRange.SuspendLayout();
			panelUserDefined.SuspendLayout();
			toolStripUserDefinedFlows.SuspendLayout();
			toolStripEPSFireFlow.SuspendLayout();
			SuspendLayout();
			// 
			// labelModelFilename
			// 
			labelModelFilename.AutoSize = true;
			labelModelFilename.Location = new Point(12, 16);
			labelModelFilename.Name = "labelModelFilename";
			labelModelFilename.Size = new Size(103, 13);
			labelModelFilename.TabIndex = 0;
			labelModelFilename.Text = "labelModelFilename:";
			// 
			// textBoxFilename
			// 
			textBoxFilename.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxFilename.Location = new Point(70, 13);
			textBoxFilename.Name = "textBoxFilename";
			textBoxFilename.ReadOnly = true;
			textBoxFilename.Size = new Size(311, 20);
			textBoxFilename.TabIndex = 1;
			// 
			// buttonScenarios
			// 
			buttonScenarios.Location = new Point(12, 39);
			buttonScenarios.Name = "buttonScenarios";
			buttonScenarios.Size = new Size(75, 25);
			buttonScenarios.TabIndex = 3;
			buttonScenarios.Text = "[Scenarios]";
			buttonScenarios.UseVisualStyleBackColor = true;
			buttonScenarios.Visible = false;
			buttonScenarios.Click += buttonScenarios_Click;
			// 
			// fieldDefinitionControlSelectionSets
			// 
			fieldDefinitionControlSelectionSets.ControlWidthPercent = 60;
			fieldDefinitionControlSelectionSets.FieldDefinition = null;
			fieldDefinitionControlSelectionSets.FieldDefinitionName = null;
			fieldDefinitionControlSelectionSets.InputBackColor = Color.Empty;
			fieldDefinitionControlSelectionSets.LabelWidthPercent = 40;
			fieldDefinitionControlSelectionSets.Location = new Point(12, 70);
			fieldDefinitionControlSelectionSets.ManualSizing = true;
			fieldDefinitionControlSelectionSets.Name = "fieldDefinitionControlSelectionSets";
			fieldDefinitionControlSelectionSets.ReadOnlyDelegate = null;
			fieldDefinitionControlSelectionSets.Size = new Size(286, 22);
			fieldDefinitionControlSelectionSets.SupportsTooltips = false;
			fieldDefinitionControlSelectionSets.TabIndex = 4;
			fieldDefinitionControlSelectionSets.TooltipAutoPopDelay = 0;
			fieldDefinitionControlSelectionSets.UnitsContextMenu = false;
			fieldDefinitionControlSelectionSets.UnitWidth = 0;
			fieldDefinitionControlSelectionSets.UseDropdownButton = false;
			fieldDefinitionControlSelectionSets.UseExtraEditButton2 = false;
			fieldDefinitionControlSelectionSets.Visible = false;
			fieldDefinitionControlSelectionSets.ComboSelectionCommitted += fieldDefinitionControlSelectionSets_ComboSelectionCommitted;
			// 
			// labelNodeCount
			// 
			labelNodeCount.AutoSize = true;
			labelNodeCount.Location = new Point(304, 75);
			labelNodeCount.Name = "labelNodeCount";
			labelNodeCount.Size = new Size(52, 13);
			labelNodeCount.TabIndex = 5;
			labelNodeCount.Text = "[X nodes]";
			labelNodeCount.Visible = false;
			// 
			// groupBoxFireFlowRange
			// 
			groupBoxFireFlowRange.Controls.Add(panelFireFlowRange);
			groupBoxFireFlowRange.Controls.Add(fieldDefinitionControlFireFlowRangeType);
			groupBoxFireFlowRange.Controls.Add(panelUserDefined);
			groupBoxFireFlowRange.Location = new Point(12, 126);
			groupBoxFireFlowRange.Name = "groupBoxFireFlowRange";
			groupBoxFireFlowRange.Size = new Size(286, 231);
			groupBoxFireFlowRange.TabIndex = 7;
			groupBoxFireFlowRange.TabStop = false;
			groupBoxFireFlowRange.Text = "groupBox1";
			groupBoxFireFlowRange.Visible = false;
			// 
			// panelFireFlowRange
			// 
			panelFireFlowRange.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panelFireFlowRange.Controls.Add(fieldDefinitionControlMaximum);
			panelFireFlowRange.Controls.Add(fieldDefinitionControlMinimum);
			panelFireFlowRange.Controls.Add(fieldDefinitionControlIncrement);
			panelFireFlowRange.Location = new Point(6, 47);
			panelFireFlowRange.Name = "panelFireFlowRange";
			panelFireFlowRange.Size = new Size(274, 178);
			panelFireFlowRange.TabIndex = 1;
			// 
			// fieldDefinitionControlMaximum
			// 
			fieldDefinitionControlMaximum.ControlWidthPercent = 65;
			fieldDefinitionControlMaximum.FieldDefinition = null;
			fieldDefinitionControlMaximum.FieldDefinitionName = null;
			fieldDefinitionControlMaximum.InputBackColor = Color.Empty;
			fieldDefinitionControlMaximum.LabelWidthPercent = 35;
			fieldDefinitionControlMaximum.Location = new Point(3, 59);
			fieldDefinitionControlMaximum.ManualSizing = true;
			fieldDefinitionControlMaximum.Name = "fieldDefinitionControlMaximum";
			fieldDefinitionControlMaximum.ReadOnlyDelegate = null;
			fieldDefinitionControlMaximum.Size = new Size(268, 22);
			fieldDefinitionControlMaximum.SupportsTooltips = false;
			fieldDefinitionControlMaximum.TabIndex = 2;
			fieldDefinitionControlMaximum.TooltipAutoPopDelay = 0;
			fieldDefinitionControlMaximum.UseDropdownButton = false;
			fieldDefinitionControlMaximum.UseExtraEditButton2 = false;
			// 
			// fieldDefinitionControlMinimum
			// 
			fieldDefinitionControlMinimum.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			fieldDefinitionControlMinimum.ControlWidthPercent = 65;
			fieldDefinitionControlMinimum.FieldDefinition = null;
			fieldDefinitionControlMinimum.FieldDefinitionName = null;
			fieldDefinitionControlMinimum.InputBackColor = Color.Empty;
			fieldDefinitionControlMinimum.LabelWidthPercent = 35;
			fieldDefinitionControlMinimum.Location = new Point(3, 3);
			fieldDefinitionControlMinimum.ManualSizing = true;
			fieldDefinitionControlMinimum.Name = "fieldDefinitionControlMinimum";
			fieldDefinitionControlMinimum.ReadOnlyDelegate = null;
			fieldDefinitionControlMinimum.Size = new Size(268, 22);
			fieldDefinitionControlMinimum.SupportsTooltips = false;
			fieldDefinitionControlMinimum.TabIndex = 0;
			fieldDefinitionControlMinimum.TooltipAutoPopDelay = 0;
			fieldDefinitionControlMinimum.UseDropdownButton = false;
			fieldDefinitionControlMinimum.UseExtraEditButton2 = false;
			// 
			// fieldDefinitionControlIncrement
			// 
			fieldDefinitionControlIncrement.ControlWidthPercent = 65;
			fieldDefinitionControlIncrement.FieldDefinition = null;
			fieldDefinitionControlIncrement.FieldDefinitionName = null;
			fieldDefinitionControlIncrement.InputBackColor = Color.Empty;
			fieldDefinitionControlIncrement.LabelWidthPercent = 35;
			fieldDefinitionControlIncrement.Location = new Point(3, 31);
			fieldDefinitionControlIncrement.ManualSizing = true;
			fieldDefinitionControlIncrement.Name = "fieldDefinitionControlIncrement";
			fieldDefinitionControlIncrement.ReadOnlyDelegate = null;
			fieldDefinitionControlIncrement.Size = new Size(268, 22);
			fieldDefinitionControlIncrement.SupportsTooltips = false;
			fieldDefinitionControlIncrement.TabIndex = 1;
			fieldDefinitionControlIncrement.TooltipAutoPopDelay = 0;
			fieldDefinitionControlIncrement.UseDropdownButton = false;
			fieldDefinitionControlIncrement.UseExtraEditButton2 = false;
			// 
			// fieldDefinitionControlFireFlowRangeType
			// 
			fieldDefinitionControlFireFlowRangeType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			fieldDefinitionControlFireFlowRangeType.ControlWidthPercent = 65;
			fieldDefinitionControlFireFlowRangeType.FieldDefinition = null;
			fieldDefinitionControlFireFlowRangeType.FieldDefinitionName = null;
			fieldDefinitionControlFireFlowRangeType.InputBackColor = Color.Empty;
			fieldDefinitionControlFireFlowRangeType.LabelWidthPercent = 35;
			fieldDefinitionControlFireFlowRangeType.Location = new Point(9, 19);
			fieldDefinitionControlFireFlowRangeType.ManualSizing = true;
			fieldDefinitionControlFireFlowRangeType.Name = "fieldDefinitionControlFireFlowRangeType";
			fieldDefinitionControlFireFlowRangeType.ReadOnlyDelegate = null;
			fieldDefinitionControlFireFlowRangeType.Size = new Size(268, 22);
			fieldDefinitionControlFireFlowRangeType.SupportsTooltips = false;
			fieldDefinitionControlFireFlowRangeType.TabIndex = 0;
			fieldDefinitionControlFireFlowRangeType.TooltipAutoPopDelay = 0;
			fieldDefinitionControlFireFlowRangeType.UnitsContextMenu = false;
			fieldDefinitionControlFireFlowRangeType.UnitWidth = 0;
			fieldDefinitionControlFireFlowRangeType.UseDropdownButton = false;
			fieldDefinitionControlFireFlowRangeType.UseExtraEditButton2 = false;
			fieldDefinitionControlFireFlowRangeType.ComboSelectionCommitted += fieldDefinitionControlFireFlowRangeType_ComboSelectionCommitted;
			// 
			// panelUserDefined
			// 
			panelUserDefined.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panelUserDefined.Controls.Add(flexGridControlUserDefined);
			panelUserDefined.Controls.Add(toolStripUserDefinedFlows);
			panelUserDefined.Location = new Point(6, 47);
			panelUserDefined.Name = "panelUserDefined";
			panelUserDefined.Size = new Size(274, 178);
			panelUserDefined.TabIndex = 9;
			// 
			// flexGridControlUserDefined
			// 
			flexGridControlUserDefined.AllowGlobalEdit = true;
			flexGridControlUserDefined.AllowQueryBasedFiltering = false;
			flexGridControlUserDefined.ApplicationModel = null;
			flexGridControlUserDefined.BorderStyle = BorderStyle.Fixed3D;
			flexGridControlUserDefined.CausesValidation = false;
			flexGridControlUserDefined.Dock = DockStyle.Fill;
			flexGridControlUserDefined.IsDockingWindow = false;
			flexGridControlUserDefined.ListViewMode = false;
			flexGridControlUserDefined.Location = new Point(0, 25);
			flexGridControlUserDefined.Name = "flexGridControlUserDefined";
			flexGridControlUserDefined.QueryModelingElementType = ModelingElementType.DomainElement;
			flexGridControlUserDefined.RefreshAfterGlobalEdit = false;
			flexGridControlUserDefined.Size = new Size(274, 153);
			flexGridControlUserDefined.SupportsColumnTooltips = false;
			flexGridControlUserDefined.TabIndex = 0;
			flexGridControlUserDefined.TableModel = null;
			flexGridControlUserDefined.ItemsChanged += flexGridControlUserDefined_ItemsChanged;
			// 
			// toolStripUserDefinedFlows
			// 
			toolStripUserDefinedFlows.GripStyle = ToolStripGripStyle.Hidden;
			toolStripUserDefinedFlows.Items.AddRange(new ToolStripItem[] {
					toolStripButtonNewFlow,
					toolStripButtonDeleteFlow});
			toolStripUserDefinedFlows.Location = new Point(0, 0);
			toolStripUserDefinedFlows.Name = "toolStripUserDefinedFlows";
			toolStripUserDefinedFlows.Size = new Size(274, 25);
			toolStripUserDefinedFlows.TabIndex = 1;
			toolStripUserDefinedFlows.Text = "toolStrip1";
			// 
			// toolStripButtonNewFlow
			// 
			toolStripButtonNewFlow.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonNewFlow.Image = (Image) resources.GetObject("toolStripButtonNewFlow.Image");
			toolStripButtonNewFlow.ImageTransparentColor = Color.Magenta;
			toolStripButtonNewFlow.Name = "toolStripButtonNewFlow";
			toolStripButtonNewFlow.Size = new Size(23, 22);
			toolStripButtonNewFlow.Text = "toolStripButton1";
			toolStripButtonNewFlow.Click += toolStripButtonNewFlow_Click;
			// 
			// toolStripButtonDeleteFlow
			// 
			toolStripButtonDeleteFlow.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonDeleteFlow.Image = (Image) resources.GetObject("toolStripButtonDeleteFlow.Image");
			toolStripButtonDeleteFlow.ImageTransparentColor = Color.Magenta;
			toolStripButtonDeleteFlow.Name = "toolStripButtonDeleteFlow";
			toolStripButtonDeleteFlow.Size = new Size(23, 22);
			toolStripButtonDeleteFlow.Text = "toolStripButton1";
			toolStripButtonDeleteFlow.Click += toolStripButtonDeleteFlow_Click;
			// 
			// toolStripEPSFireFlow
			// 
			toolStripEPSFireFlow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			toolStripEPSFireFlow.Dock = DockStyle.None;
			toolStripEPSFireFlow.GripStyle = ToolStripGripStyle.Hidden;
			toolStripEPSFireFlow.Items.AddRange(new ToolStripItem[] {
					toolStripButtonBrowse,
					toolStripButtonCompute,
					toolStripButtonResults});
			toolStripEPSFireFlow.Location = new Point(384, 11);
			toolStripEPSFireFlow.Name = "toolStripEPSFireFlow";
			toolStripEPSFireFlow.Size = new Size(72, 25);
			toolStripEPSFireFlow.TabIndex = 2;
			toolStripEPSFireFlow.Text = "toolStrip1";
			// 
			// toolStripButtonBrowse
			// 
			toolStripButtonBrowse.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonBrowse.Image = (Image) resources.GetObject("toolStripButtonBrowse.Image");
			toolStripButtonBrowse.ImageTransparentColor = Color.Magenta;
			toolStripButtonBrowse.Name = "toolStripButtonBrowse";
			toolStripButtonBrowse.Size = new Size(23, 22);
			toolStripButtonBrowse.Text = "toolStripButton1";
			toolStripButtonBrowse.Click += buttonBrowse_Click;
			// 
			// toolStripButtonCompute
			// 
			toolStripButtonCompute.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonCompute.Enabled = false;
			toolStripButtonCompute.Image = (Image) resources.GetObject("toolStripButtonCompute.Image");
			toolStripButtonCompute.ImageTransparentColor = Color.Magenta;
			toolStripButtonCompute.Name = "toolStripButtonCompute";
			toolStripButtonCompute.Size = new Size(23, 22);
			toolStripButtonCompute.Text = "toolStripButton1";
			toolStripButtonCompute.Click += computeToolStripMenuItem_Click;
			// 
			// toolStripButtonResults
			// 
			toolStripButtonResults.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonResults.Enabled = false;
			toolStripButtonResults.Image = (Image) resources.GetObject("toolStripButtonResults.Image");
			toolStripButtonResults.ImageTransparentColor = Color.Magenta;
			toolStripButtonResults.Name = "toolStripButtonResults";
			toolStripButtonResults.Size = new Size(23, 22);
			toolStripButtonResults.Text = "toolStripButton2";
			toolStripButtonResults.Click += resultsToolStripMenuItem_Click;
			// 
			// fieldDefinitionControlDemandType
			// 
			fieldDefinitionControlDemandType.ControlWidthPercent = 60;
			fieldDefinitionControlDemandType.FieldDefinition = null;
			fieldDefinitionControlDemandType.FieldDefinitionName = null;
			fieldDefinitionControlDemandType.InputBackColor = Color.Empty;
			fieldDefinitionControlDemandType.LabelWidthPercent = 40;
			fieldDefinitionControlDemandType.Location = new Point(12, 98);
			fieldDefinitionControlDemandType.ManualSizing = true;
			fieldDefinitionControlDemandType.Name = "fieldDefinitionControlDemandType";
			fieldDefinitionControlDemandType.ReadOnlyDelegate = null;
			fieldDefinitionControlDemandType.Size = new Size(286, 22);
			fieldDefinitionControlDemandType.SupportsTooltips = false;
			fieldDefinitionControlDemandType.TabIndex = 6;
			fieldDefinitionControlDemandType.TooltipAutoPopDelay = 0;
			fieldDefinitionControlDemandType.UnitsContextMenu = false;
			fieldDefinitionControlDemandType.UnitWidth = 0;
			fieldDefinitionControlDemandType.UseDropdownButton = false;
			fieldDefinitionControlDemandType.UseExtraEditButton2 = false;
			fieldDefinitionControlDemandType.Visible = false;
			// 
			// EPSFireFlowForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(464, 361);
			Controls.Add(fieldDefinitionControlDemandType);
			Controls.Add(toolStripEPSFireFlow);
			Controls.Add(groupBoxFireFlowRange);
			Controls.Add(labelNodeCount);
			Controls.Add(buttonScenarios);
			Controls.Add(textBoxFilename);
			Controls.Add(labelModelFilename);
			Controls.Add(fieldDefinitionControlSelectionSets);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "EPSFireFlowForm";
			helpProviderSyrofenForm.SetShowHelp(this, false);
			Text = "Form1";
			groupBoxFireFlowRange.ResumeLayout(false);
			panelFireFlowRange.ResumeLayout(false);
			panelUserDefined.ResumeLayout(false);
			panelUserDefined.PerformLayout();
			toolStripUserDefinedFlows.ResumeLayout(false);
			toolStripUserDefinedFlows.PerformLayout();
			toolStripEPSFireFlow.ResumeLayout(false);
			toolStripEPSFireFlow.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
