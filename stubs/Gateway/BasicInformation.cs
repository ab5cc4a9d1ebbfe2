/*
 * Part of the stand-in for the remote gateway (see Program.cs): contacts, keeping locations,
 * photographers, organizations and system settings, kept in memory.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.SystemConfigurations;
using Pelrovio.PS.Auto.Entities.Organizations;

namespace Gateway;

public partial class Store
{
    private readonly Dictionary<Guid, ContactDto> contacts = [];
    private readonly Dictionary<Guid, KeepingLocationDto> keepingLocations = [];
    private readonly Dictionary<Guid, PhotographerDto> photographers = [];
    private readonly Dictionary<Guid, OrganizationDto> organizations = [];
    private readonly Dictionary<string, SystemConfigurationDto> settings = [];

    private static string FullName(ContactDto contact) => $"{contact.FirstName} {contact.LastName}";

    private static string FullName(PhotographerDto photographer) => $"{photographer.FirstName} {photographer.LastName}";

    private void MapBasicInformation()
    {
        var path = "BasicInformation/Contact/";
        Post<InsertContactDto>(path + "Insert", (dto, _) => Ok(Insert(contacts, dto)));
        Put<UpdateContactDto>(path + "Update", (dto, _) => Edit(contacts, dto.Id, dto));
        Delete(path + "Delete/{key}", (key, _) => Remove(contacts, key));
        Get(path + "GetItemById/{key}", (key, _) => GetOne(contacts, key));
        Post<PaginationRequestDto<ContactSearchDto>>(path + "GetList", (request, _) =>
            Page(contacts.Values, request, new() { ["Name"] = c => FullName(c) }));

        path = "BasicInformation/KeepingLocation/";
        Post<InsertKeepingLocationDto>(path + "Insert", (dto, _) => Ok(Insert(keepingLocations, dto)));
        Put<UpdateKeepingLocationDto>(path + "Update", (dto, _) => Edit(keepingLocations, dto.Id, dto));
        Delete(path + "Delete/{key}", (key, _) => Remove(keepingLocations, key));
        Get(path + "GetItem/{key}", (key, _) => GetOne(keepingLocations, key));
        Post<PaginationRequestDto<KeepingLocationSearchDto>>(path + "GetList", (request, _) => Page(keepingLocations.Values, request));

        path = "BasicInformation/Photographer/";
        Post<InsertPhotographerDto>(path + "Insert", (dto, caller) =>
            Check(dto.Validate(), dto.InsertContentDto) ?? SavePhotographer(dto, caller, null));
        Put<UpdatePhotographerDto>(path + "Update", (dto, caller) =>
            Check(dto.Validate(), dto.InsertContentDto)
            ?? (photographers.TryGetValue(dto.Id, out var held) ? SavePhotographer(Copy<InsertPhotographerDto>(dto), caller, held) : NotFound()));
        Delete(path + "Delete/{key}", (key, _) => Remove(photographers, key));
        Get(path + "GetItemById/{key}", (key, _) => GetOne(photographers, key));
        Post<PaginationRequestDto<PhotographerSearchDto>>(path + "GetList", (request, _) =>
            Page(photographers.Values, request, new() { ["Name"] = p => FullName(p) }));

        path = "BasicInformation/Organization/";
        Post<InsertOrganizationDto>(path + "Insert", (dto, _) => Check(dto.Validate()) ?? SaveOrganization(dto, null));
        Put<UpdateOrganizationDto>(path + "Update", (dto, _) =>
            Check(dto.Validate())
            ?? (organizations.TryGetValue(dto.Id, out var held) ? SaveOrganization(Copy<InsertOrganizationDto>(dto), held) : NotFound()));
        Delete(path + "Delete/{key}", (key, _) => Remove(organizations, key));
        Get(path + "GetItemById/{key}", (key, _) => GetOne(organizations, key));
        Post<PaginationRequestDto<OrganizationSearchDto>>(path + "GetList", (request, _) => Page(organizations.Values, request));

        path = "BasicInformation/SystemConfiguration/";
        Post<InsertSystemConfigurationDto>(path + "Insert", (dto, _) => Check(new(), dto.InsertContentDto) ?? SaveSetting(dto));
        Get(path + "GetItem/{key}", (key, _) => settings.TryGetValue(key, out var setting) ? Ok(setting) : NotFound());
        Get(path + "GetList", (_, _) => Ok(settings.Values.ToList()));
    }

    /// <summary>
    /// Inserts a photographer, or with held, applies an update to it.
    /// </summary>
    private IResult SavePhotographer(InsertPhotographerDto dto, Session? caller, PhotographerDto? held)
    {
        ContactDto? contact = null;
        if (dto.ContactId is { } contactId && !contacts.TryGetValue(contactId, out contact)) return NotFound();

        var photographer = held ?? new PhotographerDto { Id = Guid.NewGuid(), InsertUserId = CallerId(caller), InsertTime = DateTime.Now };
        CopyOnto(dto, photographer);
        photographer.contact = contact;
        photographer.EducationRecords?.ForEach(record => record.Id = Guid.NewGuid());
        photographer.CareerRecords?.ForEach(record => record.Id = Guid.NewGuid());
        if (photographer.CurrentCareerRecord != null) photographer.CurrentCareerRecord.Id = Guid.NewGuid();
        photographer.Photo = StoreFile(dto.InsertContentDto) ?? photographer.Photo;
        if (held != null) photographer.LastUpdateTime = DateTime.Now;
        photographers[photographer.Id] = photographer;
        return Ok();
    }

    /// <summary>
    /// Inserts an organization, or with held, keeps its former state as a change track and applies
    /// an update to it.
    /// </summary>
    private IResult SaveOrganization(InsertOrganizationDto dto, OrganizationDto? held)
    {
        OrganizationDto? parent = null;
        if (dto.ParentId is { } parentId && !organizations.TryGetValue(parentId, out parent)) return NotFound();
        if (dto.ContactIds?.Any(id => !contacts.ContainsKey(id)) == true) return NotFound();

        var organization = held ?? new OrganizationDto { Id = Guid.NewGuid(), InsertTime = DateTime.Now };
        if (held != null)
        {
            var track = Copy<OrganizationChangeTrack>(held);
            track.Id = Guid.NewGuid();
            track.Organization = Copy<OrganizationDto>(held);
            track.Organization.OrganizationChangeTracks = null;
            (held.OrganizationChangeTracks ??= []).Add(track);
            held.LastUpdateTime = DateTime.Now;
        }
        CopyOnto(dto, organization);
        organization.Parent = parent;
        organization.Contacts = dto.ContactIds?.Select(id => contacts[id]).ToList();
        organizations[organization.Id] = organization;
        return Ok();
    }

    private IResult SaveSetting(InsertSystemConfigurationDto dto)
    {
        if (!settings.TryGetValue(dto.Key, out var setting))
        {
            settings[dto.Key] = setting = new SystemConfigurationDto { Id = Guid.NewGuid(), Key = dto.Key };
        }
        setting.Value = StoreFile(dto.InsertContentDto) ?? dto.Value;
        return Ok();
    }
}
