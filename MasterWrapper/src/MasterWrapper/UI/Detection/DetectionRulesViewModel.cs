using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using MasterPackager.WinUI.Commons.Dialogs;

namespace MasterWrapper.UI.Detection;

/// <summary>
/// The rules that the app's page lists. Each added rule shows its dialogs through the dialog
/// manager that the app start created.
/// </summary>
internal partial class DetectionRulesViewModel(IDialogManager dialogManager)
{
    private readonly FileDetectionRuleFactory _fileRuleFactory = new(dialogManager);

    private readonly MsiDetectionRuleFactory _msiRuleFactory = new(dialogManager);

    public ObservableCollection<IAppDetectionRule> Rules { get; } = [];

    [RelayCommand]
    private void AddFileRule() => Rules.Add(_fileRuleFactory.Create());

    [RelayCommand]
    private void AddMsiRule() => Rules.Add(_msiRuleFactory.Create());

    /// <summary>
    /// Registry rules have no factory, so the rule is made directly.
    /// </summary>
    [RelayCommand]
    private void AddRegistryRule() => Rules.Add(new RegistryDetectionRule(dialogManager));
}
