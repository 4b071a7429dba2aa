// Stand-in for the host program's application shell (Syrofen.Framework.Application,
// Syrofen.Idaho.Application, Syrofen.LicensingFacade), which cannot be had: the application
// model, its project manager (one model file open at a time), form models and licensing. The
// licensing stand-in grants nothing: its only licence is an unlicensed one, with no key.
using System;
using System.Linq;
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.LicensingFacade;
using Syrofen.Support.Support;
using Syrofen.Support.Units;

namespace Syrofen.LicensingFacade
{
    public enum LicensePlatformType
    {
        PipeScheduling
    }

    public interface ILicense
    {
    }

    public interface ILicensedFeatureSet
    {
        ILicense GetActiveLicense();
    }

    /// <summary>No feature is licensed here: the active licence is always an unlicensed one.</summary>
    class LicensedFeatureSet : ILicensedFeatureSet
    {
        class UnlicensedLicense : ILicense
        {
        }

        public ILicense GetActiveLicense()
        {
            return new UnlicensedLicense();
        }
    }
}

namespace Syrofen.Framework.Application
{
    public interface IApplicationModel
    {
        IUserInterface UserInterface { get; }
        ILicensedFeatureSet LicensedFeatureSet { get; }
    }

    public interface IProjectApplicationModel : IApplicationModel
    {
        IProjectManager ProjectManager { get; }
    }

    public interface IDomainApplicationModel : IProjectApplicationModel
    {
    }

    public interface IUserInterface
    {
        object OwnerWindow { get; }
    }

    public interface IProject
    {
        NumericPresentationManager NumericPresentationManager { get; }
        bool IsOpen { get; }
        void MakeClean();
        string FullPath { get; }
    }

    public interface IDomainProject : IProject
    {
        IDomainDataSet DomainDataSet { get; }
    }

    public class ProjectEventArgs : EventArgs
    {
        public ProjectEventArgs(IProject project)
        {
            Project = project;
        }

        public IProject Project { get; private set; }
    }

    public delegate void ProjectEventHandler(object sender, ProjectEventArgs e);

    public interface IProjectManager
    {
        event ProjectEventHandler ProjectOpened;
        event ProjectEventHandler ProjectClosed;
        IProject CurrentProject { get; }
    }

    /// <summary>A model file; its constructor throws where the file is unreadable or no model.</summary>
    class DomainProject : IDomainProject
    {
        public DomainProject(string fileName)
        {
            DomainDataSet data = new DomainDataSet(fileName);
            DomainDataSet = data;
            FullPath = data.FileName;
            NumericPresentationManager = new NumericPresentationManager(data.FlowUnit, data.PressureUnit);
        }

        public IDomainDataSet DomainDataSet { get; private set; }
        public NumericPresentationManager NumericPresentationManager { get; private set; }
        public string FullPath { get; private set; }
        public bool IsOpen { get; set; }

        /// <summary>The tool never edits the model file, so there is nothing to save.</summary>
        public void MakeClean()
        {
        }
    }

    class ProjectManager : IProjectManager
    {
        public event ProjectEventHandler ProjectOpened;
        public event ProjectEventHandler ProjectClosed;

        public IProject CurrentProject { get; private set; }

        public void Open(DomainProject project)
        {
            project.IsOpen = true;
            CurrentProject = project;
            if (ProjectOpened != null)
            {
                ProjectOpened(this, new ProjectEventArgs(project));
            }
        }

        public void Close()
        {
            DomainProject project = (DomainProject)CurrentProject;
            project.IsOpen = false;
            CurrentProject = null;
            if (ProjectClosed != null)
            {
                ProjectClosed(this, new ProjectEventArgs(project));
            }
        }
    }

    /// <summary>The parent form's project events, raised after the project manager's own.</summary>
    public class ProjectEventChannel
    {
        public event ProjectEventHandler ProjectOpened;
        public event ProjectEventHandler ProjectClosed;

        internal void Raise(bool opened, object sender, ProjectEventArgs e)
        {
            ProjectEventHandler handler = opened ? ProjectOpened : ProjectClosed;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }

    public enum ApplicationMode
    {
        Background
    }

    public class SyrofenContainerControlModel
    {
        protected SyrofenContainerControlModel(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The text of the model's name in the string table.</summary>
        public virtual string Label
        {
            get { return TextManager.Current[Name]; }
        }

        public virtual void Dispose()
        {
        }
    }

    public class SyrofenFormModel : SyrofenContainerControlModel
    {
        public SyrofenFormModel(string name, IApplicationModel applicationModel)
            : base(name)
        {
            ApplicationModel = applicationModel;
        }

        public IApplicationModel ApplicationModel { get; private set; }

        public IDomainApplicationModel DomainApplicationModel
        {
            get { return ApplicationModel as IDomainApplicationModel; }
        }

        public NumericPresentationManager CurrentNumericPresentationManager
        {
            get
            {
                IProject project = DomainApplicationModel.ProjectManager.CurrentProject;
                return project == null ? null : project.NumericPresentationManager;
            }
        }
    }

    public class SyrofenParentFormModel : SyrofenFormModel
    {
        public SyrofenParentFormModel(IApplicationModel applicationModel)
            : base("SyrofenParentFormModel", applicationModel)
        {
            ProjectEventChannel = new ProjectEventChannel();
        }

        public ProjectEventChannel ProjectEventChannel { get; private set; }

        ProjectManager ProjectManager
        {
            get { return (ProjectManager)DomainApplicationModel.ProjectManager; }
        }

        public IProject CurrentProject
        {
            get { return ProjectManager.CurrentProject; }
        }

        internal void OpenProject(IDomainProject project)
        {
            ProjectManager.Open((DomainProject)project);
            ProjectEventChannel_ProjectOpened(this, new ProjectEventArgs(CurrentProject));
        }

        internal void CloseProject()
        {
            IProject project = CurrentProject;
            if (project != null)
            {
                ProjectManager.Close();
                ProjectEventChannel_ProjectClosed(this, new ProjectEventArgs(project));
            }
        }

        protected virtual void ProjectEventChannel_ProjectOpened(object sender, ProjectEventArgs e)
        {
            ProjectEventChannel.Raise(true, sender, e);
        }

        protected virtual void ProjectEventChannel_ProjectClosed(object sender, ProjectEventArgs e)
        {
            ProjectEventChannel.Raise(false, sender, e);
        }
    }

    /// <summary>The project's scenarios, checked or not.</summary>
    public class ScenarioPickerListViewEditorModel
    {
        internal ScenarioPickerListViewEditorModel(IDomainProject project, HmIDCollection checkedIDs)
        {
            Scenarios = ((ModelingElementManager)project.DomainDataSet.ScenarioManager).Elements;
            Checked = Scenarios.Select(s => checkedIDs.Contains(s.ID)).ToArray();
        }

        internal System.Collections.Generic.List<ModelElement> Scenarios { get; private set; }
        internal bool[] Checked { get; private set; }

        public int[] CheckedScenarioIds()
        {
            return Scenarios.Where((s, i) => Checked[i]).Select(s => s.ID).ToArray();
        }
    }

    public class ScenarioPickerFormModel : SyrofenFormModel
    {
        readonly IDomainProject m_project;
        ScenarioPickerListViewEditorModel m_listModel;

        public ScenarioPickerFormModel(string name, IApplicationModel applicationModel, IDomainProject project)
            : base(name, applicationModel)
        {
            m_project = project;
        }

        protected virtual HmIDCollection GetScenarioIdsToBeCheckedToStartWith()
        {
            return new HmIDCollection();
        }

        public ScenarioPickerListViewEditorModel ScenarioPickerListViewEditorModel
        {
            get { return m_listModel ?? (m_listModel = new ScenarioPickerListViewEditorModel(m_project, GetScenarioIdsToBeCheckedToStartWith())); }
        }
    }
}

namespace Syrofen.Idaho.Application
{
    using Syrofen.Framework.Windows.Forms.Application;

    public class IdahoApplicationModel : IDomainApplicationModel
    {
        public IdahoApplicationModel(LicensePlatformType platform, string version, string[] args)
        {
            ProjectManager = new ProjectManager();
            LicensedFeatureSet = new LicensedFeatureSet();
        }

        public IUserInterface UserInterface { get; internal set; }
        public ILicensedFeatureSet LicensedFeatureSet { get; private set; }
        public IProjectManager ProjectManager { get; private set; }

        /// <summary>Nothing in the stand-in fails the application, so this stays 0.</summary>
        public int ExitCode { get; private set; }
    }

    public class IdahoParentFormModel : SyrofenParentFormModel
    {
        public IdahoParentFormModel(IApplicationModel applicationModel)
            : base(applicationModel)
        {
        }

        public IDomainProject CurrentDomainProject
        {
            get { return CurrentProject as IDomainProject; }
        }

        /// <summary>Runs the engine on the scenario; true on failure.</summary>
        protected bool Compute(int scenarioID)
        {
            return ((DomainDataSet)CurrentDomainProject.DomainDataSet).Engine.Compute(scenarioID);
        }
    }

    /// <summary>The application's user interface: its main window owns the dialogs.</summary>
    public class IdahoParentFormUIModel : SyrofenParentFormUIModelBase, IUserInterface
    {
        public IdahoParentFormUIModel(IdahoParentFormModel parentFormModel)
            : base(parentFormModel)
        {
        }

        public object OwnerWindow
        {
            get { return System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null; }
        }

        public void InitializeOnStartUp()
        {
            ((IdahoApplicationModel)SyrofenParentFormModel.ApplicationModel).UserInterface = this;
        }

        public void CloseParentFormUIModel()
        {
            SyrofenParentFormModel.CloseProject();
            SyrofenParentFormModel.Dispose();
        }
    }
}
