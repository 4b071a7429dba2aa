/*
 * Shows a one-column editable table over the elements of an object list manager, and builds that
 * column from the manager's first supported field. Field and column definitions need a numeric
 * presentation manager. That manager comes from the opened project, so the definitions are rebuilt
 * when a project opens and cleared when it closes.
 */
using Syrofen.Framework.EditorModel;
using Syrofen.Framework.Manager;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using WaterObjects.Net.EPSFireFlow;
using Syrofen.Support.Support;

namespace WaterObjects.Net.EPSFireFlow.EditorModel
{
    public class FireFlowRangeElementTableEditorModel : SelectableDisconnectedObjectEditorModelBase
	{

		public FireFlowRangeElementTableEditorModel( IObjectListManager amanager, IDomainApplicationModel applicationModel ) : base("FireFlowRangeElementTableEditorModel", amanager, null)
		{
            DomainApplicationModel = applicationModel;
            DomainApplicationModel.ProjectManager.ProjectOpened += new ProjectEventHandler(ProjectManager_ProjectOpened);
            DomainApplicationModel.ProjectManager.ProjectClosed += new ProjectEventHandler(ProjectManager_ProjectClosed);

            AllowNew = true;
            AllowEdit = true;
            AllowRemove = true;
		}

	    public override string GetRowLabelAt( int aindex )
	    {
	        return string.Empty;
	    }

		protected override void InitializeFieldDefinitions()
		{
            // With no numeric presentation manager, for example after a project closes, no field
            // is defined and the table stays empty.
            if (NumericPresentationManager == null)
                return;
            // The element manager must report at least one supported field for this index to be
            // valid.
            IField measuringDateField = ElementManager.SupportedFields()[0];
            FieldDefinitions.Add(FieldDefinition.NewFieldDefinition(this, measuringDateField, measuringDateField.Name));
		}

		protected override void InitializeColumnDefinitions()
		{
            if (NumericPresentationManager == null)
                return;
		    // Binds the single column to the field added above, so field definitions must be
		    // initialized first.
		    ColumnDefinitions.Add(new ColumnDefinition(FieldDefinitions[0], 20));
		}

	    #region Project Management
		private IDomainProject Project{get; set;}
		private IDomainApplicationModel DomainApplicationModel{get; set;}

		private void ProjectManager_ProjectOpened( object aobject, ProjectEventArgs apea )
		{
            Project = apea.Project as IDomainProject;
            // The presentation manager is set before rebuilding so the null guards in both
            // Initialize methods pass.
            SetNumericPresentationManager(apea.Project.NumericPresentationManager);

            // Clearing first stops a repeated open from adding a duplicate field and column.
            FieldDefinitions.Clear();
            ColumnDefinitions.Clear();

            InitializeFieldDefinitions();
            InitializeColumnDefinitions();

		}

		private void ProjectManager_ProjectClosed( object aobject, ProjectEventArgs apea )
		{
		    Project = null;
            // Without a presentation manager and definitions, the table has no columns until the
            // next project opens.
            SetNumericPresentationManager(null);
            
		    FieldDefinitions.Clear();
		    ColumnDefinitions.Clear();

		}

		#endregion 

    }
}
