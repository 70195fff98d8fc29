using Volo.Abp.Identity;
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Identity;

/// <summary>
/// DependsOn makes ABP configure these modules before this one, so the repositories they register
/// are available here.
/// </summary>
[DependsOn(typeof(IxvoLioAbpIdentityApplicationContractsModule), typeof(AbpIdentityDomainModule))]
public class IxvoLioAbpIdentityApplicationModule : AbpModule
{
}
