/*
 * Wraps a RichTextBox named _richTextBox, exposing its whole document as plain text or RTF strings
 * and letting bindings set font, size, italic, bold and colour on the current selection. Each
 * formatting setter stores its value, focuses the editor and applies the value to the selection.
 * refreshStyles works the other way: it reads the selection's formatting back into the same fields
 * after mouse-up and some key releases, and raises PropertyChanged for each field that differs.
 * TextIsChanged is cleared by every SetText and set by the next MyRichTextBox_TextChanged, so it
 * tracks edits made since the last load.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace TORRADOR.ApplicationTemplate.Common.Controls
{
    public partial class MyRichTextBox : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// These hold the formatting last read from or applied to the selection. Font and size
        /// become null when the selection mixes values, because GetPropertyValue then returns
        /// neither a FontFamily nor a double.
        /// </summary>
        private FontFamily _selectedFont = null;
        private double? _selectedSize = null;
        private bool? _isItalic = null;
        private bool? _isBold = null;

        /// <summary>
        /// This holds a Colors property name when one matches the selection's foreground, and
        /// otherwise the colour's hex string. It is null when the foreground is not a
        /// SolidColorBrush.
        /// </summary>
        private string _selectedColor = "Black";

        #region Constructors

        public MyRichTextBox()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Text Controls

        /// <summary>
        /// Reading gives null when the document holds only whitespace, so an empty editor binds as
        /// null rather than as an RTF document. Setting loads the value as RTF.
        /// </summary>
        public string Rtf
        {
            get => GetRtfTextIfTextIsNotEmptyOrNull();
            set => SetText(DataFormats.Rtf, value);
        }

        public string Text
        {
            get => GetText();
            set => SetText(DataFormats.Text, value);
        }

        public string GetText() => GetText(DataFormats.Text);

        public string GetRtfText() => GetText(DataFormats.Rtf);

        /// <summary>
        /// Saves the range from ContentStart to ContentEnd, which is the whole document, into a
        /// memory stream in the given DataFormats format, then decodes the saved bytes as UTF-8.
        /// </summary>
        public string GetText(string format)
        {
            TextRange textRange = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);
            MemoryStream stream = new MemoryStream();
            textRange.Save(stream, format);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public string GetRtfTextIfTextIsNotEmptyOrNull()
        {
            return string.IsNullOrWhiteSpace(GetText()) ? null : GetRtfText();
        }

        /// <summary>
        /// Replaces the whole document. A non-empty value is loaded from its UTF-8 bytes in the
        /// given format, while null or empty clears the text. TextIsChanged is reset after the
        /// load, so the load itself does not count as an edit.
        /// </summary>
        public void SetText(string format, string value)
        {
            TextRange textRange = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);
            if (!string.IsNullOrEmpty(value))
                textRange.Load(new MemoryStream(Encoding.UTF8.GetBytes(value)), format);
            else
                textRange.Text = "";

            TextIsChanged = false;
        }

        /// <summary>
        /// Marks the document as edited and handles the routed event, so it stops bubbling past
        /// this control.
        /// </summary>
        private void MyRichTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!TextIsChanged) TextIsChanged = true;
            e.Handled = true;
        }

        public bool TextIsChanged { get; private set; }

        #endregion Text Controls

        /// <summary>
        /// Making the control read-only also collapses stackPanel, and clearing it shows the panel
        /// again.
        /// </summary>
        public bool IsReadOnly
        {
            get => _richTextBox.IsReadOnly;
            set
            {
                _richTextBox.IsReadOnly = value;
                stackPanel.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        #region Font Family Controls

        /// <summary>
        /// The editor is focused before ApplyPropertyValue, so the change lands on the editor's
        /// current selection. The size, style and colour setters below follow the same pattern.
        /// </summary>
        public FontFamily SelectedFont
        {
            get => _selectedFont;
            set
            {
                _selectedFont = value;
                _richTextBox.Focus();
                _richTextBox.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, value);
            }
        }

        #endregion Font Family Controls

        #region Size Controls

        /// <summary>
        /// Each read returns a new array of 21 sizes, from 6 to 44.
        /// </summary>
        public double[] FontSizes
        {
            get => new double[] { 6, 8, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44 };
        }

        public double? SelectedSize
        {
            get => _selectedSize;
            set
            {
                _selectedSize = value;
                _richTextBox.Focus();
                _richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, value);
            }
        }

        #endregion Size Controls

        #region FontStyle Controls

        public bool? IsItalic
        {
            get => _isItalic;
            set
            {
                _isItalic = value;
                _richTextBox.Focus();
                // Any value other than true, null included, applies the Normal font style.
                _richTextBox.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, value == true ? FontStyles.Italic : FontStyles.Normal);
            }
        }

        public bool? IsBold
        {
            get => _isBold;
            set
            {
                _isBold = value;
                _richTextBox.Focus();
                // Any value other than true, null included, applies the Normal font weight.
                _richTextBox.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, value == true ? FontWeights.Bold : FontWeights.Normal);
            }
        }

        #endregion FontStyle Controls

        #region Color Controls

        public string SelectedColor
        {
            get => _selectedColor;
            set
            {
                _selectedColor = value;
                _richTextBox.Focus();
                // The colour is handed to ApplyPropertyValue as the name string itself, not as a
                // brush.
                _richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, value);
            }
        }

        #endregion Color Controls

        #region Helper

        /// <summary>
        /// Compares each formatting value of the selection with its field. Where they differ it
        /// writes the field directly and raises PropertyChanged, so bound controls follow the caret
        /// without the setters applying the formatting again.
        /// </summary>
        private void refreshStyles()
        {
            FontFamily ff = _richTextBox.Selection.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;
            if (ff != _selectedFont)
            {
                _selectedFont = ff;
                RaisePropertyChanged("SelectedFont");
            }

            double? fs = _richTextBox.Selection.GetPropertyValue(TextElement.FontSizeProperty) as double?;
            if (fs != _selectedSize)
            {
                _selectedSize = fs;
                RaisePropertyChanged("SelectedSize");
            }

            // Bold is reported only when the selection yields a single FontWeight equal to Bold. A
            // mixed selection yields no FontWeight and counts as not bold.
            bool isBold = _richTextBox.Selection.GetPropertyValue(TextElement.FontWeightProperty) is FontWeight fw && fw == FontWeights.Bold;
            if (isBold != _isBold)
            {
                _isBold = isBold;
                RaisePropertyChanged("IsBold");

            }

            // Italic is decided the same way: a mixed selection counts as not italic.
            bool isItalic = _richTextBox.Selection.GetPropertyValue(TextElement.FontStyleProperty) is FontStyle fi && fi == FontStyles.Italic;
            if (isItalic != _isItalic)
            {
                _isItalic = isItalic;
                RaisePropertyChanged("IsItalic");
            }

            SolidColorBrush color = _richTextBox.Selection.GetPropertyValue(TextElement.ForegroundProperty) as SolidColorBrush;
            if (color != null)
            {
                // Starts from the hex form, for example #FF000000 for opaque black. The loop then
                // swaps in the name of any Colors property with an equal value, so black becomes
                // "Black", which equals the default and raises nothing.
                string colorName = color.Color.ToString();

                Type pType = typeof(System.Windows.Media.Colors);
                PropertyInfo[] propertyInfos = pType.GetProperties(BindingFlags.Public | BindingFlags.Static);

                // The loop does not stop at the first match, so when several names share one
                // colour value, the last one found wins.
                foreach (var prop in propertyInfos)
                {

                    var pVal = prop.GetValue(null, null);
                    if (pVal != null)
                        if ((Color)pVal == color.Color)
                            colorName = prop.Name;
                }

                if (colorName != _selectedColor)
                {
                    _selectedColor = colorName;
                    RaisePropertyChanged("SelectedColor");
                }

            }
            else
            {
                // When there is no solid brush, as with a mixed selection, the name is set to
                // null, and the event is raised only if it was not null already.
                if (_selectedColor != null)
                {
                    _selectedColor = null;
                    RaisePropertyChanged("SelectedColor");
                }
            }
        }

        #endregion Helper

        #region Auto style detect

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void _richTextBox_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            refreshStyles();
        }

        private void _richTextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only keys from PageUp through Down in the Key enum continue, that is PageUp,
            // PageDown, End, Home and the four arrows, plus Delete. Every other key returns
            // without refreshing.
            if (e.Key < System.Windows.Input.Key.PageUp || e.Key > System.Windows.Input.Key.Down)
                if (e.Key != System.Windows.Input.Key.Delete)
                    return;

            refreshStyles();
        }

        #endregion Auto style detect
    }

}
