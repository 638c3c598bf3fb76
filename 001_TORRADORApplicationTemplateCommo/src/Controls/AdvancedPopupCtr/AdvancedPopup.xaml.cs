/*
 * A user control that pairs a toggle button with a side panel whose width lives in treeColumn:
 * opening sets that column to 300 and shows popupBorder, closing sets it to 0 and hides the
 * border. The panel can be resized by dragging a thumb, pinned, or mirrored left to right.
 * Dependency property callbacks put Child into BorderContent, send pin changes to
 * refreshIsPinActive once ColumnToBind is set, and send rotation changes to OnRotateChanged. A
 * static field records the last popup opened in any instance, so the static ClosePopup can close
 * it unless the mouse is over it or it is pinned.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using TORRADOR.ApplicationTemplate.Common.Common;
namespace TORRADOR.ApplicationTemplate.Common.Controls.AdvancedPopupCtr
{
    public partial class AdvancedPopup : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The element currently hosted in popupGrid; the Header setter keeps at most one there at
        /// a time.
        /// </summary>
        private FrameworkElement _header;
        /// <summary>
        /// Compared in the IsOpen setter so that setting the same value neither resizes the column
        /// nor raises PropertyChanged.
        /// </summary>
        private bool _isOpen = false;
        /// <summary>
        /// An external column whose SharedSizeGroup and width follow the pin state in
        /// refreshIsPinActive.
        /// </summary>
        private ColumnDefinition _columnToBind;
        public static readonly DependencyProperty ChildProperty = DependencyProperty.Register(
            "Child", typeof(FrameworkElement), typeof(AdvancedPopup),
            new UIPropertyMetadata(null, new PropertyChangedCallback((sender, e) =>
            {
                // Each new Child value is copied into BorderContent, so assigning Child is what
                // places content in the panel.
                AdvancedPopup ctrl = (AdvancedPopup)sender;
                ctrl.BorderContent.Child = ctrl.Child;
            })));
        public static readonly DependencyProperty IsPinActiveProperty = DependencyProperty.Register(
            "IsPinActive", typeof(bool), typeof(AdvancedPopup),
            new UIPropertyMetadata(false, new PropertyChangedCallback((sender, e) =>
            {
                AdvancedPopup ctrl = (AdvancedPopup)sender;
                // refreshIsPinActive writes to ColumnToBind in both branches, so pin changes are
                // ignored until it is set; the ColumnToBind setter then applies the current pin
                // state.
                if (ctrl.ColumnToBind != null)
                {
                    ctrl.refreshIsPinActive();
                }
            })));
        public static readonly DependencyProperty IsRotatedProperty = DependencyProperty.Register(
            "IsRotated", typeof(bool), typeof(AdvancedPopup),
            new UIPropertyMetadata(false, new PropertyChangedCallback((sender, e) =>
            {
                // Because OnRotateChanged swaps columns, each change mirrors the layout, and a
                // true-to-false change swaps it back.
                AdvancedPopup ctrl = (AdvancedPopup)sender;
                ctrl.OnRotateChanged();
            })));
        public static readonly DependencyProperty ButtonHeaderProperty = DependencyProperty.Register(
           "ButtonHeader", typeof(string), typeof(AdvancedPopup),
           new UIPropertyMetadata(null));
        /// <summary>
        /// Shared by all instances and overwritten whenever any popup opens; only ClosePopup clears
        /// it, so closing through IsOpen = false leaves it pointing at the closed popup.
        /// </summary>
        private static AdvancedPopup openedPopup;

        // Constructor ------------------------------------
        public AdvancedPopup()
        {
            this.InitializeComponent();
        }

        // Properties --------------------------------------
        public FrameworkElement Child
        {
            get
            {
                return GetValue(ChildProperty) as FrameworkElement;
            }
            set
            {
                SetValue(ChildProperty, value);
            }
        }
        public bool IsPinActive
        {
            get
            {
                return (bool)GetValue(IsPinActiveProperty);
            }
            set
            {
                SetValue(IsPinActiveProperty, value);
            }
        }
        public bool IsRotated
        {
            get
            {
                return (bool)GetValue(IsRotatedProperty);
            }
            set
            {
                SetValue(IsRotatedProperty, value);
            }
        }
        public string ButtonHeader
        {
            get
            {
                return (string)GetValue(ButtonHeaderProperty);
            }
            set
            {
                SetValue(ButtonHeaderProperty, value);
            }
        }
        public string SharedSizeGroup
        {
            get
            {
                // Stored on treeColumn; refreshIsPinActive copies this group onto ColumnToBind
                // while pinned.
                return treeColumn.SharedSizeGroup;
            }
            set
            {
                treeColumn.SharedSizeGroup = value;
            }
        }
        public FrameworkElement Header
        {
            get { return _header; }
            set
            {
                // The previous header is removed before the new one is added, and assigning null
                // just removes it.
                if (_header != null)
                {
                    this.popupGrid.Children.Remove(_header);
                }
                _header = value;
                if (_header != null)
                    this.popupGrid.Children.Add(_header);
            }
        }
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                if (_isOpen != value)
                {
                    _isOpen = value;
                    if (value)
                    {
                        // Opening uses a fixed width of 300 and discards any width set earlier by
                        // dragging the thumb.
                        treeColumn.Width = new GridLength(300);
                        this.popupBorder.Visibility = Visibility.Visible;
                        openedPopup = this;
                    }
                    else
                    {
                        // Closing collapses the column to 0 as well as hiding the border, so the
                        // panel takes no space.
                        treeColumn.Width = new GridLength(0);
                        this.popupBorder.Visibility = Visibility.Hidden;
                    }
                    this.RaisePropertyChanged("IsOpen");
                }
            }
        }
        public static void ClosePopup()
        {
            // Nothing happens when the recorded popup is under the mouse or pinned, and the field
            // stays set in that case. For example, an unpinned popup the mouse is not over is
            // closed and forgotten, while a pinned one stays open and recorded.
            if (openedPopup != null && !openedPopup.IsMouseOver && !openedPopup.IsPinActive)
            {
                openedPopup.IsOpen = false;
                openedPopup = null;
            }
        }
        public ColumnDefinition ColumnToBind
        {
            get
            {
                return _columnToBind;
            }
            set
            {
                _columnToBind = value;
                // The new column immediately gets the current pin state, either joining the shared
                // size group or being reset to Auto width.
                refreshIsPinActive();
            }
        }

        void OnPopupThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Dragging resizes nothing unless the control has content.
            if (this.Content != null)
            {
                // When rotated, the thumb sits on the left, so the drag direction is inverted. For
                // example, with ActualWidth 300 and a +20 drag, the result is 320, or 280 when
                // rotated.
                double width = treeColumn.ActualWidth + (IsRotated ? -e.HorizontalChange : e.HorizontalChange);
                // A drag that would make the width negative is ignored, so the column keeps its
                // last width instead of being clamped to 0.
                if (width >= 0)
                {
                    treeColumn.Width = new GridLength(width);
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The toggle reads the border's visibility rather than _isOpen, so the button follows
            // what is actually shown.
            this.IsOpen = this.popupBorder.Visibility != Visibility.Visible;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void refreshIsPinActive()
        {
            // A new transform is created on every call, which replaces whatever rotation the pin
            // checkbox had before.
            RotateTransform t = new RotateTransform();
            chkPin.LayoutTransform = t;

            var animation = new DoubleAnimation();
            if (this.IsPinActive)
            {
                // Pinning forces the panel open, and since ClosePopup skips pinned popups it stays
                // open until unpinned.
                IsOpen = true;
                this.ColumnToBind.SharedSizeGroup = SharedSizeGroup;
                // The pin turns from 0 to -45 degrees over 300 ms once; the active image is
                // swapped in only after the animation completes.
                animation.From = 0;
                animation.To = -45;
                animation.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                animation.RepeatBehavior = new RepeatBehavior(1);
                animation.Completed += OnPinAnimationCompleted;
                t.BeginAnimation(RotateTransform.AngleProperty, animation);
            }
            else
            {
                this.ColumnToBind.SharedSizeGroup = null;
                // Leaving the shared size group and returning to Auto width lets the bound column
                // size to its own content again.
                this.ColumnToBind.Width = GridLength.Auto;

                Image image = (Image)chkPin.Template.FindName("chkImage", chkPin);
                // If the template has no chkImage, the method returns here and the unpin animation
                // never starts.
                if (image == null) return;
                var uriSource = new Uri(@"pack://application:,,,/TORRADOR.ApplicationTemplate.Common;component/Resources/Images/Pin.png");
                // The plain image is set before the reverse animation runs, then set again when it
                // completes.
                image.Source = new BitmapImage(uriSource);

                animation.From = -45;
                animation.To = 0;
                animation.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                animation.RepeatBehavior = new RepeatBehavior(1);
                animation.Completed += OnUnpinAnimationCompleted;
                t.BeginAnimation(RotateTransform.AngleProperty, animation);
            }
        }
        private void PinChecked(object sender, RoutedEventArgs e)
        {
            refreshIsPinActive();
        }

        private void OnPinAnimationCompleted(object sender, EventArgs eventArgs)
        {
            // The image is looked up by name in the checkbox template each time, so a template
            // without chkImage changes nothing.
            Image image = (Image)chkPin.Template.FindName("chkImage", chkPin);
            if (image != null)
            {
                var uriSource = new Uri(@"pack://application:,,,/TORRADOR.ApplicationTemplate.Common;component/Resources/Images/PinActive.png");
                image.Source = new BitmapImage(uriSource);
                image.SnapsToDevicePixels = true;
                // The active image is fixed at 16 by 16; the unpin handler sets only the source
                // and pixel snapping, not the size.
                image.Height = 16; image.Width = 16;
            }
        }

        private void OnUnpinAnimationCompleted(object sender, EventArgs eventArgs)
        {
            Image image = (Image)chkPin.Template.FindName("chkImage", chkPin);
            if (image != null)
            {
                var uriSource = new Uri(@"pack://application:,,,/TORRADOR.ApplicationTemplate.Common;component/Resources/Images/Pin.png");
                image.Source = new BitmapImage(uriSource);
                image.SnapsToDevicePixels = true;
            }
        }
        private void OnRotateChanged()
        {
            // Both inner swaps assume mainGrid has at least two column definitions.
            ColumnDefinition firstGridMainColumn = mainGrid.ColumnDefinitions[0];
            ColumnDefinition secondGridMainColumn = mainGrid.ColumnDefinitions[1];
            int buttonColumn = Grid.GetColumn(button);
            int popupColumn = Grid.GetColumn(popupBorder);

            // Both definitions are cleared first so the same two objects can be added back in
            // reverse order.
            mainGrid.ColumnDefinitions.Clear();
            mainGrid.ColumnDefinitions.Add(secondGridMainColumn);
            mainGrid.ColumnDefinitions.Add(firstGridMainColumn);

            // The button and popup border trade column indexes, e.g. button 0 and border 1 become
            // button 1 and border 0.
            Grid.SetColumn(button, popupColumn);
            Grid.SetColumn(popupBorder, buttonColumn);

            // The popup grid's two column widths are exchanged so each width moves with the
            // element that changes side.
            GridLength col1 = FirstPopupgridColumn.Width;
            FirstPopupgridColumn.Width = SecondPopupgridColumn.Width;
            SecondPopupgridColumn.Width = col1;

            // The same variables are reused for the inner pair, BorderContent and the thumb, which
            // trade columns in the same way.
            buttonColumn = Grid.GetColumn(BorderContent);
            popupColumn = Grid.GetColumn(popupThumb);

            Grid.SetColumn(BorderContent, popupColumn);
            Grid.SetColumn(popupThumb, buttonColumn);
        }
    }
}
