using System;
using System.Windows.Forms;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Windows.Forms.Forms;
using Syrofen.Framework.Windows.Forms.Grid.Support;
using Syrofen.Support.Support;
using WaterObjects.Net.EPSFireFlow.Application;

namespace WaterObjects.Net.EPSFireFlow.Forms
{
	/// <summary>Form.</summary>
	public partial class EPSFireFlowResultsForm : SyrofenForm
	{
        #region Constructors

		/// <summary>Initializes a new instance of the EPSFireFlowResultsForm class.</summary>
		/// <param name="formModel">FormModel this form is operating with.</param>
        public EPSFireFlowResultsForm( SyrofenFormModel formModel ) : base( formModel )
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region Initialization

		/// <summary>Initialize bindings.</summary>
		/// <remarks>Each form must this method to bind the form's controls with their domain counterparts.
		/// It is suggested that form controls do not have domain information, such as ID's or descriptions.
		/// Instead, the Form should use a specialized data container for displaying data on a control and
		/// a different specialized data container for performing calculations.  The form can manage the
		/// information contained by these two types of data container.</remarks>
		protected override void InitializeBindings()
		{
            // The explicit cast throws if the model's table model is not an ITableEditorModel.
            flexGridControlResults.TableModel = (ITableEditorModel)EPSFireFlowResultsFormModel.TableModel;
		}

		/// <summary>Initializes all the text for the components on the form.</summary>
		protected override void InitializeText()
		{
			// The window title comes from the form model's label, so the model must be an
			// SyrofenContainerControlModel or this cast throws.
			this.Text = ( (SyrofenContainerControlModel)FormModel ).Label;

			// Tooltip text is looked up by the button's control name, so renaming the control
			// changes the lookup key.
			toolStripButtonExport.ToolTipText = Syrofen.Support.Support.TextManager.Current[ this.toolStripButtonExport.Name ];
		}

		/// <summary>Sets visual properties on the main form components, such as font, font size, colors, etc.</summary>
		/// <remarks>This is where the initial state of the components on the form is set.</remarks>
		protected override void InitializeVisually()
		{
			this.Icon = GraphicResourceManager.Current[ "flextable" ];

			// Index 0 below is the export image, the only entry in this list; adding images ahead
			// of it would shift the index.
			ImageList imageList = new ImageList();
			imageList.Images.Add( GraphicResourceManager.Current[ "export" ] );
			toolStripResults.ImageList = imageList;
			toolStripButtonExport.ImageIndex = 0;
		}

	    private EPSFireFlowResultsFormModel EPSFireFlowResultsFormModel
	    {
	        get
	        {
	            // Yields null when the form model is another type, and callers use it without a
	            // check.
	            return FormModel as EPSFireFlowResultsFormModel;
	        }
	    }

		#endregion Initialization

		#region Event Handlers

		/// <summary>Event handler for when the form is loaded.</summary>
		/// <param name="sender">Sender of event.</param>
		/// <param name="e">Event arguments.</param>
		protected override void SyrofenForm_Load( object sender, EventArgs e )
		{
			LoadFormSettings();

			base.SyrofenForm_Load( sender, e );
		}

		/// <summary>Event handler for when the form is closed.</summary>
		/// <param name="sender">Sender of event.</param>
		/// <param name="e">Event arguments.</param>
		protected override void SyrofenForm_Closed( object sender, EventArgs e )
		{
			SaveFormSettings();

			base.SyrofenForm_Closed( sender, e );
		}

		private void toolStripButtonExport_Click( object sender, EventArgs e )
		{
			using ( System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog() )
			{
				saveFileDialog.AddExtension = true;
				saveFileDialog.DefaultExt = "csv";
				saveFileDialog.Filter = Syrofen.Support.Support.TextManager.Current[ "CSVFilter" ] + "|*.csv";
				saveFileDialog.OverwritePrompt = true;
				saveFileDialog.ShowHelp = false;
				saveFileDialog.Title = Syrofen.Support.Support.TextManager.Current[ "SaveCSVTitle" ];
				// Nothing is exported when the dialog is cancelled; an existing file is replaced only
				// after the overwrite prompt.
				if ( saveFileDialog.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
				{
					FileExportFromFlextableTool fileExportFromFlextableTool = new FileExportFromFlextableTool( EPSFireFlowResultsFormModel.NewFlexTableFormModel() );
					// The comma delimiter matches the .csv extension set on the dialog; the progress
					// form is owned by this form.
					fileExportFromFlextableTool.ExportToFile( flexGridControlResults.TableModel, saveFileDialog.FileName, new Syrofen.Framework.Windows.Forms.Forms.ProgressIndicatorForm( true, this ), "," );
				}
			}
		}
		#endregion
   }
}
