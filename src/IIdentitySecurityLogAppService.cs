/*
 * Read-only security-log service that filters lists with IdentitySecurityLogListDto, plus
 * MyListAsync, which takes the same filter and returns a paged result.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Identity;

public interface IIdentitySecurityLogAppService : IReadOnlyAppService<IdentitySecurityLogDto, System.Guid, IdentitySecurityLogListDto>
{
    Task<PagedResultDto<IdentitySecurityLogDto>> MyListAsync(IdentitySecurityLogListDto input);
}
