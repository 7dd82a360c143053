/*
 * Builds MsiDetectionRule view-models with the injected dialog manager, either blank with default
 * settings or filled from an existing toolkit rule so that it can be edited.
 */
using MasterPackager.AppDeployToolkit.Detection;
using MasterPackager.WinUI.Commons.Dialogs;

namespace MasterWrapper.UI.Detection;

internal class MsiDetectionRuleFactory : IDetectionRuleFactory<MasterPackager.AppDeployToolkit.Detection.MsiDetectionRule, MsiDetectionRule>
{
	private readonly IDialogManager _dialogManager;

	public MsiDetectionRuleFactory(IDialogManager dialogManager)
	{
		_dialogManager = dialogManager;
	}

	public MsiDetectionRule Create()
	{
		return new MsiDetectionRule(_dialogManager);
	}

	public MsiDetectionRule Create(MasterPackager.AppDeployToolkit.Detection.MsiDetectionRule rule)
	{
		return new MsiDetectionRule(_dialogManager, rule);
	}
}
