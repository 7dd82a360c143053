using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace MasterPackager.WinUI.Commons.Dialogs;

/// <summary>
/// Shows dialogs and pickers over the program's main window.
/// </summary>
public class DialogManager(Window window) : IDialogManager
{
    public async Task<ContentDialogResult> ShowDialogAsync(object content)
    {
        var dialog = new ContentDialog
        {
            XamlRoot = window.Content.XamlRoot,
            Content = content,
            // The main window's content keeps one DataTemplate for each kind of content, keyed by
            // the content's type name.
            ContentTemplate = ((FrameworkElement)window.Content).Resources.TryGetValue(content.GetType().Name, out var template)
                ? (DataTemplate)template
                : null,
            PrimaryButtonText = "OK",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary
        };
        return await dialog.ShowAsync();
    }

    public async Task<IStorageFile?> PickFile(string extension)
    {
        var picker = new FileOpenPicker();
        picker.FileTypeFilter.Add(extension);
        // A desktop app's picker needs the window that owns it.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(window));
        return await picker.PickSingleFileAsync();
    }
}
