/*
 * Empty module; DependsOn makes ABP initialize the Identity contracts and domain-shared modules
 * before it.
 */
using Volo.Abp.Identity;
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Identity
{
    [DependsOn(typeof(AbpIdentityApplicationContractsModule), typeof(IxvoLioAbpIdentityDomainSharedModule))]
    public class IxvoLioAbpIdentityApplicationContractsModule : AbpModule
    {
    }
}
