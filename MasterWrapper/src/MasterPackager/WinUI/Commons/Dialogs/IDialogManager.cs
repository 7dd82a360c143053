using Microsoft.UI.Xaml.Controls;
using Windows.Storage;

namespace MasterPackager.WinUI.Commons.Dialogs;

public interface IDialogManager
{
    /// <summary>
    /// Shows the content in a modal dialog and gives the button that closed it.
    /// </summary>
    Task<ContentDialogResult> ShowDialogAsync(object content);

    /// <summary>
    /// Lets the user pick one file of the given extension, such as ".msi"; null when cancelled.
    /// </summary>
    Task<IStorageFile?> PickFile(string extension);
}
