/*
 * Lists the users who hold a role by filtering the user repository on RoleIds. GetSimpleUsersAsync
 * returns all of them. GetUsersAsync applies the user service's text search, sorts by a dynamic
 * LINQ string (UserName by default), then skips and takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity;

public class IdentityRoleAppService(IRepository<IdentityUser, Guid> userRepository) : ApplicationService, IIdentityRoleAppService
{
    public async Task<IEnumerable<IdentitySampleUserDto>> GetSimpleUsersAsync(Guid id) =>
        (await GetRoleUsersAsync(id)).Select(Map<IdentitySampleUserDto>).ToList();

    /// <summary>
    /// For users albert, alice and carol with filter "al" and SkipCount 1, sorting by name leaves
    /// only alice. No total count is returned.
    /// </summary>
    public async Task<ListResultDto<IdentitySampleUserDto>> GetUsersAsync(Guid id, GetIdentityRoleUsersInput input) =>
        new(IdentityUserAppService.Search(await GetRoleUsersAsync(id), input.Filter)
            .OrderBy(string.IsNullOrEmpty(input.Sorting) ? "UserName" : input.Sorting)
            .PageBy(input.SkipCount, input.MaxResultCount)
            .Select(Map<IdentitySampleUserDto>)
            .ToList());

    private async Task<IQueryable<IdentityUser>> GetRoleUsersAsync(Guid id) =>
        (await userRepository.GetQueryableAsync()).Where(u => u.RoleIds.Contains(id));
}
