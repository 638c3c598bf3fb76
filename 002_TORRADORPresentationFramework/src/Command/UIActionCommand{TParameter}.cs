using System;
using System.ComponentModel;
using System.Windows.Media;
using TORRADOR.PresentationFramework.PropertyChanged;

namespace TORRADOR.PresentationFramework.Command {
  /// <summary>
  /// A command implementation that uses different actions to determine if the command can execute and what should happen when it does.
  /// Also this command has additional information that can be used for a visual element, like Captions, Images and a ToolTip
  /// </summary>
  /// <typeparam name="TParameter">The type of the argument, the <see cref="ActionCommand{TParameter}"/>'s actions work with.</typeparam>
  public class UIActionCommand<TParameter>:ActionCommand<TParameter>,IUICommand {
    private string caption;
    private ImageSource largeImage;
    private ImageSource smallImage;
    private string toolTip;

    public UIActionCommand(Action<TParameter> actionToExecute,TParameter defaultParameter = default(TParameter),bool canExecute = true):base(actionToExecute,defaultParameter,canExecute) { }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// This is explicit, so it can be reached only through the interface. The handler is copied
    /// before the null check, so a subscriber leaving in between cannot cause a null call.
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
        // Every assignment raises a notification, even when the value is unchanged, and the other
        // setters do the same.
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
