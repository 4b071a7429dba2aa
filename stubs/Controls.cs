// Stand-in for the host framework's bound controls (Syrofen.Framework.Windows.Forms.Components,
// .Grid.Components, .Grid.Support), which cannot be had: a labelled input over one field
// definition, a grid over a table editor model, and the export of that table to a text file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syrofen.Domain;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.EditorModel;
using Syrofen.Framework.Windows.Forms.Application;
using Syrofen.Framework.Windows.Forms.Forms;
using Syrofen.Support.Supplement;
using Syrofen.Support.Support;

namespace Syrofen.Framework.Windows.Forms.Components
{
    public delegate bool ReadOnlyDelegate(IFieldDefinition fieldDefinition);

    public class ToolStripEx : ToolStrip
    {
    }

    /// <summary>Label, input (a drop-down list for a choice field, else a text box) and unit label.</summary>
    public class FieldDefinitionControl : UserControl
    {
        readonly Label m_label = new Label { TextAlign = ContentAlignment.MiddleLeft };
        readonly TextBox m_text = new TextBox();
        readonly ComboBox m_combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
        readonly Label m_unit = new Label { TextAlign = ContentAlignment.MiddleLeft };
        FieldDefinitionBase m_fieldDefinition;

        public FieldDefinitionControl()
        {
            Controls.AddRange(new Control[] { m_label, m_text, m_combo, m_unit });
            m_text.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    Commit();
                }
            };
            m_text.Leave += (sender, e) => Commit();
            m_combo.SelectionChangeCommitted += (sender, e) =>
            {
                object value = ((DictionaryEntryEx)m_combo.SelectedItem).Value;
                m_fieldDefinition.SetValue(0, value);
                if (ComboSelectionCommitted != null)
                {
                    ComboSelectionCommitted(this, new ComboSelectionCommittedEventArgs(value));
                }
            };
            LabelWidthPercent = 40;
        }

        public event ComboSelectionCommittedEventHandler ComboSelectionCommitted;

        public IFieldDefinition FieldDefinition
        {
            get { return m_fieldDefinition; }
            set
            {
                m_fieldDefinition = (FieldDefinitionBase)value;
                RefreshControls();
            }
        }

        public int ControlWidthPercent { get; set; }
        public string FieldDefinitionName { get; set; }
        public Color InputBackColor { get; set; }
        public int LabelWidthPercent { get; set; }
        public bool ManualSizing { get; set; }
        public ReadOnlyDelegate ReadOnlyDelegate { get; set; }
        public bool SupportsTooltips { get; set; }
        public int TooltipAutoPopDelay { get; set; }
        public bool UnitsContextMenu { get; set; }
        public int UnitWidth { get; set; }
        public bool UseDropdownButton { get; set; }
        public bool UseExtraEditButton2 { get; set; }

        /// <summary>Shows the field definition's label, value and unit anew.</summary>
        public void RefreshControls()
        {
            ChoiceFieldDefinition choice = m_fieldDefinition as ChoiceFieldDefinition;
            m_label.Text = m_fieldDefinition == null ? string.Empty : m_fieldDefinition.Label;
            m_unit.Text = m_fieldDefinition == null ? string.Empty : m_fieldDefinition.UnitLabel;
            m_text.Text = m_fieldDefinition == null || choice != null ? string.Empty : m_fieldDefinition.GetText(0);
            m_text.Visible = choice == null;
            m_combo.Visible = choice != null;
            m_combo.Items.Clear();
            if (choice != null)
            {
                m_combo.DisplayMember = choice.ChoiceDisplayMember;
                foreach (DictionaryEntryEx item in choice.Choices(0))
                {
                    m_combo.Items.Add(item);
                    if (Equals(item.Value, choice.Value))
                    {
                        m_combo.SelectedItem = item;
                    }
                }
            }
            OnLayout(new LayoutEventArgs(this, null));
        }

        void Commit()
        {
            if (m_fieldDefinition == null || m_text.Text == m_fieldDefinition.GetText(0))
            {
                return;
            }
            try
            {
                m_fieldDefinition.SetText(0, m_text.Text);
            }
            catch (FormatException)
            {
            }
            m_text.Text = m_fieldDefinition.GetText(0);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int labelWidth = Width * LabelWidthPercent / 100;
            int unitWidth = string.IsNullOrEmpty(m_unit.Text) ? 0 : 40;
            m_label.SetBounds(0, 0, labelWidth, Height);
            m_text.SetBounds(labelWidth, 0, Width - labelWidth - unitWidth, Height);
            m_combo.SetBounds(labelWidth, 0, Width - labelWidth - unitWidth, Height);
            m_unit.SetBounds(Width - unitWidth, 0, unitWidth, Height);
        }
    }
}

namespace Syrofen.Framework.Windows.Forms.Grid.Components
{
    /// <summary>A grid over a table editor model: a row an element, a column a column definition.</summary>
    public class FlexGridControl : UserControl
    {
        readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
        SelectableDisconnectedObjectEditorModelBase m_tableModel;

        public FlexGridControl()
        {
            Controls.Add(m_grid);
            m_grid.CellEndEdit += (sender, e) =>
            {
                try
                {
                    m_tableModel.ColumnDefinitions[e.ColumnIndex].FieldDefinition.SetText(e.RowIndex, Convert.ToString(m_grid[e.ColumnIndex, e.RowIndex].Value));
                }
                catch (FormatException)
                {
                }
                m_grid[e.ColumnIndex, e.RowIndex].Value = m_tableModel.CellText(e.RowIndex, e.ColumnIndex);
                OnItemsChanged(new ItemsChangedEventArgs(ItemChangeType.DataChanged, new System.Collections.ArrayList()));
            };
        }

        public event ItemsChangedEventHandler ItemsChanged;

        public bool AllowGlobalEdit { get; set; }
        public bool AllowQueryBasedFiltering { get; set; }
        public object ApplicationModel { get; set; }
        public bool IsDockingWindow { get; set; }
        public bool ListViewMode { get; set; }
        public ModelingElementType QueryModelingElementType { get; set; }
        public bool RefreshAfterGlobalEdit { get; set; }
        public bool SupportsColumnTooltips { get; set; }

        public ITableEditorModel TableModel
        {
            get { return m_tableModel; }
            set
            {
                if (m_tableModel != null)
                {
                    m_tableModel.ItemsChanged -= TableModel_ItemsChanged;
                }
                m_tableModel = (SelectableDisconnectedObjectEditorModelBase)value;
                if (m_tableModel != null)
                {
                    m_tableModel.ItemsChanged += TableModel_ItemsChanged;
                }
                ForceRefreshIfNeeded();
            }
        }

        void TableModel_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            ForceRefreshIfNeeded();
            OnItemsChanged(e);
        }

        void OnItemsChanged(ItemsChangedEventArgs e)
        {
            if (ItemsChanged != null)
            {
                ItemsChanged(this, e);
            }
        }

        /// <summary>Builds the columns and rows anew from the table model.</summary>
        public void ForceRefreshIfNeeded()
        {
            m_grid.Columns.Clear();
            if (m_tableModel == null)
            {
                return;
            }
            m_grid.ReadOnly = !m_tableModel.AllowEdit;
            foreach (ColumnDefinition column in m_tableModel.ColumnDefinitions)
            {
                m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column.FieldDefinition.Header, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            DataGridViewRow[] rows = new DataGridViewRow[m_grid.Columns.Count == 0 ? 0 : m_tableModel.Count];
            for (int row = 0; row < rows.Length; row++)
            {
                rows[row] = new DataGridViewRow();
                rows[row].CreateCells(m_grid, Enumerable.Range(0, m_grid.Columns.Count).Select(column => (object)m_tableModel.CellText(row, column)).ToArray());
            }
            m_grid.Rows.AddRange(rows);
        }

        public void DeleteSelectedItems()
        {
            if (m_tableModel != null && m_tableModel.AllowRemove)
            {
                m_tableModel.Remove(m_grid.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.RowIndex).ToList());
            }
        }
    }
}

namespace Syrofen.Framework.Windows.Forms.Grid.Support
{
    public class FileExportFromFlextableTool
    {
        public FileExportFromFlextableTool(FlexTableFormModel formModel)
        {
        }

        /// <summary>Writes the table as shown: a line of column headers, then a line a row.</summary>
        public void ExportToFile(ITableEditorModel tableModel, string fileName, IProgressIndicator progress, string delimiter)
        {
            SelectableDisconnectedObjectEditorModelBase table = (SelectableDisconnectedObjectEditorModelBase)tableModel;
            Func<IEnumerable<string>, string> line = texts => string.Join(delimiter, texts.Select(t => t.Contains(delimiter) || t.Contains("\"") ? "\"" + t.Replace("\"", "\"\"") + "\"" : t));
            try
            {
                progress.AddTask(Path.GetFileName(fileName));
                progress.BeginTask(table.Count);
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    writer.WriteLine(line(table.ColumnDefinitions.Select(c => c.FieldDefinition.Header)));
                    for (int row = 0; row < table.Count; row++)
                    {
                        writer.WriteLine(line(Enumerable.Range(0, table.ColumnDefinitions.Count).Select(column => table.CellText(row, column))));
                        progress.IncrementStep();
                    }
                }
                progress.EndTask();
            }
            finally
            {
                progress.Done();
            }
        }
    }
}
