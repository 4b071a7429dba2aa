// Stand-in for the host framework's Windows Forms layer (Syrofen.Framework.Windows.Forms.*),
// which cannot be had: form bases with their load/close order and saved places, the progress
// window, the scenario picker, message boxes and dialogs, and the form models around them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Manager;
using Syrofen.Framework.Windows.Forms.Application;
using Syrofen.Framework.Windows.Forms.Library;
using Syrofen.Support.Support;

namespace Syrofen.Framework.Windows.Forms.Library
{
    public static class MessageBoxLibrary
    {
        /// <summary>Where set (by a test), takes each message's text instead of showing it.</summary>
        public static Action<string> MessageHandler;

        public static void ShowInfo(IWin32Window owner, string text, string caption)
        {
            Show(owner, text, caption, MessageBoxIcon.Information);
        }

        public static void ShowWarning(IWin32Window owner, string text, string caption)
        {
            Show(owner, text, caption, MessageBoxIcon.Warning);
        }

        static void Show(IWin32Window owner, string text, string caption, MessageBoxIcon icon)
        {
            if (MessageHandler != null)
            {
                MessageHandler(text);
                return;
            }
            MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, icon);
        }
    }

    public static class FormLibrary
    {
        public static DialogResult ShowDialog(Form form, IWin32Window owner, bool disposeAfter)
        {
            try
            {
                return form.ShowDialog(owner);
            }
            finally
            {
                if (disposeAfter)
                {
                    form.Dispose();
                }
            }
        }
    }
}

namespace Syrofen.Framework.Windows.Forms.Application
{
    public class ApplicationContextBase
    {
        public ApplicationContextBase(ApplicationMode mode, bool flag)
        {
        }
    }

    public class SyrofenParentFormUIModelBase
    {
        public SyrofenParentFormUIModelBase(SyrofenParentFormModel parentFormModel)
        {
            SyrofenParentFormModel = parentFormModel;
        }

        public SyrofenParentFormModel SyrofenParentFormModel { get; private set; }
    }

    public class FlexTableFormModel
    {
        public FlexTableFormModel(IDomainApplicationModel applicationModel, ITableEditorModel tableModel, FlexTableDefinitionEventChannel channel,
            object a, string b, object c, bool d, object e)
        {
            TableModel = tableModel;
        }

        public ITableEditorModel TableModel { get; private set; }
    }
}

namespace Syrofen.Framework.Windows.Forms.Forms
{
    public class SyrofenForm : Form
    {
        protected HelpProvider helpProviderSyrofenForm;

        public SyrofenForm(SyrofenFormModel formModel)
        {
            FormModel = formModel;
            helpProviderSyrofenForm = new HelpProvider();
            Load += (sender, e) => SyrofenForm_Load(sender, e);
            FormClosing += (sender, e) => SyrofenForm_Closing(sender, e);
            FormClosed += (sender, e) => SyrofenForm_Closed(sender, e);
        }

        public SyrofenFormModel FormModel { get; private set; }

        protected virtual void InitializeBindings()
        {
        }

        protected virtual void InitializeText()
        {
        }

        protected virtual void InitializeVisually()
        {
        }

        protected virtual void InitializeEvents()
        {
        }

        protected virtual void DisposeEvents()
        {
        }

        protected virtual void RefreshBoundControls(object sender, EventArgs e)
        {
        }

        protected virtual void SyrofenForm_Load(object sender, EventArgs e)
        {
            InitializeText();
            InitializeVisually();
            InitializeBindings();
            InitializeEvents();
        }

        protected virtual void SyrofenForm_Closing(object sender, CancelEventArgs e)
        {
        }

        protected virtual void SyrofenForm_Closed(object sender, EventArgs e)
        {
            DisposeEvents();
        }

        string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Syrofen", Name + ".settings"); }
        }

        /// <summary>Puts the form where and as large as it was when it last closed.</summary>
        protected void LoadFormSettings()
        {
            if (File.Exists(SettingsFile))
            {
                int[] bounds = Array.ConvertAll(File.ReadAllText(SettingsFile).Split(' '), int.Parse);
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle(bounds[0], bounds[1], bounds[2], bounds[3]);
            }
        }

        protected void SaveFormSettings()
        {
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllText(SettingsFile, string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", bounds.X, bounds.Y, bounds.Width, bounds.Height));
        }
    }

    public class SyrofenParentForm : SyrofenForm
    {
        public SyrofenParentForm(SyrofenParentFormModel parentFormModel)
            : base(parentFormModel)
        {
        }

        public SyrofenParentFormModel ParentFormModel
        {
            get { return (SyrofenParentFormModel)FormModel; }
        }

        public void StartApplication(ApplicationContextBase context)
        {
            System.Windows.Forms.Application.Run(this);
        }

        protected OpenFileDialog NewOpenFileDialog()
        {
            return new OpenFileDialog { Filter = "Model files (*.xml)|*.xml|All files (*.*)|*.*" };
        }

        protected bool CloseCurrentFile()
        {
            ParentFormModel.CloseProject();
            return true;
        }

        /// <summary>Opens the model file; says why in a warning where it cannot.</summary>
        protected bool OpenFile(string fileName)
        {
            IDomainProject project;
            try
            {
                project = new DomainProject(fileName);
            }
            catch (Exception e)
            {
                ShowWarning(string.Format("{0} could not be opened as a model: {1}", fileName, e.Message));
                return false;
            }
            ParentFormModel.OpenProject(project);
            return true;
        }

        protected void ShowWarning(string text)
        {
            MessageBoxLibrary.ShowWarning(this, text, Text);
        }
    }

    public class ComboSelectionCommittedEventArgs : EventArgs
    {
        public ComboSelectionCommittedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public delegate void ComboSelectionCommittedEventHandler(object sender, ComboSelectionCommittedEventArgs e);

    /// <summary>The task's text, a bar and a Stop button; clicks are taken as steps advance.</summary>
    public class ProgressIndicatorForm : Form, IProgressIndicator
    {
        readonly IWin32Window m_owner;
        readonly Label m_task = new Label { Dock = DockStyle.Top, Height = 24 };
        readonly ProgressBar m_bar = new ProgressBar { Dock = DockStyle.Top };
        readonly Button m_stop = new Button { Text = "Stop", Dock = DockStyle.Bottom };

        public ProgressIndicatorForm(bool canAbort, IWin32Window owner)
        {
            m_owner = owner;
            m_stop.Visible = canAbort;
            m_stop.Click += (sender, e) => IsAborted = true;
            Controls.AddRange(new Control[] { m_bar, m_task, m_stop });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
        }

        public bool IsAborted { get; private set; }

        public void AddTask(string text)
        {
            m_task.Text = text;
            if (!Visible)
            {
                Show(m_owner);
            }
            System.Windows.Forms.Application.DoEvents();
        }

        public void IncrementTask()
        {
            System.Windows.Forms.Application.DoEvents();
        }

        public void BeginTask(int steps)
        {
            m_bar.Maximum = steps;
            m_bar.Value = 0;
        }

        public void IncrementStep()
        {
            m_bar.Value = Math.Min(m_bar.Value + 1, m_bar.Maximum);
            System.Windows.Forms.Application.DoEvents();
        }

        public void EndTask()
        {
            m_bar.Value = m_bar.Maximum;
        }

        public void Done()
        {
            Close();
            Dispose();
        }
    }

    /// <summary>OK/Cancel dialog with the project's scenarios in a checked list.</summary>
    public class ScenarioPickerForm : Form
    {
        public ScenarioPickerForm(ScenarioPickerFormModel formModel)
        {
            ScenarioPickerListViewEditorModel listModel = formModel.ScenarioPickerListViewEditorModel;
            CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            for (int i = 0; i < listModel.Scenarios.Count; i++)
            {
                list.Items.Add(listModel.Scenarios[i].Label, listModel.Checked[i]);
            }
            list.ItemCheck += (sender, e) => listModel.Checked[e.Index] = e.NewValue == CheckState.Checked;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.AddRange(new Control[] { list, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(280, 240);
        }
    }
}
