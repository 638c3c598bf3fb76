using System;
using System.ComponentModel;
using System.Windows.Media;
using TORRADOR.PresentationFramework.PropertyChanged;

namespace TORRADOR.PresentationFramework.Command {
  /// <summary>
  /// Adds caption, tooltip, images and visibility to ActionCommand, and announces each change so
  /// bound buttons and menus refresh.
  /// </summary>
  public class UIActionCommand:ActionCommand,IUICommand {
    private string caption;
    private ImageSource largeImage;
    private ImageSource smallImage;
    private string toolTip;

    public UIActionCommand(Action actionToExecute,bool canExecute = true):base(actionToExecute,canExecute) { }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// This is explicit, so it can be reached only through the interface. Copying the handler first
    /// means a subscriber that leaves after the null check cannot cause a null call.
    /// </summary>
    void IPropertyChandedNotifier.FirePropertyChanged(string propertyName) {
      var handler = PropertyChanged;
      if(handler != null) {
        handler(this,new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// The caption of the button
    /// </summary>
    public string Caption {
      get {
        return caption;
      }
      set {
        caption = value;
        // There is no equality check, so assigning the current value still raises a notification.
        this.FirePropertyChanged(o => o.Caption);
      }
    }
    /// <summary>
    /// The tooltip to show on mouse hover
    /// </summary>
    public string ToolTip {
      get {
        return toolTip;
      }
      set {
        toolTip = value;
        this.FirePropertyChanged(o => o.ToolTip);
      }
    }
    /// <summary>
    /// The small image to use in case there should be different sizes
    /// </summary>
    public ImageSource SmallImage {
      get {
        return smallImage;
      }
      set {
        smallImage = value;
        this.FirePropertyChanged(o => o.SmallImage);
      }
    }
    /// <summary>
    /// The large image to show
    /// </summary>
    public ImageSource LargeImage {
      get {
        return largeImage;
      }
      set {
        largeImage = value;
        this.FirePropertyChanged(o => o.LargeImage);
      }
    }

    private bool isVisible=true;
    public bool IsVisible {
      get {
        return isVisible;
      }
      set {
        isVisible = value;
        this.FirePropertyChanged(vm => vm.IsVisible);
      }
    }
  }
}
