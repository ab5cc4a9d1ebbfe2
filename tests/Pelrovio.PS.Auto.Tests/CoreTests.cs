/*
 * Integration tests that drive collections, works and projects end to end, through client services
 * pointed at the shared in-process gateway from TestGateway.Url. Each test builds its own
 * photographer, keeping location and owner contact through NewParts, then adds collections, works
 * and projects with the New* helpers, so records never collide across tests. The helpers insert
 * and then read the record back with a code or title search, because the insert results are not
 * used; unique codes mean exactly one match is expected. SignedIn supplies a token where a test
 * checks who inserted or edited a record, or which role did it.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.Application.Dtos._Shared;
using Pelrovio.PS.Auto.BasicInformation.Services.Photographers;
using Pelrovio.PS.Auto.Core.Application.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Application.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Services.Collections;
using Pelrovio.PS.Auto.Core.Services.Projects;
using Pelrovio.PS.Auto.Core.Services.Works;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using static Pelrovio.PS.Auto.Tests.BasicInformationTests;
using static Pelrovio.PS.Auto.Tests.TestGateway;

namespace Pelrovio.PS.Auto.Tests;

public class CoreTests
{
    /// <summary>
    /// Ids of the three records a collection refers to, plus the codes and the title that later
    /// searches and assertions need. Work searches filter on PhotographerCode and OwnerCode, not on
    /// the ids.
    /// </summary>
    private record Parts(Guid PhotographerId, string PhotographerCode, Guid KeepingLocationId, string KeepingLocationTitle, Guid OwnerId, string OwnerCode);

    /// <summary>
    /// Builds fresh reference data for one test. The photographer is inserted and then found again
    /// by its code, because its Id comes only from that lookup; the keeping location and contact
    /// helpers return their records directly.
    /// </summary>
    private static async Task<Parts> NewParts()
    {
        var dto = NewPhotographerDto();
        await new PhotographerService(await Url).Insert(dto);
        var photographer = await FindPhotographer(dto.Code);
        var location = await NewKeepingLocation();
        var owner = await NewContact();
        return new Parts(photographer.Id, photographer.Code, location.Id, location.Title, owner.Id, owner.Code);
    }

    /// <summary>
    /// A valid insert request with a unique code and exactly one detail row spanning file numbers
    /// "1" to "9". Tests that expect an error change one field of this request, so every other
    /// field must stay valid.
    /// </summary>
    private static InsertCollectionDto NewCollectionDto(Parts parts) => new()
    {
        Code = Unique("col"),
        PhotographerId = parts.PhotographerId,
        KeepingLocationId = parts.KeepingLocationId,
        OwnerId = parts.OwnerId,
        InsertCollectionDetailDtos = [new InsertCollectionDetailDto { FromFile = "1", ToFile = "9", MaterialType = MaterialTypeEnum.BW135 }],
    };

    /// <summary>
    /// Single throws when the search finds zero records or more than one, so a failed insert shows
    /// up here as an exception rather than a wrong value.
    /// </summary>
    private static async Task<CollectionDto> FindCollection(string code) =>
        (await new CollectionService(await Url).GetList(new PaginationRequestDto<CollectionSearchDto> { Search = new CollectionSearchDto { Code = code } })).Items.Single();

    /// <summary>
    /// Inserts without checking the response and then reads the stored collection back by code to
    /// get its server-assigned Id and computed names. The token is optional; without it the insert
    /// is anonymous.
    /// </summary>
    private static async Task<CollectionDto> NewCollection(Parts parts, string? token = null)
    {
        var dto = NewCollectionDto(parts);
        await new CollectionService(await Url).Insert(dto, token);
        return await FindCollection(dto.Code);
    }

    [Fact]
    public async Task ManageAndFindCollections()
    {
        // The token ties this insert to the signed-in user, which the InsertUserId and
        // InsertUserFullName assertions below rely on.
        var (user, _, token) = await SignedIn();
        var parts = await NewParts();
        var collections = new CollectionService(await Url);
        var dto = NewCollectionDto(parts);
        Assert.Equal(HttpStatusCode.OK, (await collections.Insert(dto, token)).HttpStatusCode);

        // The search combines code, owner id and both full names, so the single result proves
        // every one of these filters matches the same record.
        var search = new CollectionSearchDto { Code = dto.Code, OwnerId = parts.OwnerId, OwnerFullName = "مریم احمدی", PhotographerFullName = "رضا کریمی" };
        var collection = Assert.Single((await collections.GetList(new PaginationRequestDto<CollectionSearchDto> { Search = search })).Items);
        Assert.Equal(parts.KeepingLocationTitle, collection.KeepingLocationTitle);
        Assert.Equal(user.Id, collection.InsertUserId);
        // The insert user's full name is expected to be the first and last name set by NewUser,
        // joined by a space.
        Assert.Equal("علی رضایی", collection.InsertUserFullName);
        var detail = Assert.Single(collection.CollectionDetails);
        Assert.Equal(MaterialTypeEnum.BW135, detail.MaterialType);
        Assert.NotEqual(Guid.Empty, detail.Id);

        // OwnerId and the detail list are left out and PhotographerISOwner is set. The test
        // expects the owner to become the photographer and the detail rows to be replaced by the
        // empty list sent, not kept.
        var update = new UpdateCollectionDto { Id = collection.Id, Code = dto.Code, PhotographerId = parts.PhotographerId, KeepingLocationId = parts.KeepingLocationId, PhotographerISOwner = true };
        Assert.Equal(HttpStatusCode.OK, (await collections.Update(update)).HttpStatusCode);
        var updated = (await collections.GetItem(collection.Id)).Data!;
        Assert.Equal("رضا کریمی", updated.OwnerFullName);
        Assert.Empty(updated.CollectionDetails);

        Assert.Equal(HttpStatusCode.OK, (await collections.Delete(collection.Id)).HttpStatusCode);
        // After a delete the item is no longer readable, so GetItem answers NotFound rather than a
        // removed flag.
        Assert.Equal(HttpStatusCode.NotFound, (await collections.GetItem(collection.Id)).HttpStatusCode);
    }

    [Fact]
    public async Task CollectionWorkflowAfterInsertAndEdit()
    {
        var (_, role, token) = await SignedIn();
        var parts = await NewParts();
        var collections = new CollectionService(await Url);
        var collection = await NewCollection(parts, token);
        // The edit is sent with the token so that it produces a second workflow entry under the
        // same role; the response is not checked because the workflow assertions cover it.
        await collections.Update(new UpdateCollectionDto { Id = collection.Id, Code = collection.Code, PhotographerId = parts.PhotographerId, KeepingLocationId = parts.KeepingLocationId, OwnerId = parts.OwnerId }, token);

        // Count asks for up to 5 entries, but only the insert and the one edit exist, so exactly 2
        // come back.
        var flow = (await collections.GetWorkFlow(new WorkFlowRequestDto { Id = collection.Id, Count = 5 })).Data!;

        Assert.Equal(2, flow.Count);
        // Entries come newest first: the edit precedes the insert.
        Assert.True(flow[0].InsertTime >= flow[1].InsertTime);
        Assert.All(flow, entry => Assert.Equal(role.Name, entry.EditorRole));
        Assert.Equal("علی رضایی", flow[0].InsertUserFullName);
        // Count caps the result: asking for 1 returns only the latest entry.
        Assert.Single((await collections.GetWorkFlow(new WorkFlowRequestDto { Id = collection.Id, Count = 1 })).Data!);
        // An unknown collection id gives NotFound instead of an empty list.
        Assert.Equal(HttpStatusCode.NotFound, (await collections.GetWorkFlow(new WorkFlowRequestDto { Id = Guid.NewGuid(), Count = 1 })).HttpStatusCode);
    }

    [Fact]
    public async Task PhotographerAndOwnerHaveCollection()
    {
        var parts = await NewParts();
        var collections = new CollectionService(await Url);
        // The photographer was just created, so before any insert both checks start from false.
        Assert.False((await collections.PhotographerHasCollection(parts.PhotographerId)).Data);

        await NewCollection(parts);

        Assert.True((await collections.PhotographerHasCollection(parts.PhotographerId)).Data);
        Assert.True((await collections.OwnerHasCollection(parts.OwnerId)).Data);
        // A random owner id owns nothing and answers false rather than NotFound.
        Assert.False((await collections.OwnerHasCollection(Guid.NewGuid())).Data);
    }

    [Fact]
    public async Task CollectionErrors()
    {
        var parts = await NewParts();
        var collections = new CollectionService(await Url);
        // Starts from a fully valid request and applies one change, so each assertion below
        // isolates a single invalid field. No token is sent.
        async Task<HttpStatusCode> Insert(Action<InsertCollectionDto> change)
        {
            var dto = NewCollectionDto(parts);
            change(dto);
            return (await collections.Insert(dto)).HttpStatusCode;
        }

        // A code that is only whitespace counts as missing and is refused as a bad request.
        Assert.Equal(HttpStatusCode.BadRequest, await Insert(d => d.Code = " "));
        // Each unknown reference gives NotFound, while the invalid code case above gives
        // BadRequest.
        Assert.Equal(HttpStatusCode.NotFound, await Insert(d => d.PhotographerId = Guid.NewGuid()));
        Assert.Equal(HttpStatusCode.NotFound, await Insert(d => d.KeepingLocationId = Guid.NewGuid()));
        Assert.Equal(HttpStatusCode.NotFound, await Insert(d => d.OwnerId = Guid.NewGuid()));
        // Updating a collection id that does not exist gives NotFound, checked with an otherwise
        // minimal request.
        Assert.Equal(HttpStatusCode.NotFound, (await collections.Update(new UpdateCollectionDto { Id = Guid.NewGuid(), Code = "C" })).HttpStatusCode);
    }

    /// <summary>
    /// Two bytes, both equal to value, so FileSize 2 matches Src. Passing different values gives
    /// the update different content, which the SrcURL comparison depends on.
    /// </summary>
    private static InsertContentDto File(byte value) => new() { Src = [value, value], FileName = "negative", FileExtension = ".tif", ContentType = "image/tiff", FileSize = 2 };

    /// <summary>
    /// Inserts a work with one file under the given collection and reads it back by its unique code
    /// to get the stored view, including the collection, the owner and photographer names, and the
    /// file URLs.
    /// </summary>
    private static async Task<WorkDto> NewWork(CollectionDto collection, string? token = null, string subject = "بازار")
    {
        var works = new WorkService(await Url);
        var code = Unique("w");
        await works.Insert(new InsertWorkDto { Code = code, Subject = subject, CollectionId = collection.Id, PictureDate = new DateTime(1979, 2, 11, 10, 0, 0), InsertContentDto = File(1) }, token);
        return (await works.GetList(new PaginationRequestDto<WorkSearchDto> { Search = new WorkSearchDto { Code = code } })).Items.Single();
    }

    [Fact]
    public async Task AddEditAndDeleteWorkWithItsFile()
    {
        var (user, _, token) = await SignedIn();
        var collection = await NewCollection(await NewParts());
        var works = new WorkService(await Url);

        // The token makes the signed-in user the work's insert user.
        var work = await NewWork(collection, token);
        Assert.Equal(user.Id, work.InsertUserId);
        Assert.Equal(collection.Id, work.Collection.Id);
        // The owner and photographer names on a work are taken from its collection's records.
        Assert.Equal("مریم احمدی", work.OwnerFullName);
        Assert.Equal("رضا کریمی", work.PhotographerFullName);
        // One file was uploaded, so exactly one URL entry is expected, marked as processed.
        var url = Assert.Single(work.URLs!);
        Assert.True(url.ProcessIsSuccussed);
        Assert.Equal(("negative", ".tif", 2L), (url.FileName, url.FileExtension, url.FileSize));

        // The update sends new file content, File(2); the test expects its stored SrcURL to differ
        // from the first one.
        var update = new UpdateWorkDto { Id = work.Id, Code = work.Code, Subject = "میدان", CollectionId = collection.Id, InsertContentDto = File(2) };
        Assert.Equal(HttpStatusCode.OK, (await works.Update(update)).HttpStatusCode);
        var updated = (await works.GetItem(work.Id)).Data!;
        Assert.Equal("میدان", updated.Subject);
        Assert.NotEqual(url.SrcURL, Assert.Single(updated.URLs!).SrcURL);
        await works.GetItem(work.Id, token);
        var code = Unique("w");
        // Inserted without a token, so the expected InsertUserId is Guid.Empty rather than an
        // error.
        await works.Insert(new InsertWorkDto { Code = code, CollectionId = collection.Id, InsertContentDto = File(3) });
        Assert.Equal(Guid.Empty, (await works.GetList(new PaginationRequestDto<WorkSearchDto> { Search = new WorkSearchDto { Code = code } })).Items.Single().InsertUserId);

        // The work is put in a project first, so the delete below also checks that the project
        // loses it.
        var project = await NewProject([work.Id]);
        Assert.Equal(HttpStatusCode.OK, (await works.Delete(work.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await works.GetItem(work.Id)).HttpStatusCode);
        var emptied = (await new ProjectService(await Url).GetItem(project.Id)).Data!;
        // Both the Works list and the stored WorkCount drop to zero, so the count is kept in step
        // with the list on delete.
        Assert.Equal((0, 0), (emptied.Works.Count, emptied.WorkCount));
    }

    [Fact]
    public async Task ListWorksByCodesTextAndDate()
    {
        var parts = await NewParts();
        var work = await NewWork(await NewCollection(parts), subject: "بازار بزرگ");
        var works = new WorkService(await Url);
        // Returns the total match count from the page result, not the number of items on the page.
        async Task<int> Count(WorkSearchDto search) => (await works.GetList(new PaginationRequestDto<WorkSearchDto> { Search = search })).Count;

        // StringSearch matches a single word inside the subject set by NewWork.
        Assert.Equal(1, await Count(new WorkSearchDto { PhotographerCode = parts.PhotographerCode, StringSearch = "بزرگ" }));
        // The picture date filter is a date with no time part, and it still matches a picture
        // taken mid-morning that day, so matching is by calendar day; the next day finds nothing,
        // as the following line checks.
        Assert.Equal(1, await Count(new WorkSearchDto { OwnerCode = parts.OwnerCode, PictureDate = new DateTime(1979, 2, 11) }));
        Assert.Equal(0, await Count(new WorkSearchDto { OwnerCode = parts.OwnerCode, PictureDate = new DateTime(1979, 2, 12) }));
        // Code matches, but the text does not occur in the subject; both filters must hold, so the
        // count is 0.
        Assert.Equal(0, await Count(new WorkSearchDto { Code = work.Code, StringSearch = "کوچک" }));

        // The collection's photographer becomes its owner: the work shows the new owner.
        var collection = work.Collection;
        await new CollectionService(await Url).Update(new UpdateCollectionDto { Id = collection.Id, Code = collection.Code, PhotographerId = parts.PhotographerId, KeepingLocationId = parts.KeepingLocationId, PhotographerISOwner = true });
        Assert.Equal("رضا کریمی", (await works.GetItem(work.Id)).Data!.OwnerFullName);
        // Search by OwnerFullName uses the same current owner, so filters see the change as well.
        Assert.Equal(1, await Count(new WorkSearchDto { Code = work.Code, OwnerFullName = "رضا کریمی" }));
    }

    [Fact]
    public async Task WorkErrors()
    {
        var works = new WorkService(await Url);

        // A work with no file is refused as a bad request even though its collection is also
        // unknown.
        Assert.Equal(HttpStatusCode.BadRequest, (await works.Insert(new InsertWorkDto { CollectionId = Guid.NewGuid() })).HttpStatusCode);
        // With a file attached, the unknown collection is what gets reported, as NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await works.Insert(new InsertWorkDto { CollectionId = Guid.NewGuid(), InsertContentDto = File(1) })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await works.Update(new UpdateWorkDto { Id = Guid.NewGuid(), Code = "W", CollectionId = Guid.NewGuid() })).HttpStatusCode);
    }

    /// <summary>
    /// Inserts a project with a unique title and the given works and finds it by that title. The
    /// token is optional.
    /// </summary>
    private static async Task<ProjectDto> NewProject(List<Guid> workIds, string? token = null)
    {
        var projects = new ProjectService(await Url);
        var title = Unique("project");
        await projects.Insert(new InsertProjectDto { Title = title, WorkIds = workIds }, token);
        return (await projects.GetList(new PaginationRequestDto<ProjectSearchDto> { Search = new ProjectSearchDto { Title = title } })).Items.Single();
    }

    [Fact]
    public async Task ManageAndFindProjects()
    {
        var collection = await NewCollection(await NewParts());
        var first = await NewWork(collection);
        var second = await NewWork(collection);
        var projects = new ProjectService(await Url);

        var project = await NewProject([first.Id, second.Id]);
        Assert.Equal(2, project.WorkCount);
        // Works come back in the order their ids were sent.
        Assert.Equal([first.Id, second.Id], project.Works.Select(w => w.Id));
        // The link goes both ways: the work's Projects list holds the new project.
        Assert.Equal(project.Id, Assert.Single((await new WorkService(await Url).GetItem(first.Id)).Data!.Projects).Id);

        // WorkIds replaces the whole set, so the first work leaves the project and WorkCount
        // becomes 1.
        var update = new UpdateProjectDto { Id = project.Id, Title = project.Title, Description = "گزیده", WorkIds = [second.Id] };
        Assert.Equal(HttpStatusCode.OK, (await projects.Update(update)).HttpStatusCode);
        var updated = (await projects.GetItem(project.Id)).Data!;
        Assert.Equal(("گزیده", 1), (updated.Description, updated.WorkCount));

        Assert.Equal(HttpStatusCode.OK, (await projects.Delete(project.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await projects.GetItem(project.Id)).HttpStatusCode);
        // A project naming a work that does not exist is refused with NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await projects.Insert(new InsertProjectDto { Title = "P", WorkIds = [Guid.NewGuid()] })).HttpStatusCode);
        // A project with no WorkIds is refused as a bad request.
        Assert.Equal(HttpStatusCode.BadRequest, (await projects.Insert(new InsertProjectDto { Title = "P" })).HttpStatusCode);
    }

    [Fact]
    public async Task ReferChangeStatusAndWorkflow()
    {
        var (_, role, token) = await SignedIn();
        var work = await NewWork(await NewCollection(await NewParts()));
        var project = await NewProject([work.Id]);
        var projects = new ProjectService(await Url);

        // A referral sends the project to a role with a note; both are stored on the project.
        Assert.Equal(HttpStatusCode.OK, (await projects.Refer(new ProjectReferralDto { Id = project.Id, RoleId = role.Id, Description = "بررسی شود" }, token)).HttpStatusCode);
        var referred = (await projects.GetItem(project.Id)).Data!;
        Assert.Equal((role.Id, "بررسی شود"), (referred.RoleId, referred.ReferralDescription));
        // Referring to an unknown role gives NotFound, and the next line checks that the earlier
        // RoleId stayed in place.
        Assert.Equal(HttpStatusCode.NotFound, (await projects.Refer(new ProjectReferralDto { Id = project.Id, RoleId = Guid.NewGuid() }, token)).HttpStatusCode);
        Assert.Equal(role.Id, (await projects.GetItem(project.Id)).Data!.RoleId);
        // Sent without a token; the status change still adds a workflow entry.
        Assert.Equal(HttpStatusCode.OK, (await projects.ChangeStatus(new ChangeStatusDto { Id = project.Id, ProjectStatus = ProjectStatusEnum.Accepted })).HttpStatusCode);

        var flow = (await projects.GetWorkFlow(new ProjectFlowRequestDto { Id = project.Id, Count = 10 })).Data!;
        // Newest first: the status change entry carries the description text expected for the new
        // status, then the referral carries its own description.
        Assert.Equal(["تایید شده", "بررسی شود"], flow.Select(f => f.Description));
        // The referral was made with the token, so its entry records that role's name and the full
        // name from NewUser.
        Assert.Equal((role.Name, "علی رضایی"), (flow[1].EditorRole, flow[1].InsertUserFullName));

        // A referral with no RoleId is refused as a bad request.
        Assert.Equal(HttpStatusCode.BadRequest, (await projects.Refer(new ProjectReferralDto { Id = project.Id })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await projects.ChangeStatus(new ChangeStatusDto { Id = Guid.NewGuid() })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await projects.GetWorkFlow(new ProjectFlowRequestDto { Id = Guid.NewGuid(), Count = 1 })).HttpStatusCode);
    }
}
