/*
 * Factories that turn stored package detection rules into editable UI rules. The generic interface
 * implements the non-generic members itself, so a caller can choose a factory by SupportedRuleType
 * and call Create without knowing the type arguments.
 */
using MasterPackager.AppDeployToolkit.Detection;

namespace MasterWrapper.UI.Detection;

/// <summary>
/// A factory picked by the stored rule's type, without knowing its type arguments.
/// </summary>
internal interface IDetectionRuleFactory
{
    Type SupportedRuleType { get; }

    IAppDetectionRule Create();

    IAppDetectionRule Create(MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule rule);
}

internal interface IDetectionRuleFactory<in T1, out T2> : IDetectionRuleFactory
    where T1 : MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule
    where T2 : IAppDetectionRule
{
    T2 Create();
    T2 Create(T1 rule);

    Type IDetectionRuleFactory.SupportedRuleType => typeof(T1);

    IAppDetectionRule IDetectionRuleFactory.Create() => Create();

    /// <summary>
    /// The cast throws if the rule is not a T1, so callers must match SupportedRuleType first.
    /// </summary>
    IAppDetectionRule IDetectionRuleFactory.Create(MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule rule) => Create((T1)rule);
}
