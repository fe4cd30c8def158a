using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace RenveLix
{
    /// <summary>
    /// A WPF text box for CAN ids: hex digits, '-' separators and '?' for any digit.
    /// </summary>
    public class FilteredTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !Regex.IsMatch(e.Text, "^[0-9A-Fa-f?-]*$");
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Matches ids (8 hex digits) that start with the text; null when the text is empty.
        /// </summary>
        internal Regex GetRegex()
        {
            string s = Text.Replace("-", "");
            return s.Length == 0 ? null : new Regex("^" + s.Replace("?", "."), RegexOptions.IgnoreCase);
        }
    }
}
