// Stand-in for the ABP packages that no registry serves here (Ddd, ObjectExtending, Data, Auditing,
// Identity, Authorization, Localization, Security), with an in-memory database.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Auditing;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectExtending;

namespace Volo.Abp.Data
{
    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
        public ExtraPropertyDictionary() { }
        public ExtraPropertyDictionary(IDictionary<string, object> dictionary) : base(dictionary) { }
    }
}

namespace Volo.Abp.ObjectExtending
{
    public class ExtensibleObject
    {
        public ExtraPropertyDictionary ExtraProperties { get; set; } = new();

        public void SetProperty(string name, object value) => ExtraProperties[name] = value;

        public T GetProperty<T>(string name) => ExtraProperties.GetValueOrDefault(name) switch
        {
            null => default,
            T value => value,
            var value => (T)TypeDescriptor.GetConverter(Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T))
                .ConvertFromInvariantString(value.ToString())
        };

        public void RemoveProperty(string name) => ExtraProperties.Remove(name);
    }
}

namespace Volo.Abp.Auditing
{
    public interface IHasCreationTime
    {
        DateTime CreationTime { get; }
    }
}

namespace Volo.Abp.Application.Dtos
{
    public interface IEntityDto<TKey>
    {
        TKey Id { get; set; }
    }

    public class ExtensibleAuditedEntityDto<TKey> : ExtensibleObject, IEntityDto<TKey>
    {
        public TKey Id { get; set; }
    }

    public class PagedAndSortedResultRequestDto
    {
        public int SkipCount { get; set; }
        /// <summary>
        /// No range check here; ABP's version validates MaxResultCount against an upper limit.
        /// </summary>
        public int MaxResultCount { get; set; } = 10;
        public string Sorting { get; set; }
    }

    public record ListResultDto<T>(IReadOnlyList<T> Items);

    public record PagedResultDto<T>(long TotalCount, IReadOnlyList<T> Items) : ListResultDto<T>(Items);
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService;

    public interface IReadOnlyAppService<TEntityDto, TKey, TGetListInput> : IApplicationService
    {
        Task<TEntityDto> GetAsync(TKey id);
        Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input);
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        /// <summary>
        /// Copies the properties of the same name, as ABP's object mapper does.
        /// </summary>
        protected static TDestination Map<TDestination>(object source) where TDestination : new()
        {
            var destination = new TDestination();
            foreach (var property in typeof(TDestination).GetProperties())
            {
                var value = source.GetType().GetProperty(property.Name)?.GetValue(source);
                property.SetValue(destination, value is ExtraPropertyDictionary extra ? new ExtraPropertyDictionary(extra) : value);
            }
            return destination;
        }
    }
}

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey> : ExtensibleObject
    {
        public TKey Id { get; set; }
    }

    public class EntityNotFoundException(Type entityType, object id = null) : AbpException($"No {entityType.Name} {id}");
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        Task<IQueryable<TEntity>> GetQueryableAsync();
        Task<TEntity> FindAsync(TKey id);
        Task<TEntity> GetAsync(TKey id);
        Task<TEntity> InsertAsync(TEntity entity);
        Task DeleteAsync(TEntity entity);
    }

    public class InMemoryRepository<TEntity, TKey> : IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        private readonly Dictionary<TKey, TEntity> _entities = new();

        public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult(_entities.Values.AsQueryable());

        public Task<TEntity> FindAsync(TKey id) => Task.FromResult(_entities.GetValueOrDefault(id));

        public async Task<TEntity> GetAsync(TKey id) =>
            await FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

        /// <summary>
        /// An existing entity with the same id is silently replaced, where a database-backed
        /// repository would fail on the duplicate key.
        /// </summary>
        public Task<TEntity> InsertAsync(TEntity entity) => Task.FromResult(_entities[entity.Id] = entity);

        public Task DeleteAsync(TEntity entity) => Task.FromResult(_entities.Remove(entity.Id));
    }
}

namespace Volo.Abp.Localization
{
    public record LocalizableString(Type ResourceType, string Name)
    {
        public static LocalizableString Create<TResource>(string name) => new(typeof(TResource), name);
    }
}

namespace Volo.Abp.Authorization.Permissions
{
    public interface IPermissionDefinitionContext
    {
        PermissionDefinition AddGroup(string name);
        PermissionDefinition GetGroup(string name);
    }

    public class PermissionDefinitionContext : Dictionary<string, PermissionDefinition>, IPermissionDefinitionContext
    {
        /// <summary>
        /// A second group with the same name replaces the first here; ABP throws instead.
        /// </summary>
        public PermissionDefinition AddGroup(string name) => this[name] = new(name, null, null);

        public PermissionDefinition GetGroup(string name) => this.GetValueOrDefault(name) ?? throw new AbpException("No group " + name);
    }

    public abstract class PermissionDefinitionProvider : ITransientDependency
    {
        public abstract void Define(IPermissionDefinitionContext context);
    }

    /// <summary>
    /// A permission, or a group whose children are its permissions.
    /// </summary>
    public record PermissionDefinition(string Name, LocalizableString DisplayName, PermissionDefinition Parent)
    {
        public List<PermissionDefinition> Children { get; } = new();

        public PermissionDefinition AddPermission(string name, LocalizableString displayName) => Add(new(name, displayName, null));

        public PermissionDefinition AddChild(string name, LocalizableString displayName) => Add(new(name, displayName, this));

        private PermissionDefinition Add(PermissionDefinition permission)
        {
            Children.Add(permission);
            return permission;
        }
    }
}

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        Guid? Id { get; }
    }

    public class CurrentUser : ICurrentUser, ITransientDependency
    {
        public Guid? Id => Guid.TryParse((Thread.CurrentPrincipal as ClaimsPrincipal)?.FindFirst(ClaimTypes.NameIdentifier)?.Value,
            out var id) ? id : null;
    }
}

namespace Volo.Abp.Identity.Localization
{
    public class IdentityResource;
}

namespace Volo.Abp.Identity
{
    public interface IIdentityUserAppService;

    public interface IIdentityRoleAppService;

    public class IdentityUserDto : ExtensibleAuditedEntityDto<Guid>
    {
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }

    public static class OrganizationUnitConsts
    {
        public static int MaxDisplayNameLength { get; } = 128;
    }

    public static class IdentityPermissions
    {
        public const string GroupName = "AbpIdentity";
    }

    public class IdentityPermissionDefinitionProvider : PermissionDefinitionProvider
    {
        /// <summary>
        /// Adds only the empty group, unlike ABP's provider, which also defines the role, user and
        /// other identity permissions.
        /// </summary>
        public override void Define(IPermissionDefinitionContext context) => context.AddGroup(IdentityPermissions.GroupName);
    }

    public class OrganizationUnit : Entity<Guid>
    {
        public Guid? ParentId { get; set; }
        public string Code { get; set; }
        public string DisplayName { get; set; }
    }

    public class IdentityUser : Entity<Guid>
    {
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public List<Guid> RoleIds { get; set; } = new();
        public List<Guid> OrganizationUnitIds { get; set; } = new();
    }

    public class IdentitySecurityLog : Entity<Guid>, IHasCreationTime
    {
        public Guid? UserId { get; set; }
        public string UserName { get; set; }
        public string Identity { get; set; }
        public string Action { get; set; }
        public DateTime CreationTime { get; set; }
    }

    public class AbpIdentityApplicationContractsModule : AbpModule;

    public class AbpIdentityDomainModule : AbpModule
    {
        /// <summary>
        /// Registers one in-memory repository per entity type as a singleton, so data lives for one
        /// application instance. The real module registers no storage; that comes from a database
        /// provider module.
        /// </summary>
        public override void ConfigureServices(ServiceConfigurationContext context) =>
            context.Services.AddSingleton(typeof(IRepository<,>), typeof(InMemoryRepository<,>));
    }
}
