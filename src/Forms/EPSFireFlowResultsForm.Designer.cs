using System;
using System.Windows.Forms;
using Syrofen.Framework.Windows.Forms.Grid.Components;
using Syrofen.Support;

namespace WaterObjects.Net.EPSFireFlow.Forms
{
	/// <summary>Form designer.</summary>
	public partial class EPSFireFlowResultsForm
	{
		#region Windows Forms Designer generated code

	   /// <summary>
	   /// Clean up any resources being used.
	   /// </summary>
	   protected override void Dispose( bool disposing )
	   {
		  if ( disposing && ( components != null ) )
		  {
			 components.Dispose();
		  }
		  base.Dispose( disposing );
	   }

	   private void InitializeComponent()
	   {
		  System.ComponentModel.ComponentResourceManager resources = ( new System.ComponentModel.ComponentResourceManager( typeof( EPSFireFlowResultsForm ) ) );
		  this.flexGridControlResults = new Syrofen.Framework.Windows.Forms.Grid.Components.FlexGridControl();
		  this.toolStripResults = new System.Windows.Forms.ToolStrip();
		  this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
		  this.toolStripResults.SuspendLayout();
		  this.SuspendLayout();
		  // 
		  // flexGridControlResults
		  // 
		  this.flexGridControlResults.AllowGlobalEdit = true;
		  this.flexGridControlResults.AllowQueryBasedFiltering = false;
		  this.flexGridControlResults.ApplicationModel = null;
		  this.flexGridControlResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		  this.flexGridControlResults.CausesValidation = false;
		  this.flexGridControlResults.Dock = System.Windows.Forms.DockStyle.Fill;
		  this.flexGridControlResults.IsDockingWindow = false;
		  this.flexGridControlResults.ListViewMode = false;
		  this.flexGridControlResults.Location = new System.Drawing.Point( 0, 25 );
		  this.flexGridControlResults.Name = "flexGridControlResults";
		  this.flexGridControlResults.QueryModelingElementType = Syrofen.Domain.ModelingElementType.Pipe;
		  this.flexGridControlResults.RefreshAfterGlobalEdit = false;
		  this.flexGridControlResults.Size = new System.Drawing.Size( 464, 256 );
		  this.flexGridControlResults.SupportsColumnTooltips = false;
		  this.flexGridControlResults.TabIndex = 0;
		  this.flexGridControlResults.TableModel = null;
		  // 
		  // toolStripResults
		  // 
		  this.toolStripResults.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		  this.toolStripResults.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonExport});
		  this.toolStripResults.Location = new System.Drawing.Point( 0, 0 );
		  this.toolStripResults.Name = "toolStripResults";
		  this.toolStripResults.Size = new System.Drawing.Size( 464, 25 );
		  this.toolStripResults.TabIndex = 1;
		  this.toolStripResults.Text = "toolStrip1";

		  //
		  // toolStripButtonExport
		  //
		  this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		  this.toolStripButtonExport.Image = ( ( System.Drawing.Image )( resources.GetObject( "toolStripButtonExport.Image" ) ) );
		  this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
		  this.toolStripButtonExport.Name = "toolStripButtonExport";
		  this.toolStripButtonExport.Size = new System.Drawing.Size( 23, 22 );
		  this.toolStripButtonExport.Text = "toolStripButton1";
		  this.toolStripButtonExport.Click += new System.EventHandler( this.toolStripButtonExport_Click );
		  // 
		  // EPSFireFlowResultsForm
		  // 
		  this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  this.ClientSize = new System.Drawing.Size( 464, 281 );
		  this.Controls.Add( this.flexGridControlResults );
		  this.Controls.Add( this.toolStripResults );
		  this.Name = "EPSFireFlowResultsForm";
		  this.helpProviderSyrofenForm.SetShowHelp( this, false );
		  this.Text = "EPSFireFlowResultsForm";
		  this.toolStripResults.ResumeLayout( false );
		  this.toolStripResults.PerformLayout();
		  this.ResumeLayout( false );
		  this.PerformLayout();

	   }

	   #endregion

	   private System.ComponentModel.IContainer components;
	   FlexGridControl flexGridControlResults;
	   private ToolStrip toolStripResults;
	   private ToolStripButton toolStripButtonExport;
	}
}
