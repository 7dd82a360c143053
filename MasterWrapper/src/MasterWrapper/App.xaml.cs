using MasterPackager.WinUI.Commons.Dialogs;
using MasterWrapper.UI.Detection;
using MasterWrapper.UI.General;
using Microsoft.UI.Xaml;

namespace MasterWrapper;

/// <summary>
/// The program's start: one window showing GeneralPage, which lists and edits the detection rules.
/// Compiled on Windows only, with its XAML.
/// </summary>
public partial class App : Application
{
    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Shows the rules' dialogs and file pickers over the main window.
    /// </summary>
    public static IDialogManager? DialogManager { get; private set; }

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        var window = new Window { Title = "MasterWrapper" };
        DialogManager = new DialogManager(window);
        window.Content = new GeneralPage { ViewModel = new DetectionRulesViewModel(DialogManager) };
        window.Activate();
    }
}
