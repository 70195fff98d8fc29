using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Identity;

/// <summary>
/// Holds no configuration; it exists so that other modules can name it in DependsOn.
/// </summary>
public class IxvoLioAbpIdentityDomainSharedModule : AbpModule
{
}
