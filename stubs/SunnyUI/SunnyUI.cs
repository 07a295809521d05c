/*
 * Stands in for the SunnyUI library (not served by NuGet): only the members that Obsalin calls,
 * each doing the plain WinForms work that its name says.
 */
using System;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    /// <summary>
    /// A dialog holding an OK and a Cancel button, which close it with their DialogResult.
    /// </summary>
    public class UIEditForm : Form
    {
        protected UISymbolButton btnOK = new UISymbolButton { Text = "OK", DialogResult = DialogResult.OK };
        protected UISymbolButton btnCancel = new UISymbolButton { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(buttons);
        }
    }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }

    public static class StringEx
    {
        public static string Left(this string s, int length)
        {
            return s.Substring(0, Math.Min(length, s.Length));
        }

        public static string Right(this string s, int length)
        {
            return s.Substring(Math.Max(0, s.Length - length));
        }

        /// <summary>
        /// The text between the first start marker and the next end marker, "" where either is missing.
        /// </summary>
        public static string GetBetween(this string s, string start, string end)
        {
            int from = s.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            int to = s.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : s.Substring(from, to - from);
        }
    }
}
