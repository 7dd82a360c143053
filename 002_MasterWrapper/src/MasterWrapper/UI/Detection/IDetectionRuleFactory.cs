using MasterPackager.AppDeployToolkit.Detection;

namespace MasterWrapper.UI.Detection;

internal interface IDetectionRuleFactory<in T1, out T2> : IDetectionRuleFactory
    where T1 : MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule
    where T2 : IAppDetectionRule
{
    T2 Create();
    T2 Create(T1 rule);

    Type IDetectionRuleFactory.SupportedRuleType => typeof(T1);

    IAppDetectionRule IDetectionRuleFactory.Create() => (IAppDetectionRule)Create();

    /// <summary>
    /// The cast throws for other rule types, so only rules matching SupportedRuleType may be
    /// passed.
    /// </summary>
    IAppDetectionRule IDetectionRuleFactory.Create(MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule rule) => (IAppDetectionRule)Create((T1)rule);
}
