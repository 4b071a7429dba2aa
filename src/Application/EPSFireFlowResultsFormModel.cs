/*
 * Backs the results form. It keeps the results manager passed in by the parent model and, on first
 * use, builds from it a table editor model bound to the current numeric presentation manager and
 * project, which NewFlexTableFormModel wraps for display. Dispose releases the table model, and
 * the next access to TableModel builds a new one.
 */
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Manager;
using Syrofen.Framework.Support;
using Syrofen.Support.Support;
using WaterObjects.Net.EPSFireFlow.EditorModel;
using WaterObjects.Net.EPSFireFlow.Domain;
using Syrofen.Framework.Windows.Forms.Application;

namespace WaterObjects.Net.EPSFireFlow.Application
{
    public class EPSFireFlowResultsFormModel : Syrofen.Framework.Application.SyrofenFormModel
    {
        public EPSFireFlowResultsFormModel(IApplicationModel applicationModel, EPSFireFlowResultsElementManager resultsManager)
            : base("EPSFireFlowResultsFormModel", applicationModel)
        {
            // The manager is kept by reference, so results the parent model adds later appear
            // through this model.
            ResultsManager = resultsManager;
        }

        #region Model Derived Properties

        public EPSFireFlowResultsTableEditorModel TableModel
        {
            get
            {
                if (m_tableModel == null)
                {
                    // The current project is cast with as, so a project that is not an
                    // IDomainProject reaches the table model as null.
                    m_tableModel = new EPSFireFlowResultsTableEditorModel(ResultsManager, CurrentNumericPresentationManager, ((Syrofen.Framework.Application.IProjectApplicationModel)DomainApplicationModel).ProjectManager.CurrentProject as Syrofen.Framework.Application.IDomainProject);
                }
                return m_tableModel;
            }
        }

        #endregion

        #region UI Logic

        public override void Dispose()
        {
            if (m_tableModel != null)
            {
                m_tableModel.Dispose();
            }
            m_tableModel = null;
            base.Dispose();
        }

        /// <summary>
        /// <para>Generates a new flex table model to represent the Table Model.</para>
        /// </summary>
        public Syrofen.Framework.Windows.Forms.Application.FlexTableFormModel NewFlexTableFormModel()
        {
            // Each call makes a new flex table form model around the shared TableModel, with a
            // fresh definition event channel.
            return new Syrofen.Framework.Windows.Forms.Application.FlexTableFormModel(DomainApplicationModel, TableModel,
              new Syrofen.Framework.Manager.FlexTableDefinitionEventChannel(), null, string.Empty, null, false,
              null);
        }

        #endregion

        #region Properties

        private EPSFireFlowResultsElementManager ResultsManager
        {
            get;
            set;
        }
        #endregion
        #region Class Members
        private EPSFireFlowResultsTableEditorModel m_tableModel;
        #endregion


    }
}
