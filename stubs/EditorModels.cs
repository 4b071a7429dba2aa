// Stand-in for the host framework's element lists, fields and editor models (Syrofen.Framework.
// Support, .Manager, .Adapting, .EditorModel), which cannot be had: fields read and write an
// element's property in stored units; field definitions show and take display units and choices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Syrofen.Domain;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Manager;
using Syrofen.Support.Supplement;
using Syrofen.Support.Support;
using Syrofen.Support.Units;

namespace Syrofen.Framework.Support
{
    public interface IChoiceValidater
    {
    }

    public class ChoiceValidaterFactory
    {
        /// <summary>Accepts every value.</summary>
        class NoneChoiceValidater : IChoiceValidater
        {
        }

        static readonly ChoiceValidaterFactory s_current = new ChoiceValidaterFactory();

        public static ChoiceValidaterFactory Current
        {
            get { return s_current; }
        }

        public IChoiceValidater None()
        {
            return new NoneChoiceValidater();
        }
    }
}

namespace Syrofen.Framework.Manager
{
    public interface IObjectListManager
    {
        FieldCollection SupportedFields();
    }

    /// <summary>A live list of elements, made by the derived class's NewElement.</summary>
    public abstract class SelectableObjectListManagerBase : IObjectListManager
    {
        readonly ArrayList m_elements = new ArrayList();

        public abstract FieldCollection SupportedFields();
        public abstract Type ElementType { get; }
        protected abstract object NewElement(object[] aarrayArgs);
        protected abstract void SetDefaultValues(int aiPosition);

        public int Count
        {
            get { return m_elements.Count; }
        }

        public IList Elements()
        {
            return m_elements;
        }

        public object Add(params object[] aarrayArgs)
        {
            object element = NewElement(aarrayArgs);
            m_elements.Add(element);
            SetDefaultValues(m_elements.Count - 1);
            return element;
        }
    }

    public class DisconnectedAttributeDefinition : IAttributeDefinition
    {
        public DisconnectedAttributeDefinition(string name, Type type)
            : this(name, type, null, null, null)
        {
        }

        public DisconnectedAttributeDefinition(string name, Type type, string formatterName, Unit storageUnit, Syrofen.Framework.Support.IChoiceValidater validater)
            : this(name, type, formatterName, storageUnit, validater, null, null, null, 0.0)
        {
        }

        public DisconnectedAttributeDefinition(string name, Type type, string formatterName, Unit storageUnit, Syrofen.Framework.Support.IChoiceValidater validater,
            string labelKey, string category, string description, double defaultValue)
        {
            Name = name;
            Type = type;
            FormatterName = formatterName;
            StorageUnit = storageUnit;
            LabelKey = labelKey;
        }

        public string Name { get; private set; }
        public Type Type { get; private set; }
        public string FormatterName { get; private set; }
        public Unit StorageUnit { get; private set; }
        public string LabelKey { get; private set; }
    }

    /// <summary>A field over a property of the element an ID (or list position) names.</summary>
    public abstract class AttributeModel : IField
    {
        readonly string m_property;

        protected AttributeModel(IAttributeDefinition definition, string property)
        {
            Definition = (DisconnectedAttributeDefinition)definition;
            m_property = property;
        }

        internal DisconnectedAttributeDefinition Definition { get; private set; }

        public string Name
        {
            get { return Definition.Name; }
        }

        protected abstract object Target(int id);

        PropertyInfo Property(object target)
        {
            return target.GetType().GetProperty(m_property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public object GetValue(int id)
        {
            object target = Target(id);
            return Property(target).GetValue(target, null);
        }

        internal void SetValue(int id, object value)
        {
            object target = Target(id);
            Property(target).SetValue(target, value, null);
        }
    }

    public class ObjectListAttributeModel : AttributeModel
    {
        readonly SelectableObjectListManagerBase m_manager;

        public ObjectListAttributeModel(IAttributeDefinition definition, IObjectListManager manager, string property)
            : base(definition, property)
        {
            m_manager = (SelectableObjectListManagerBase)manager;
        }

        protected override object Target(int position)
        {
            return m_manager.Elements()[position];
        }
    }

    public class ObjectAttributeModel : AttributeModel
    {
        readonly object m_target;

        public ObjectAttributeModel(IAttributeDefinition definition, object target, string property)
            : base(definition, property)
        {
            m_target = target;
        }

        protected override object Target(int id)
        {
            return m_target;
        }
    }

    public class FlexTableDefinitionEventChannel
    {
    }
}

namespace Syrofen.Framework.Adapting
{
    public interface IFieldDefinition
    {
        object Value { get; }
    }

    public interface IElementEditorModel
    {
    }

    public interface ITableEditorModel
    {
        void AddNew();
    }

    public delegate IList GetChoicesDelegate(IFieldDefinition fieldDefinition, int idOrPosition);

    public enum ElementIdentifierFormat
    {
        Position
    }

    public enum ItemChangeType
    {
        EditorModelTargetChanged,
        TargetValuesSet,
        DataChanged
    }

    public class ItemsChangedEventArgs : EventArgs
    {
        public ItemsChangedEventArgs(ItemChangeType itemChangeType, IList items)
        {
            ItemChangeType = itemChangeType;
        }

        public ItemChangeType ItemChangeType { get; private set; }
    }

    public delegate void ItemsChangedEventHandler(object sender, ItemsChangedEventArgs e);

    public class FormatChangeEventArgs : EventArgs
    {
    }

    public delegate void FormatChangeEventHandler(object sender, FormatChangeEventArgs e);

    public class FieldDefinitionCollection : List<IFieldDefinition>
    {
    }

    /// <summary>Shows and takes the value of a field of the editor model's element(s).</summary>
    public class FieldDefinitionBase : IFieldDefinition
    {
        public FieldDefinitionBase(IElementEditorModel editorModel, IField field, string name)
        {
            EditorModel = editorModel;
            Field = (AttributeModel)field;
            Name = name;
        }

        public event EventHandler ValueSet;

        public IElementEditorModel EditorModel { get; private set; }
        internal AttributeModel Field { get; private set; }
        internal string Name { get; private set; }

        public object Value
        {
            get { return GetAttributeValue(0); }
        }

        protected virtual object GetAttributeValue(int position)
        {
            return Field.GetValue(position);
        }

        protected virtual string DefaultLabel
        {
            get { return TextManager.Current[string.IsNullOrEmpty(Field.Definition.LabelKey) ? Name : Field.Definition.LabelKey]; }
        }

        internal string Label
        {
            get { return DefaultLabel; }
        }

        internal virtual string UnitLabel
        {
            get { return null; }
        }

        /// <summary>The label with its display unit: a table's column header.</summary>
        internal string Header
        {
            get { return UnitLabel == null ? Label : Label + " (" + UnitLabel + ")"; }
        }

        internal virtual string GetText(int position)
        {
            return Convert.ToString(GetAttributeValue(position), CultureInfo.CurrentCulture);
        }

        internal virtual object ParseText(string text)
        {
            return Convert.ChangeType(text, Field.Definition.Type, CultureInfo.CurrentCulture);
        }

        internal void SetValue(int position, object value)
        {
            Field.SetValue(position, value);
            if (ValueSet != null)
            {
                ValueSet(this, EventArgs.Empty);
            }
        }

        internal void SetText(int position, string text)
        {
            SetValue(position, ParseText(text));
        }
    }

    public class FieldDefinition : FieldDefinitionBase
    {
        public FieldDefinition(IElementEditorModel editorModel, IField field, string name)
            : base(editorModel, field, name)
        {
        }

        /// <summary>A unitized field definition where the field has a formatter, else a plain one.</summary>
        public static IFieldDefinition NewFieldDefinition(IElementEditorModel editorModel, IField field, string name)
        {
            string formatterName = ((AttributeModel)field).Definition.FormatterName;
            if (formatterName == null)
            {
                return new FieldDefinition(editorModel, field, name);
            }
            return new UnitizedFieldDefinition(editorModel, field, name, ((EditorModelBase)editorModel).NumericPresentationManager[formatterName]);
        }
    }

    public class UnitizedFieldDefinition : FieldDefinitionBase
    {
        readonly NumericFormatter m_formatter;

        public UnitizedFieldDefinition(IElementEditorModel editorModel, IField field, string name, NumericFormatter formatter)
            : base(editorModel, field, name)
        {
            m_formatter = formatter;
        }

        internal override string UnitLabel
        {
            get { return m_formatter.DisplayUnit.Label; }
        }

        internal override string GetText(int position)
        {
            double value = Convert.ToDouble(GetAttributeValue(position));
            return double.IsNaN(value) ? string.Empty : m_formatter.StringFromDoubleUnit(value, Field.Definition.StorageUnit);
        }

        internal override object ParseText(string text)
        {
            return Field.Definition.StorageUnit.ConvertFrom(double.Parse(text, CultureInfo.CurrentCulture), m_formatter.DisplayUnit);
        }
    }

    public class ChoiceFieldDefinition : FieldDefinitionBase
    {
        public ChoiceFieldDefinition(IElementEditorModel editorModel, IField field, string name)
            : base(editorModel, field, name)
        {
        }

        public string ChoiceDisplayMember { get; set; }
        public string ChoiceValueMember { get; set; }
        public bool PickOnly { get; set; }
        public GetChoicesDelegate ChoicesDelegate { get; set; }
        public bool DoMapping { get; set; }

        internal IList Choices(int position)
        {
            return ChoicesDelegate(this, position);
        }

        internal override string GetText(int position)
        {
            object value = GetAttributeValue(position);
            DictionaryEntryEx choice = Choices(position).Cast<DictionaryEntryEx>().FirstOrDefault(c => Equals(c.Value, value));
            return choice == null ? Convert.ToString(value, CultureInfo.CurrentCulture) : choice.Key;
        }
    }

    public static class ChoiceFieldDefinitionFactory
    {
        /// <summary>The enum members' texts, each keeping its int value.</summary>
        public static IList NewFactoryChoiceList(Array values)
        {
            ArrayList choices = new ArrayList();
            foreach (object value in values)
            {
                choices.Add(new DictionaryEntryEx(TextManager.Current[value.ToString()], Convert.ToInt32(value), DictionaryEntryExStringType.DisplayString));
            }
            return choices;
        }
    }

    /// <summary>The elements of a manager as choices of (label, ID).</summary>
    public class ModelingElementManagerWrapper
    {
        readonly ModelingElementManager m_manager;
        readonly bool m_includeNone;

        public ModelingElementManagerWrapper(IModelingElementManager manager, bool includeNone, ElementIdentifierFormat format)
        {
            m_manager = (ModelingElementManager)manager;
            m_includeNone = includeNone;
        }

        public IList AvailableChoices(IFieldDefinition fieldDefinition, int idOrPosition)
        {
            ArrayList choices = new ArrayList();
            if (m_includeNone)
            {
                choices.Add(new DictionaryEntryEx(TextManager.Current["noneWithBrackets"], 0, DictionaryEntryExStringType.DisplayString));
            }
            foreach (ModelElement element in m_manager.Elements)
            {
                choices.Add(new DictionaryEntryEx(element.Label, element.ID, DictionaryEntryExStringType.DisplayString));
            }
            return choices;
        }
    }

    /// <summary>What the single-element and table editor models share.</summary>
    public abstract class EditorModelBase : IElementEditorModel
    {
        protected EditorModelBase(NumericPresentationManager numericPresentationManager)
        {
            NumericPresentationManager = numericPresentationManager;
            FieldDefinitions = new FieldDefinitionCollection();
        }

        public event ItemsChangedEventHandler ItemsChanged;
#pragma warning disable 67 // nothing in the stand-in changes a format
        public event FormatChangeEventHandler FormatChanged;
#pragma warning restore 67

        public NumericPresentationManager NumericPresentationManager { get; private set; }
        public FieldDefinitionCollection FieldDefinitions { get; private set; }

        protected virtual string[] ElementProperties
        {
            get { return new string[0]; }
        }

        protected abstract void InitializeFieldDefinitions();

        public void SetNumericPresentationManager(NumericPresentationManager numericPresentationManager)
        {
            NumericPresentationManager = numericPresentationManager;
        }

        public IFieldDefinition FieldDefinitionNamed(string name)
        {
            return FieldDefinitions.FirstOrDefault(f => ((FieldDefinitionBase)f).Name == name);
        }

        protected void OnItemsChanged(ItemsChangedEventArgs e)
        {
            if (ItemsChanged != null)
            {
                ItemsChanged(this, e);
            }
        }

        public virtual void Dispose()
        {
        }
    }

    public abstract class SingleElementEditorModelBase : EditorModelBase
    {
        protected SingleElementEditorModelBase(string name, object element)
            : base(null)
        {
            Element = element;
            InitializeFieldDefinitions();
        }

        public object Element { get; private set; }

        /// <summary>The field definition of that name; null while it has none (no project open).</summary>
        public IFieldDefinition BindingFieldDefinitionNamed(string name)
        {
            return FieldDefinitionNamed(name);
        }
    }
}

namespace Syrofen.Framework.EditorModel
{
    public class ColumnDefinition
    {
        public ColumnDefinition(IFieldDefinition fieldDefinition, int width)
        {
            FieldDefinition = (FieldDefinitionBase)fieldDefinition;
        }

        internal FieldDefinitionBase FieldDefinition { get; private set; }
    }

    public class ColumnDefinitionCollection : List<ColumnDefinition>
    {
    }

    /// <summary>A table over a list manager's elements: a row an element, a column a column definition.</summary>
    public abstract class SelectableDisconnectedObjectEditorModelBase : EditorModelBase, ITableEditorModel
    {
        protected SelectableDisconnectedObjectEditorModelBase(string name, IObjectListManager manager, NumericPresentationManager numericPresentationManager)
            : base(numericPresentationManager)
        {
            ElementManager = manager;
            ColumnDefinitions = new ColumnDefinitionCollection();
            InitializeFieldDefinitions();
            InitializeColumnDefinitions();
        }

        public IObjectListManager ElementManager { get; private set; }
        public ColumnDefinitionCollection ColumnDefinitions { get; private set; }
        public bool AllowNew { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowRemove { get; set; }

        public virtual bool SupportsSorting
        {
            get { return true; }
        }

        public abstract string GetRowLabelAt(int aindex);
        protected abstract void InitializeColumnDefinitions();

        IList Elements
        {
            get { return ((SelectableObjectListManagerBase)ElementManager).Elements(); }
        }

        public int Count
        {
            get { return Elements.Count; }
        }

        public object ElementAt(int index)
        {
            return Elements[index];
        }

        public void AddNew()
        {
            ((SelectableObjectListManagerBase)ElementManager).Add();
            OnItemsChanged(new ItemsChangedEventArgs(ItemChangeType.DataChanged, new ArrayList()));
        }

        internal void Remove(IEnumerable<int> positions)
        {
            foreach (int position in positions.Distinct().OrderByDescending(p => p))
            {
                Elements.RemoveAt(position);
            }
            OnItemsChanged(new ItemsChangedEventArgs(ItemChangeType.DataChanged, new ArrayList()));
        }

        internal string CellText(int row, int column)
        {
            return ColumnDefinitions[column].FieldDefinition.GetText(row);
        }
    }
}
