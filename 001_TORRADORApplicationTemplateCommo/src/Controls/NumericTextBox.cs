/*
 * A TextBox for signed decimal numbers that use a comma separator, which mirrors its parsed text
 * into the nullable Value property. OnKeyDown passes only digits, one minus sign and one comma to
 * the base class. OnTextChanged keeps text that parses, keeps empty text or a lone minus with
 * Value null, and otherwise puts back the formatted Value. A trailing comma is removed before
 * focus leaves.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORRADOR.ApplicationTemplate.Common.Controls
{
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// The default of null stands for empty text or a lone minus sign.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(NumericTextBox), new PropertyMetadata(null));

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        /// <summary>
        /// Comma as the decimal separator, whatever the current culture.
        /// </summary>
        private static readonly NumberFormatInfo CommaDecimalFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Space is handled in the preview phase, so the base class never receives it.
            if (e.Key == Key.Space)
                e.Handled = true;
            else
                base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the keys named in this switch reach the base handler, and every other key is
            // marked handled. For example, with "12" a comma passes, with "12,5" a second comma is
            // refused, and with empty text a comma is refused.
            switch (e.Key)
            {
                default:
                    e.Handled = true;
                    break;
                case Key.OemComma:
                case Key.Decimal:
                    if (!Text.Contains(',') && Text.Length > 0) base.OnKeyDown(e);
                    else e.Handled = true;
                    break;
                case Key.OemMinus:
                case Key.Subtract:
                    if (!Text.Contains('-')) base.OnKeyDown(e);
                    else e.Handled = true;
                    break;
                case Key.D0:
                case Key.NumPad0:
                case Key.D1:
                case Key.NumPad1:
                case Key.D2:
                case Key.NumPad2:
                case Key.D3:
                case Key.NumPad3:
                case Key.D4:
                case Key.NumPad4:
                case Key.D5:
                case Key.NumPad5:
                case Key.D6:
                case Key.NumPad6:
                case Key.D7:
                case Key.NumPad7:
                case Key.D8:
                case Key.NumPad8:
                case Key.D9:
                case Key.NumPad9:
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // Parsed with comma as the decimal separator, the only one the keys allow.
            if (double.TryParse(Text, NumberStyles.Float, CommaDecimalFormat, out double val))
            {
                Value = val;
                base.OnTextChanged(e);
                return;
            }
            else
            {
                if (Text != "-" && Text != "")
                {
                    // Text that does not parse, such as "1-2", is replaced by Value formatted with
                    // a comma, or by empty text when Value is null. This assignment runs
                    // OnTextChanged again, and the caret then moves to the end.
                    Text = Convert.ToString(Value, CommaDecimalFormat);
                    Select(Text.Length, 0);
                }
                else
                {
                    // An empty text or a lone "-" is kept so typing can go on, and Value becomes
                    // null.
                    Value = null;
                    base.OnTextChanged(e);
                }
            }
        }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // A trailing comma, as in "12,", is dropped before focus moves. The new Text runs
            // through OnTextChanged again.
            if (Text.Length > 1)
                if (Text[Text.Length - 1] == ',')
                    Text = Text.Remove(Text.Length - 1);

            base.OnPreviewLostKeyboardFocus(e);
        }
    }
}
