/*
 * Reads security logs: one by id, a filtered and paged list, and the list for the signed-in user.
 * Each filter in GetListAsync is applied only when it is set. The start and end times are
 * inclusive. MyListAsync forces the user filter to the current user and reuses the list method.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using Volo.Abp.Users;

namespace IxvoLio.Abp.Identity;

public class IdentitySecurityLogAppService(IRepository<IdentitySecurityLog, Guid> securityLogRepository, ICurrentUser currentUser)
    : ApplicationService, IIdentitySecurityLogAppService
{
    public async Task<IdentitySecurityLogDto> GetAsync(Guid id) => Map<IdentitySecurityLogDto>(await securityLogRepository.GetAsync(id));

    public async Task<PagedResultDto<IdentitySecurityLogDto>> GetListAsync(IdentitySecurityLogListDto input)
    {
        var query = (await securityLogRepository.GetQueryableAsync())
            .WhereIf(input.UserId != null, l => l.UserId == input.UserId)
            .WhereIf(!string.IsNullOrEmpty(input.Identity), l => l.Identity == input.Identity)
            .WhereIf(!string.IsNullOrEmpty(input.Action), l => l.Action == input.Action)
            .WhereIf(input.StartOn != null, l => l.CreationTime >= input.StartOn)
            .WhereIf(input.EndOn != null, l => l.CreationTime <= input.EndOn);
        // Any dynamic LINQ expression is accepted; the default puts the newest logs first.
        var sorting = string.IsNullOrEmpty(input.Sorting) ? "CreationTime desc" : input.Sorting;
        // The count is taken before paging, so TotalCount covers every match. With logs on days 1
        // to 3, StartOn day 2 and MaxResultCount 1, TotalCount is 2 and the single item returned
        // is day 3.
        return new(query.Count(),
            query.OrderBy(sorting).PageBy(input.SkipCount, input.MaxResultCount).Select(Map<IdentitySecurityLogDto>).ToList());
    }

    /// <summary>
    /// Lists nothing when nobody is signed in.
    /// </summary>
    public async Task<PagedResultDto<IdentitySecurityLogDto>> MyListAsync(IdentitySecurityLogListDto input)
    {
        // Overwrites any UserId the caller passed, and changes the caller's input object.
        input.UserId = currentUser.Id;
        return input.UserId == null ? new(0, []) : await GetListAsync(input);
    }
}
