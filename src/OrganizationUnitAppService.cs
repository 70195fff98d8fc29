using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using Volo.Abp.ObjectExtending;

namespace IxvoLio.Abp.Identity;

public class OrganizationUnitAppService(IRepository<OrganizationUnit, Guid> organizationUnitRepository)
    : ApplicationService, IOrganizationUnitAppService
{
    public async Task<OrganizationUnitDto> GetAsync(Guid id) => ToDto(await organizationUnitRepository.GetAsync(id));

    /// <summary>
    /// Returns null instead of throwing when the id is unknown.
    /// </summary>
    public async Task<OrganizationUnitDto> FindAsync(Guid id) =>
        await organizationUnitRepository.FindAsync(id) is { } unit ? ToDto(unit) : null;

    public async Task<OrganizationUnitSimpleDto> FindSimpleAsync(Guid id) =>
        await organizationUnitRepository.FindAsync(id) is { } unit ? Map<OrganizationUnitSimpleDto>(unit) : null;

    /// <summary>
    /// Codes the unit one above its highest sibling, after its parent's code.
    /// </summary>
    public async Task<OrganizationUnitDto> CreateAsync(OrganizationUnitCreateDto input)
    {
        Validator.ValidateObject(input, new ValidationContext(input), true);
        // Root units have an empty prefix; a missing parent throws.
        var prefix = input.ParentId == null ? "" : (await organizationUnitRepository.GetAsync(input.ParentId.Value)).Code + ".";
        // Parses the number after the prefix from each sibling; DefaultIfEmpty yields 0 when there
        // are none, so a first child gets 1. With siblings 00001.00001 and 00001.00003 the new
        // code is 00001.00004.
        var number = (await organizationUnitRepository.GetQueryableAsync()).Where(u => u.ParentId == input.ParentId)
            .Select(u => int.Parse(u.Code.Substring(prefix.Length))).DefaultIfEmpty().Max() + 1;
        var unit = new OrganizationUnit { Id = Guid.NewGuid(), ParentId = input.ParentId, Code = prefix + number.ToString("D5") };
        return ToDto(await organizationUnitRepository.InsertAsync(Update(unit, input)));
    }

    public async Task<OrganizationUnitDto> UpdateAsync(Guid id, OrganizationUnitUpdateDto input) =>
        ToDto(Update(await organizationUnitRepository.GetAsync(id), input));

    public async Task DeleteAsync(Guid id)
    {
        var unit = await organizationUnitRepository.FindAsync(id);
        // An unknown id deletes nothing. Otherwise descendants go in code order, and the unit
        // itself goes last.
        foreach (var item in unit == null ? [] : (await GetChildrenAsync(unit, true)).Append(unit))
        {
            await organizationUnitRepository.DeleteAsync(item);
        }
    }

    public async Task<ListResultDto<OrganizationUnitDto>> FindChildrenAsync(OrganizationUnitGetChildrenDto input) =>
        new((await GetChildrenAsync(await organizationUnitRepository.GetAsync(input.Id), input.Recursive)).Select(ToDto).ToList());

    private async Task<IEnumerable<OrganizationUnit>> GetChildrenAsync(OrganizationUnit parent, bool recursive) =>
        (await organizationUnitRepository.GetQueryableAsync())
            .Where(u => recursive ? u.Code.StartsWith(parent.Code + ".") : u.ParentId == parent.Id)
            .OrderBy(u => u.Code)
            .ToList();

    /// <summary>
    /// Maps the input into a fresh DTO, then adds each stored extra property the input lacks, so
    /// input values win. The typed Leader and Secretary are then written over their keys; the tests
    /// show that a null value removes the key. An update with empty input therefore clears a stored
    /// leader.
    /// </summary>
    private static OrganizationUnit Update(OrganizationUnit unit, ExtensibleObject input)
    {
        var values = Map<OrganizationUnitDto>(input);
        foreach (var (name, value) in unit.ExtraProperties)
        {
            values.ExtraProperties.TryAdd(name, value);
        }
        values.SetLeader(values.Leader);
        values.SetSecretary(values.Secretary);
        unit.DisplayName = values.DisplayName;
        unit.ExtraProperties = values.ExtraProperties;
        return unit;
    }

    /// <summary>
    /// Copies the leader and secretary out of the extra properties into the typed fields callers
    /// read.
    /// </summary>
    private static OrganizationUnitDto ToDto(OrganizationUnit unit)
    {
        var dto = Map<OrganizationUnitDto>(unit);
        dto.Leader = dto.GetLeader();
        dto.Secretary = dto.GetSecretary();
        return dto;
    }
}
