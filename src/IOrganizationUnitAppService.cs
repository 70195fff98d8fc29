/*
 * Organization-unit CRUD contract built on the DTOs defined beside it, with FindSimpleAsync
 * returning the slimmer OrganizationUnitSimpleDto and FindChildrenAsync listing children described
 * by OrganizationUnitGetChildrenDto.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Identity;

public interface IOrganizationUnitAppService : IApplicationService
{
    Task<OrganizationUnitDto> GetAsync(Guid id);

    /// <summary>
    /// Returns null where Get would throw for a missing unit.
    /// </summary>
    Task<OrganizationUnitDto> FindAsync(Guid id);

    Task<OrganizationUnitSimpleDto> FindSimpleAsync(Guid id);

    Task<OrganizationUnitDto> CreateAsync(OrganizationUnitCreateDto input);

    Task<OrganizationUnitDto> UpdateAsync(Guid id, OrganizationUnitUpdateDto input);

    Task DeleteAsync(Guid id);

    /// <summary>
    /// The result is an unpaged list.
    /// </summary>
    Task<ListResultDto<OrganizationUnitDto>> FindChildrenAsync(OrganizationUnitGetChildrenDto input);
}
