/*
 * Contract for a command's display state: enabled and visible flags, title and tooltip text.
 */
namespace TORRADOR.ApplicationTemplate.Common.Commands
{
    /// <summary>
    /// Interface for GuiCommands
    /// </summary>
    public interface IGuiCommand
    {
        bool IsEnabled { get; set; }
        string Title { get; set; }
        string Tooltip { get; set; }
        bool IsVisible { get; set; }
    }
}
