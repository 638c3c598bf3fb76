using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace TORRADOR.ApplicationTemplate.Common.Controls
{
    /// <summary>
    /// Text box with two modes. With a non-empty Mask it edits through a MaskedTextProvider and
    /// keeps the unformatted value in CleanText. With a null or empty Mask it behaves as a plain
    /// TextBox that mirrors Text into CleanText and can check input against ValidationExpression.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        /// <summary>
        /// Dependency property for the Mask
        /// </summary>
        private static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox), new UIPropertyMetadata(null, OnMaskChanged));

        /// <summary>
        /// Dependency property for the Validation Expression
        /// </summary>
        private static readonly DependencyProperty ValidationExpressionProperty =
            DependencyProperty.Register("ValidationExpression", typeof(string), typeof(MaskedTextBox));

        /// <summary>
        /// Dependency property for the Is Allow Free Type
        /// </summary>
        private static readonly DependencyProperty IsAllowFreeTypeProperty =
            DependencyProperty.Register("IsAllowFreeType", typeof(bool), typeof(MaskedTextBox), new PropertyMetadata(false));

        /// <summary>
        /// Dependency property for the Clean Text
        /// </summary>
        private static readonly DependencyProperty CleanTextProperty =
            DependencyProperty.Register("CleanText", typeof(string), typeof(MaskedTextBox), new UIPropertyMetadata(OnCleanTextChanged));

        public static readonly DependencyProperty ReplaceOnInputProperty =
            DependencyProperty.Register("ReplaceOnInput", typeof(bool), typeof(MaskedTextBox), new PropertyMetadata(true));

        /// <summary>
        /// Allow space usage inside input mask
        /// </summary>
        public static readonly DependencyProperty AllowUseSpaceInsideProperty =
            DependencyProperty.Register("AllowUseSpaceInside", typeof(bool), typeof(MaskedTextBox), new PropertyMetadata(true));

        /// <summary>
        /// Set when the selection spans the whole mask, and the next typed character, Backspace or
        /// Delete then clears everything and resets it.
        /// </summary>
        private bool _isSelectedAll;

        /// <summary>
        /// An index into MaskEditPositionsIndexList, not a character position, naming the edit slot
        /// at or before the caret, and -1 when none was found. It is used to place the caret again
        /// after Mask changes.
        /// </summary>
        private int _edPos;

        private CommandBinding _cutCommandBinding;

        /// <summary>
        /// Set just before this class moves the caret itself, so the SelectionChanged raised by
        /// that move is skipped instead of snapping again.
        /// </summary>
        private bool _isSelectedChanged;

        /// <summary>
        /// Character positions of the mask's editable slots, built lazily and reset to null
        /// whenever Mask changes.
        /// </summary>
        private List<int> _maskEditPositionsIndexList;

        private MaskedTextProvider _maskProvider;

        private CommandBinding _pasteCommandBinding;

        /// <summary>
        /// Together with _regex, caches the last compiled expression so the Regex is rebuilt only
        /// when the expression string changes.
        /// </summary>
        private string _preRegexExpression;

        private Regex _regex;

        public MaskedTextBox()
        {
            // Do switch component mode according to MaskMode property value
            SwitchControlBehaviorAccordingToIsMaskedMode();

            // subscribe to get/lost focus to support displaying text using InputMask on none focused control
            GotFocus += OnMaskedTextBoxGotFocus;
            LostFocus += OnMaskedTextBoxLostFocus;
            TextChanged += OnMaskedTextBoxTextChanged;
            SelectionChanged += OnMaskedTextBoxSelectionChanged;
            PreviewMouseDown += OnMaskedTextBoxPreviewMouseDown;
        }

        #region Public properties

        /// <summary>
        /// Gets or sets the Mask
        /// </summary>
        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ValidationExpression
        /// </summary>
        public string ValidationExpression
        {
            get { return (string)GetValue(ValidationExpressionProperty); }
            set { SetValue(ValidationExpressionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the is allow free type.
        /// </summary>
        /// <value>
        /// The is allow free type.
        /// </value>
        public bool IsAllowFreeType
        {
            get { return (bool)GetValue(IsAllowFreeTypeProperty); }
            set { SetValue(IsAllowFreeTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the CleanText
        /// </summary>
        public string CleanText
        {
            get { return GetValue(CleanTextProperty) as string; }
            set { SetValue(CleanTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ReplaceOnInput
        /// </summary>
        public bool ReplaceOnInput
        {
            get { return (bool)GetValue(ReplaceOnInputProperty); }
            set { SetValue(ReplaceOnInputProperty, value); }
        }

        /// <summary>
        /// allow usage space char inside mask
        /// </summary>
        public bool AllowUseSpaceInside
        {
            get { return (bool)GetValue(AllowUseSpaceInsideProperty); }
            set { SetValue(AllowUseSpaceInsideProperty, value); }
        }

        #endregion Public properties

        #region Public events

        /// <summary>
        /// Raised from PreviewMouseDown when ClickCount exceeds 2.
        /// </summary>
        public event EventHandler TripleClick;

        #endregion Public events

        #region Init and ReadOnly properties

        /// <summary>
        /// Gets the mask edit positions index list.
        /// </summary>
        /// <value>
        /// The mask edit positions index list.
        /// </value>
        public List<int> MaskEditPositionsIndexList
        {
            // Stays null outside masked mode; otherwise built once per mask. Example: mask "(000)
            // 000" gives 1, 2, 3, 6, 7, 8.
            get
            {
                if (_maskEditPositionsIndexList == null)
                {
                    MaskedTextProvider providerInfo = MaskProvider;
                    if (providerInfo != null && providerInfo.EditPositions != null) InitMaskPositionIndexList(providerInfo);
                }
                return _maskEditPositionsIndexList;
            }
        }

        #endregion Init and ReadOnly properties

        #region ActionMethods

        /// <summary>
        /// Called when [masked text box preview mouse down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnMaskedTextBoxPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount > 2 && TripleClick != null) TripleClick(sender, e);
        }

        /// <summary>
        /// Called when [masked text box selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnMaskedTextBoxSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Keeps a collapsed caret on an editable slot. It searches forward, or backward while
            // Left is held, and a failed backward search retries forward; with no slot at all the
            // caret stays put. A selection covering the whole mask sets _isSelectedAll, and any
            // other non-empty selection clears it.
            MaskedTextBox textBox = sender as MaskedTextBox;
            MaskedTextProvider provider = MaskProvider;

            // do nothing if we work with simple TextBox or does not have focus
            if (provider is null || textBox is null || !textBox.IsFocused) return;
            if (_isSelectedChanged)
            {
                _isSelectedChanged = false;
                return;
            }

            int start = SelectionStart, nextPos = start, edPos;

            // Set correct selection start, becuse we don't want to put caret at nonedit position
            if (SelectionLength == 0)
            {
                bool isLeft = InputManager.Current.PrimaryKeyboardDevice.IsKeyDown(Key.Left);

                // go the 'next' direction to find first editable position
                start = provider.FindEditPositionFrom(start, !isLeft);

                // if no editable position found try to search in the opposite direction
                if (isLeft && start < 0) start = provider.FindEditPositionFrom(SelectionStart, true); // SelectionStart is not an error, SelectLength = 0 so SelectionStart == start at this point

                // Setting SelectionStart below to a new value raises SelectionChanged again, and
                // this flag makes that nested call return at once.
                int caret = start >= 0 ? start : nextPos;
                _isSelectedChanged = SelectionStart != caret;
                SelectionStart = caret;
                edPos = provider.FindEditPositionFrom(nextPos, false);
                if (edPos == -1) edPos = 0;
                // Records the ordinal of the nearest slot at or before the original caret. With
                // mask "(000) 000" and caret 5 the slot is 3, so _edPos becomes 2.
                _edPos = MaskEditPositionsIndexList.FindIndex(key => key == edPos);
            }
            else if (SelectionLength == provider.Length)
                _isSelectedAll = true;
            else
                _isSelectedAll = false;
        }

        /// <summary>
        /// Called when [masked text box text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void OnMaskedTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // do nothing on masked mode
            if (IsMaskedMode) return;

            // save current selection
            int selStart = SelectionStart;
            // In plain mode CleanText mirrors Text. Setting it rewrites Text through ForceText,
            // which can move the caret, so the caret is saved first and restored after.
            CleanText = Text;
            SetSelectionStart(selStart);
        }

        /// <summary>
        /// Called when [masked text box lost focus].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnMaskedTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // ForceText picks the focused or unfocused rendering from IsFocused, so the text is
            // rebuilt on every focus change.
            ForceText(this, CleanText);
        }

        /// <summary>
        /// Called when [masked text box got focus].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnMaskedTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            ForceText(this, CleanText);
        }

        /// <summary>
        /// Handles the CleanTextChanged
        /// </summary>
        /// <param name="d">The dependency object</param>
        /// <param name="e">The event arguments.</param>
        private static void OnCleanTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MaskedTextBox)d).ForceText(d, e.NewValue);
        }

        /// <summary>
        /// Handles the MaskChanged
        /// </summary>
        /// <param name="sender">The dependency object</param>
        /// <param name="e">The event arguments.</param>
        private static void OnMaskChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            MaskedTextBox txt = (MaskedTextBox)sender;
            // Drop cached slot positions so they are rebuilt for the new mask before the caret is
            // mapped.
            txt._maskEditPositionsIndexList = null;
            // The caret keeps its ordinal slot across masks. On the third editable slot of the old
            // mask, it lands on the third of the new one, or at the end when the new mask has
            // fewer slots.
            RefreshMaskedText(txt);
        }

        /// <summary>
        /// Reloads the masked text.
        /// </summary>
        /// <param name="textBox">The text box.</param>
        private static void RefreshMaskedText(MaskedTextBox textBox)
        {
            // Collect all info before change masked mode
            int pos = GetEditablePositionFromMask(textBox);

            // Do switch component mode according to MaskMode property value
            textBox.SwitchControlBehaviorAccordingToIsMaskedMode();

            // Reload text after switch control behavior according to Mask; in plain mode Text
            // drops the old mask's literals and shows CleanText.
            if (!textBox.IsMaskedMode) textBox.Text = textBox.CleanText;
            textBox.RefreshText(textBox.MaskProvider, pos);
        }

        /// <summary>
        /// Gets the editable position from mask.
        /// </summary>
        /// <param name="textBox">The text box.</param>
        /// <returns></returns>
        private static int GetEditablePositionFromMask(MaskedTextBox textBox)
        {
            // Maps _edPos to a character position: -1 gives 0 and an index past the list gives the
            // mask length. In plain mode the current caret is used.
            int pos;

            if (textBox.IsMaskedMode)
            {
                if (textBox._edPos == -1)
                    pos = 0;
                else if (textBox._edPos >= textBox.MaskEditPositionsIndexList.Count)
                    pos = textBox.MaskProvider.Length;
                else
                    pos = textBox.MaskEditPositionsIndexList[textBox._edPos];
            }
            else
                pos = textBox.SelectionStart;
            return pos;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);
            // CheckInputText returns true when it has applied or rejected the input itself;
            // marking the event handled stops the TextBox from inserting the text again.
            e.Handled = CheckInputText(e.Text);
        }

        /// <summary>
        /// Returns true when the input must not reach the base TextBox. In masked mode every path
        /// returns true, since edits are written through the provider and RefreshText. In plain
        /// mode it returns false only when the input passes ValidationExpression.
        /// </summary>
        internal bool CheckInputText(string checkString)
        {
            string chkString = checkString ?? string.Empty;

            int selStart = SelectionStart;

            if (IsReadOnly) return true;

            // MaskProvider builds a new provider from Mask and CleanText on every read. Edits made
            // below become visible only once RefreshText copies them into Text and CleanText, and
            // returning without it discards them.
            MaskedTextProvider provider = MaskProvider;

            // && binds tighter than ||, so both branches require a provider.
            if (provider != null && SelectionLength == provider.Length || (_isSelectedAll && provider != null)) // whole text selected - clear all and go on
            {
                provider.Clear();
                selStart = 0;
                _isSelectedAll = false;
            }

            if (!IsAllowFreeType && provider != null)
            {
                // Insert mode fills left to right. Input is rejected when the slot just before the
                // caret is still empty, or when no empty slot remains from there on, in which case
                // the search returns -1.
                if (!ReplaceOnInput && selStart > 0)
                {
                    int searchPos = provider.FindUnassignedEditPositionFrom(selStart - 1, true);
                    if (searchPos < selStart) return true;
                }
            }

            // In insert mode MaxLength caps the number of assigned slots, not the text length.
            if (!ReplaceOnInput && MaxLength > 0 && provider != null && !(provider.AssignedEditPositionCount < MaxLength)) return true;

            string regex = ValidationExpression;

            // masked mode is on
            if (provider != null)
            {
                if (regex != null)
                {
                    // Only the first character of the input is written. The whole content must
                    // still match the expression; otherwise RefreshText is skipped and the visible
                    // text stays unchanged.
                    if (ReplaceOnInput)
                    {
                        int searchPos = provider.FindEditPositionFrom(selStart, true);
                        if (searchPos != -1)
                        {
                            char prevChar = provider[searchPos];
                            bool success;
                            if (chkString.Length > 0)            // pasting over
                                success = provider.Replace(chkString[0], searchPos);
                            else                                // or pressing key
                                success = provider.Replace(chkString, searchPos);

                            if (success)
                            {
                                // The checked text excludes prompts and literals, the same form
                                // stored in CleanText.
                                string chkText = provider.ToString(true, false, false, 0, Text.Length);
                                if (ProcessRegexComparison(regex, chkText))
                                {
                                    // On success the caret moves to the next editable slot, or
                                    // just past the written one when none is left.
                                    int pos = provider.FindEditPositionFrom(searchPos + 1, true);
                                    RefreshText(provider, pos >= 0 ? pos : searchPos + 1);
                                    return true;
                                }
                            }
                            provider.Replace(prevChar, searchPos);
                            return true;
                        }
                    }
                    else
                    {
                        // InsertAt shifts later characters right; after a failed match, RemoveAt
                        // below shifts them back.
                        int searchPos = provider.FindEditPositionFrom(selStart, true);

                        if (searchPos != -1)
                        {
                            bool success;
                            if (chkString.Length > 0) // pasting over
                                success = provider.InsertAt(chkString[0], searchPos);
                            else        // or pressing key
                                success = provider.InsertAt(chkString, searchPos);

                            if (success)
                            {
                                string chkText = provider.ToString(true, false, false, 0, Text.Length);

                                if (ProcessRegexComparison(regex, chkText))
                                {
                                    int pos = provider.FindEditPositionFrom(searchPos + 1, true);
                                    RefreshText(provider, pos >= 0 ? pos : searchPos + 1);
                                    return true;
                                }

                                // if not valid ...
                                provider.RemoveAt(searchPos);
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    //pass through
                    if (selStart < Text.Length)
                    {
                        selStart = GetNextCharacterPosition(selStart);
                        if (Keyboard.IsKeyToggled(Key.Insert))
                        {
                            if (provider.Replace(chkString, selStart))
                            { selStart++; }
                        }
                        else
                        {
                            if (provider.InsertAt(chkString, selStart))
                            { selStart++; }
                        }
                        selStart = GetNextCharacterPosition(selStart);
                    }
                }
                // Runs even when nothing was written, redrawing Text from the provider and placing
                // the caret at selStart.
                RefreshText(provider, selStart);
                return true;
            }

            if (regex != null)
            {
                // Plain mode: the input is tested on the text it would leave, with the selection
                // replaced by it at the caret.
                if (!ProcessRegexComparison(regex, Text.Remove(selStart, SelectionLength).Insert(selStart, chkString))) return true;
            }

            return false;
        }

        /// <param name="regexExpression">The value</param>
        /// <param name="inputString">The input</param>
        internal bool ProcessRegexComparison(string regexExpression, string inputString)
        {
            // A null or empty expression accepts everything.
            if (string.IsNullOrEmpty(regexExpression)) return true;
            // IsMatch succeeds on a match anywhere in the input, so only anchors in the expression
            // restrict the whole text. An invalid pattern throws from the Regex constructor.
            return GetRegex(regexExpression).IsMatch(inputString);
        }

        /// <param name="regexExpression">The value</param>
        private Regex GetRegex(string regexExpression)
        {
            if (!regexExpression.Equals(_preRegexExpression))
            {
                _regex = new Regex(regexExpression);
                _preRegexExpression = regexExpression;
            }
            return _regex;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Space is checked here on key down, and the key stops once CheckInputText takes it.
            if (e.Key == Key.Space)
            {
                if (CheckInputText(" "))
                {
                    e.Handled = true;
                    return;
                }
            }
            base.OnPreviewKeyDown(e);

            // if input has regular text mode behavior do nothing more
            if (!IsMaskedMode) return;

            // A read-only masked box swallows every key here, caret movement included.
            if (IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            MaskedTextProvider provider = MaskProvider;

            // Read before any edit. A whole-text selection, or the _isSelectedAll flag,
            // makes Backspace and Delete clear everything.
            bool isAllSelected = SelectionLength == provider.Length;

            int selStart = SelectionStart;

            provider.ResetOnSpace = false;

            switch (e.Key)
            {
                case Key.Space:
                    if (provider.VerifyChar(' ', selStart, out _))
                    {
                        if (ReplaceOnInput && AllowUseSpaceInside) provider.Replace(" ", selStart);
                        else if (!provider.InsertAt(" ", selStart))
                        {
                            e.Handled = true;
                            return;
                        }
                        selStart++;
                        RefreshText(provider, selStart);
                    }
                    e.Handled = true;
                    break;

                // Backspace removes the nearest editable slot before the caret, shifts later
                // characters left and puts the caret there. A partial selection is treated like a
                // caret at its start.
                case Key.Back:
                    {
                        if (isAllSelected || _isSelectedAll)
                        {
                            provider.Clear();
                            RefreshText(provider, 0);
                            _isSelectedAll = false;
                        }
                        else
                        {
                            int pos = provider.FindEditPositionFrom(selStart - 1, false);
                            if (pos >= 0)
                            {
                                provider.RemoveAt(pos);
                                RefreshText(provider, pos);
                            }
                        }
                        e.Handled = true;
                        break;
                    }

                case Key.Delete:
                    if (isAllSelected || _isSelectedAll)
                    {
                        provider.Clear();
                        RefreshText(provider, 0);
                        _isSelectedAll = false;
                    }
                    else
                    {
                        // Delete removes the slot at or after the caret, and later characters
                        // shift left.
                        int pos = provider.FindEditPositionFrom(selStart, true);
                        if (pos != -1)
                        {
                            provider.RemoveAt(pos);
                            RefreshText(provider, provider.FindEditPositionFrom(pos, true));
                        }
                    }
                    e.Handled = true;
                    break;

                // Plain End jumps just past the last assigned character. LastAssignedPosition is
                // -1 on an empty mask, giving 0. Shift+End keeps what the base handler did.
                case Key.End:
                    if (!(Keyboard.Modifiers == ModifierKeys.Shift))
                    {
                        // move selection/focus to the last assigned position
                        int lastPos = provider.LastAssignedPosition + 1;
                        SetSelectionStart(lastPos);
                        SelectionLength = 0;
                        e.Handled = true;
                        return;
                    }
                    break;
            }
        }

        /// <summary>
        /// Masked mode blocks Paste and Cut by reporting CanExecute false. Each binding is added
        /// once and removed when Mask becomes empty; Copy is unaffected.
        /// </summary>
        private void SwitchControlBehaviorAccordingToIsMaskedMode()
        {
            if (IsMaskedMode)
            {
                if (_pasteCommandBinding == null)
                {
                    _pasteCommandBinding = new CommandBinding(ApplicationCommands.Paste, null, CancelCommand);
                    CommandBindings.Add(_pasteCommandBinding);
                }
                if (_cutCommandBinding == null)
                {
                    _cutCommandBinding = new CommandBinding(ApplicationCommands.Cut, null, CancelCommand);
                    CommandBindings.Add(_cutCommandBinding);
                }
            }
            else
            {
                // remove Clipboard restriction
                if (_pasteCommandBinding != null && CommandBindings.Contains(_pasteCommandBinding))
                {
                    CommandBindings.Remove(_pasteCommandBinding);
                    _pasteCommandBinding = null;
                }
                if (_cutCommandBinding != null && CommandBindings.Contains(_cutCommandBinding))
                {
                    CommandBindings.Remove(_cutCommandBinding);
                    _cutCommandBinding = null;
                }
            }
        }

        /// <summary>
        /// Refreshes the visible and invisible (cleanText) text boxs content and selection.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="position">The position.</param>
        private void RefreshText(MaskedTextProvider provider, int position)
        {
            // Example: mask "00-00" holding 1234 gives Text "12-34" and CleanText "1234". Setting
            // CleanText then rewrites Text through ForceText.
            if (IsMaskedMode)
            {
                Text = provider.ToDisplayString();
                CleanText = provider.ToString(true, false, false, 0, Text.Length);
            }
            SetSelectionStart(position);
        }

        /// <summary>
        /// A position past the end of Text falls back to 0, not to the end.
        /// </summary>
        private void SetSelectionStart(int position) => SelectionStart = Text != null && Text.Length >= position ? position : 0;

        /// <summary>
        /// Returns the next editable slot at or after startPosition, or startPosition itself in
        /// plain mode or when no slot is left.
        /// </summary>
        private int GetNextCharacterPosition(int startPosition)
        {
            if (!IsMaskedMode)
            {
                return startPosition;
            }

            int pos = MaskProvider.FindEditPositionFrom(startPosition, true);
            if (pos == -1)
            {
                return startPosition;
            }
            return pos;
        }

        /// <summary>
        /// Rebuilds Text from value on a fresh provider for the mask, using ToDisplayString when
        /// focused and ToString() otherwise. In plain mode value is used as is. value must be a
        /// string or null.
        /// </summary>
        internal void ForceText(DependencyObject sender, object value)
        {
            MaskedTextBox textBox = (MaskedTextBox)sender;

            if (!IsMaskedMode) Text = value as string;
            else
            {
                MaskedTextProvider mtp = new MaskedTextProvider(textBox.Mask);
                mtp.Set(value == null ? string.Empty : (string)value);
                Text = textBox.IsFocused ? mtp.ToDisplayString() : mtp.ToString();
            }
        }

        #endregion ActionMethods

        #region Helpers

        /// <summary>
        /// Copies the provider's editable character positions into a list in enumeration order.
        /// </summary>
        private void InitMaskPositionIndexList(MaskedTextProvider providerInfo)
        {
            _maskEditPositionsIndexList = new List<int>();
            var maskPositionEnumerator = providerInfo.EditPositions;
            while (maskPositionEnumerator.MoveNext())
            {
                _maskEditPositionsIndexList.Add((int)maskPositionEnumerator.Current);
            }
        }

        /// <summary>
        /// Disables the bound command so clipboard paste and cut cannot bypass the mask.
        /// </summary>
        private static void CancelCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            e.Handled = true;
        }

        #endregion //Helpers

        #region Properties

        private bool IsMaskedMode => !string.IsNullOrEmpty(Mask);

        /// <summary>
        /// A new provider on every read, loaded from CleanText. Callers own their copy and must
        /// write results back through RefreshText.
        /// </summary>
        private MaskedTextProvider MaskProvider
        {
            get
            {
                if (!IsMaskedMode)
                    return null;
                if (Mask is null)
                    throw new ArgumentException("Can't create MaskProvider cause Mask property is NULL.");
                _maskProvider = new MaskedTextProvider(Mask);
                _maskProvider.Set(CleanText ?? string.Empty);
                return _maskProvider;
            }
        }

        #endregion Properties
    }
}
