// Stand-in for the host framework's support libraries (Syrofen.Support.*), which cannot be had:
// text and icon lookup, ID and value collections, fields, progress, units, numeric formatting,
// math and interpolation helpers. Only the members the tool calls, doing their work for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Syrofen.Support.Units;

namespace Syrofen.Support.Support
{
    /// <summary>Formats text from the string tables ("*.Strings.resources") of the loaded assemblies.</summary>
    public class TextManager
    {
        static TextManager s_current;
        readonly Dictionary<string, string> m_texts = new Dictionary<string, string>();

        public static TextManager Current
        {
            get { return s_current ?? (s_current = new TextManager()); }
        }

        TextManager()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".Strings.resources")))
                {
                    using (ResourceReader reader = new ResourceReader(assembly.GetManifestResourceStream(name)))
                    {
                        foreach (DictionaryEntry entry in reader)
                        {
                            m_texts[(string)entry.Key] = (string)entry.Value;
                        }
                    }
                }
            }
        }

        /// <summary>The text of the key with its {0}, {1}… filled in; an unknown key gives itself.</summary>
        public string this[string key, params string[] args]
        {
            get
            {
                string text;
                return m_texts.TryGetValue(key, out text) ? string.Format(text, args) : key;
            }
        }
    }

    /// <summary>Placeholder art: every icon is a blank (white) 16×16 icon.</summary>
    public class GraphicResourceManager
    {
        static readonly GraphicResourceManager s_current = new GraphicResourceManager();

        public static GraphicResourceManager Current
        {
            get { return s_current; }
        }

        public Icon this[string name]
        {
            get
            {
                using (Bitmap bitmap = new Bitmap(16, 16))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    return Icon.FromHandle(bitmap.GetHicon());
                }
            }
        }
    }

    public class HmIDCollection : List<int>
    {
    }

    public class DoubleCollection : List<double>
    {
        public DoubleCollection(int capacity) : base(capacity)
        {
        }
    }

    public interface IAttributeDefinition
    {
    }

    public interface IField
    {
        string Name { get; }
        object GetValue(int id);
    }

    /// <summary>A read-only field whose value is worked out per ID.</summary>
    class DelegateField : IField
    {
        readonly Func<int, object> m_getValue;

        public DelegateField(string name, Func<int, object> getValue)
        {
            Name = name;
            m_getValue = getValue;
        }

        public string Name { get; private set; }

        public object GetValue(int id)
        {
            return m_getValue(id);
        }
    }

    public class FieldCollection : List<IField>
    {
    }

    public interface IProgressIndicator
    {
        void AddTask(string text);
        void IncrementTask();
        void BeginTask(int steps);
        bool IsAborted { get; }
        void IncrementStep();
        void EndTask();
        void Done();
    }
}

namespace Syrofen.Support.Units
{
    /// <summary>A unit: its short label and its size in the base unit of its kind (gpm, psi, s).</summary>
    public sealed class Unit
    {
        public static readonly Unit GPM = new Unit("gpm", 1.0);
        public static readonly Unit LitersPerSecond = new Unit("L/s", 15.850323141489);
        public static readonly Unit PSI = new Unit("psi", 1.0);
        public static readonly Unit KPa = new Unit("kPa", 0.1450377377);
        public static readonly Unit Seconds = new Unit("s", 1.0);
        public static readonly Unit Hours = new Unit("hours", 3600.0);

        public static Unit GallonsPerMinute
        {
            get { return GPM; }
        }

        Unit(string label, double size)
        {
            Label = label;
            m_size = size;
        }

        readonly double m_size;

        public string Label { get; private set; }

        /// <summary>The value, given in fromUnit, expressed in this unit.</summary>
        public double ConvertFrom(double value, Unit fromUnit)
        {
            return value * fromUnit.m_size / m_size;
        }
    }

    public class NumericFormatter
    {
        public NumericFormatter(Unit displayUnit, int decimalDigits)
        {
            DisplayUnit = displayUnit;
            DecimalDigits = decimalDigits;
        }

        public Unit DisplayUnit { get; private set; }
        public int DecimalDigits { get; private set; }

        public string StringFromDoubleUnit(double value, Unit unit)
        {
            return DisplayUnit.ConvertFrom(value, unit).ToString("F" + DecimalDigits, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The formatters of an open project, by name.</summary>
    public class NumericPresentationManager
    {
        readonly Dictionary<string, NumericFormatter> m_formatters = new Dictionary<string, NumericFormatter>();

        internal NumericPresentationManager(Unit flowUnit, Unit pressureUnit)
        {
            m_formatters["flow"] = new NumericFormatter(flowUnit, flowUnit == Unit.GPM ? 0 : 2);
            m_formatters["pressure"] = new NumericFormatter(pressureUnit, 1);
            m_formatters["time_extended"] = new NumericFormatter(Unit.Hours, 2);
        }

        public NumericFormatter this[string name]
        {
            get { return m_formatters[name]; }
        }
    }

    public enum StandardNumericFormatters
    {
        Design
    }

    public static class NumericFormatterLibrary
    {
        public static string GetNumericFormatterName(StandardNumericFormatters formatter)
        {
            return "flow";
        }
    }
}

namespace Syrofen.Support.Library
{
    public static class MathLibrary
    {
        public static double Min(double[] values)
        {
            return values.Min();
        }

        public static double Max(double[] values)
        {
            return values.Max();
        }

        public static bool EqualsWithinAbsoluteTolerance(double a, double b, double tolerance)
        {
            return Math.Abs(a - b) <= tolerance;
        }

        /// <summary>Rows from minimum to maximum by increment, both ends included.</summary>
        public static int GetRowCount(double minimum, double increment, double maximum, int decimalDigits)
        {
            return Math.Max(0, (int)Math.Floor(Math.Round((maximum - minimum) / increment, decimalDigits)) + 1);
        }
    }

    public static class DictionaryLibrary
    {
        public static IDictionary<TKey, TValue> NewDictionary<TKey, TValue>(int capacity)
        {
            return new Dictionary<TKey, TValue>(capacity);
        }
    }
}

namespace Syrofen.Support.Supplement
{
    public enum DictionaryEntryExStringType
    {
        DisplayString
    }

    /// <summary>A choice: the text shown (Key) and the value kept (Value).</summary>
    public class DictionaryEntryEx
    {
        public DictionaryEntryEx(string key, object value, DictionaryEntryExStringType stringType)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }
        public object Value { get; private set; }
    }
}

namespace Syrofen.Support.NumericalMethods.Interpolation
{
    public static class Interpolator
    {
        /// <summary>Piecewise linear through (x, y); past either end the end segment is extended.</summary>
        public static void Linear(double[] x, double[] y, double x0, ref double y0, ref double slope)
        {
            if (x.Length < 2)
            {
                slope = 0;
                y0 = y[0];
                return;
            }
            int i = 1;
            while (i < x.Length - 1 && x0 > x[i])
            {
                i++;
            }
            slope = (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
            y0 = y[i - 1] + slope * (x0 - x[i - 1]);
        }
    }
}
