/*
 * Builds FileDetectionRule view models with the injected dialog manager, either blank with
 * defaults or loaded from a stored package file rule.
 */
using MasterPackager.WinUI.Commons.Dialogs;

namespace MasterWrapper.UI.Detection;

internal class FileDetectionRuleFactory(IDialogManager dialogManager)
    : IDetectionRuleFactory<MasterPackager.AppDeployToolkit.Detection.FileDetectionRule, FileDetectionRule>
{
    public FileDetectionRule Create()
    {
        return new FileDetectionRule(dialogManager);
    }

    public FileDetectionRule Create(MasterPackager.AppDeployToolkit.Detection.FileDetectionRule rule)
    {
        return new FileDetectionRule(dialogManager, rule);
    }
}
