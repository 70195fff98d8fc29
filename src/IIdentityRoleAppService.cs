/*
 * Extends the stock role service with two user queries keyed by role id: a plain list, and a list
 * that takes GetIdentityRoleUsersInput for paging, sorting and filtering.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Identity;

public interface IIdentityRoleAppService : Volo.Abp.Identity.IIdentityRoleAppService
{
    Task<IEnumerable<IdentitySampleUserDto>> GetSimpleUsersAsync(System.Guid id);
    Task<ListResultDto<IdentitySampleUserDto>> GetUsersAsync(System.Guid id, GetIdentityRoleUsersInput input);
}
