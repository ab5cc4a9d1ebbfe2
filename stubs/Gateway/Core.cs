/*
 * Part of the stand-in for the remote gateway (see Program.cs): collections, works and projects,
 * with the workflows of collections and projects, kept in memory.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Application.Dtos._Shared;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.Core.Application.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Application.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;
using Pelrovio.PS.Auto.Core.Translators;

namespace Gateway;

public partial class Store
{
    private readonly Dictionary<Guid, CollectionDto> collections = [];
    private readonly Dictionary<Guid, List<WorkFlowDto>> collectionFlows = [];
    private readonly Dictionary<Guid, WorkDto> works = [];
    private readonly Dictionary<Guid, ProjectDto> projects = [];
    private readonly Dictionary<Guid, List<ProjectFlowDto>> projectFlows = [];

    private void MapCore()
    {
        var path = "Core/Collection/";
        Post<InsertCollectionDto>(path + "Insert", (dto, caller) => Check(dto.Validate()) ?? SaveCollection(dto, caller, null));
        Put<UpdateCollectionDto>(path + "Update", (dto, caller) =>
            Check(dto.Validate())
            ?? (collections.TryGetValue(dto.Id, out var held) ? SaveCollection(Copy<InsertCollectionDto>(dto), caller, held) : NotFound()));
        Delete(path + "Delete/{key}", (key, _) => Remove(collections, key));
        Get(path + "GetItem/{key}", (key, _) => GetOne(collections, key));
        Post<PaginationRequestDto<CollectionSearchDto>>(path + "GetList", (request, _) => Page(collections.Values, request));
        Post<WorkFlowRequestDto>(path + "GetWorkFlow", (dto, _) =>
            collections.ContainsKey(dto.Id) ? Ok(Newest(collectionFlows.GetValueOrDefault(dto.Id), dto.Count)) : NotFound());
        Get(path + "PhotographerHasCollection/{key}", (key, _) => Ok(collections.Values.Any(c => c.PhotographerId.ToString() == key)));
        Get(path + "OwnerHasCollection/{key}", (key, _) => Ok(collections.Values.Any(c => c.OwnerId?.ToString() == key)));

        path = "Core/Work/";
        Post<InsertWorkDto>(path + "Insert", (dto, caller) => Check(dto.Validate(), dto.InsertContentDto) ?? SaveWork(dto, caller, null));
        Put<UpdateWorkDto>(path + "Update", (dto, caller) =>
            Check(dto.Validate(), dto.InsertContentDto)
            ?? (works.TryGetValue(dto.Id, out var held) ? SaveWork(Copy<InsertWorkDto>(dto), caller, held) : NotFound()));
        Delete(path + "Delete/{key}", (key, _) =>
        {
            if (Find(works, key) is not { } work) return NotFound();
            works.Remove(work.Id);
            foreach (var project in projects.Values)
            {
                if (project.Works.RemoveAll(w => w.Id == work.Id) > 0) project.WorkCount = project.Works.Count;
            }
            return Ok();
        });
        Get(path + "GetItem/{key}", (key, _) =>
        {
            if (Find(works, key) is not { } held) return NotFound();
            var work = Copy<WorkDto>(held);
            work.Projects = projects.Values.Where(p => p.Works.Any(w => w.Id == held.Id)).ToList();
            return Ok(work);
        });
        Post<PaginationRequestDto<WorkSearchDto>>(path + "GetList", (request, _) => Page(works.Values, request, new()
        {
            ["StringSearch"] = w => string.Join("\n", w.Code, w.Subject, w.PublicFigure, w.Location, w.Description),
            ["PhotographerCode"] = w => photographers.GetValueOrDefault(w.Collection.PhotographerId)?.Code,
            ["OwnerCode"] = w => w.Collection.OwnerId is { } id ? contacts.GetValueOrDefault(id)?.Code ?? photographers.GetValueOrDefault(id)?.Code : null,
        }));

        path = "Core/Project/";
        Post<InsertProjectDto>(path + "Insert", (dto, caller) => Check(dto.Validate()) ?? SaveProject(dto, caller, null));
        Put<UpdateProjectDto>(path + "Update", (dto, caller) =>
            Check(dto.Validate())
            ?? (projects.TryGetValue(dto.Id, out var held) ? SaveProject(Copy<InsertProjectDto>(dto), caller, held) : NotFound()));
        Get(path + "GetItem/{key}", (key, _) => GetOne(projects, key));
        Delete(path + "Delete/{key}", (key, _) => Remove(projects, key));
        Post<PaginationRequestDto<ProjectSearchDto>>(path + "GetList", (request, _) => Page(projects.Values, request));
        Put<ProjectReferralDto>(path + "Refer", (dto, caller) =>
        {
            if (Check(dto.Validate()) is { } refused) return refused;
            if (!projects.TryGetValue(dto.Id, out var project) || !roles.ContainsKey(dto.RoleId)) return NotFound();
            project.RoleId = dto.RoleId;
            project.ReferralDescription = dto.Description;
            return AddProjectFlow(project.Id, caller, dto.Description);
        });
        Put<ChangeStatusDto>(path + "ChangeStatus", (dto, caller) =>
            projects.ContainsKey(dto.Id) ? AddProjectFlow(dto.Id, caller, dto.ProjectStatus.Translate()) : NotFound());
        Post<ProjectFlowRequestDto>(path + "GetWorkFlow", (dto, _) =>
            projects.ContainsKey(dto.Id) ? Ok(Newest(projectFlows.GetValueOrDefault(dto.Id), dto.Count)) : NotFound());
    }

    /// <summary>
    /// Inserts a collection, or with held, applies an update to it; either adds a workflow entry.
    /// </summary>
    private IResult SaveCollection(InsertCollectionDto dto, Session? caller, CollectionDto? held)
    {
        ContactDto? owner = null;
        if (!photographers.TryGetValue(dto.PhotographerId, out var photographer)
            || !keepingLocations.TryGetValue(dto.KeepingLocationId, out var keepingLocation)
            || !dto.PhotographerISOwner && (dto.OwnerId is not { } ownerId || !contacts.TryGetValue(ownerId, out owner)))
        {
            return NotFound();
        }

        var collection = held ?? new CollectionDto
        {
            Id = Guid.NewGuid(),
            InsertUserId = caller?.UserId,
            InsertUserFullName = CallerName(caller),
            InsertTime = DateTime.Now,
        };
        CopyOnto(dto, collection);
        collection.CollectionDetails = dto.InsertCollectionDetailDtos.Select(detail =>
        {
            var stored = Copy<CollectionDetailDto>(detail);
            stored.Id = Guid.NewGuid();
            stored.InsertTime = DateTime.Now;
            return stored;
        }).ToList();
        collection.PhotographerFullName = FullName(photographer);
        collection.KeepingLocationTitle = keepingLocation.Title;
        collection.OwnerId = owner?.Id ?? photographer.Id;
        collection.OwnerFullName = owner != null ? FullName(owner) : collection.PhotographerFullName;
        collections[collection.Id] = collection;
        foreach (var work in works.Values.Where(w => w.Collection.Id == collection.Id)) ShowCollection(work, collection);

        if (!collectionFlows.TryGetValue(collection.Id, out var flow)) collectionFlows[collection.Id] = flow = [];
        flow.Add(new WorkFlowDto { Id = Guid.NewGuid(), InsertUserFullName = CallerName(caller), EditorRole = CallerRole(caller), InsertTime = DateTime.Now });
        return Ok();
    }

    /// <summary>
    /// Inserts a work, or with held, applies an update to it; a carried file replaces its URLs.
    /// </summary>
    private IResult SaveWork(InsertWorkDto dto, Session? caller, WorkDto? held)
    {
        if (!collections.TryGetValue(dto.CollectionId, out var collection)) return NotFound();

        var work = held ?? new WorkDto { Id = Guid.NewGuid(), InsertUserId = CallerId(caller), InsertTime = DateTime.Now };
        CopyOnto(dto, work);
        ShowCollection(work, collection);
        if (StoreFile(dto.InsertContentDto) is { } accessId)
        {
            var content = dto.InsertContentDto;
            work.URLs =
            [
                new URLDto
                {
                    Id = Guid.NewGuid(),
                    SrcURL = accessId,
                    FileName = content.FileName,
                    FileExtension = content.FileExtension,
                    ContentType = content.ContentType,
                    FileSize = content.FileSize,
                    ProcessIsSuccussed = true,
                },
            ];
        }
        works[work.Id] = work;
        return Ok();
    }

    private static void ShowCollection(WorkDto work, CollectionDto collection)
    {
        work.Collection = collection;
        work.OwnerFullName = collection.OwnerFullName;
        work.PhotographerFullName = collection.PhotographerFullName;
    }

    /// <summary>
    /// Inserts a project, or with held, applies an update to it.
    /// </summary>
    private IResult SaveProject(InsertProjectDto dto, Session? caller, ProjectDto? held)
    {
        if (dto.WorkIds.Any(id => !works.ContainsKey(id))) return NotFound();

        var project = held ?? new ProjectDto { Id = Guid.NewGuid() };
        var (insertUserId, insertTime) = held == null ? (CallerId(caller), DateTime.Now) : (held.InsertUserId, held.InsertTime);
        CopyOnto(dto, project);
        project.InsertUserId = insertUserId;
        project.InsertTime = insertTime;
        project.Works = dto.WorkIds.Select(id => works[id]).ToList();
        project.WorkCount = project.Works.Count;
        projects[project.Id] = project;
        return Ok();
    }

    private IResult AddProjectFlow(Guid projectId, Session? caller, string? description)
    {
        if (!projectFlows.TryGetValue(projectId, out var flow)) projectFlows[projectId] = flow = [];
        flow.Add(new ProjectFlowDto
        {
            Id = Guid.NewGuid(),
            InsertUserFullName = CallerName(caller),
            EditorRole = CallerRole(caller),
            Description = description ?? string.Empty,
            InsertTime = DateTime.Now,
        });
        return Ok();
    }
}
