/*
 * Tests the basic-information client services (contacts, keeping locations, photographers,
 * organizations and system settings) against the gateway whose address TestGateway.Url gives. Each
 * test builds its service on that address, creates its own records under a fresh Unique code or
 * title, and finds them again through GetList. It then checks updates, deletes and the status
 * codes returned for invalid or unknown input. NewContact, NewKeepingLocation, NewPhotographerDto
 * and FindPhotographer are public and static, so other test classes can build on the same records.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.SystemConfigurations;
using Pelrovio.PS.Auto.BasicInformation.Services.Contacts;
using Pelrovio.PS.Auto.BasicInformation.Services.KeepingLocations;
using Pelrovio.PS.Auto.BasicInformation.Services.Organizations;
using Pelrovio.PS.Auto.BasicInformation.Services.Photographers;
using Pelrovio.PS.Auto.BasicInformation.Services.SystemConfigurations;
using Pelrovio.PS.Auto.Enumeration.Contacts;
using Pelrovio.PS.Auto.Enumeration.Organizations;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using static Pelrovio.PS.Auto.Tests.TestGateway;

namespace Pelrovio.PS.Auto.Tests;

public class BasicInformationTests
{
    /// <summary>
    /// Adds a contact and finds it again by its unique code.
    /// </summary>
    public static async Task<ContactDto> NewContact(string firstName = "مریم", string lastName = "احمدی")
    {
        IContactService contacts = new ContactService(await Url);
        var code = Unique("c");
        // The insert result is not checked here; if the insert fails, the search below finds
        // nothing and Single throws, so the calling test fails at this point.
        await contacts.Insert(new InsertContactDto { Code = code, FirstName = firstName, LastName = lastName });
        // Single throws unless the code matches exactly one contact, so the helper never hands
        // back a contact other than the one it just added.
        return (await contacts.GetList(new PaginationRequestDto<ContactSearchDto, ContactSortEnum> { Search = new ContactSearchDto { Code = code } })).Items.Single();
    }

    [Fact]
    public async Task ManageAndFindContacts()
    {
        IContactService contacts = new ContactService(await Url);
        var contact = await NewContact("سارا", "نوری");

        // Code and Name are searched together, and Name is the first and last name joined by one
        // space. The next assertion requires the pair to match exactly the new contact.
        var found = await contacts.GetList(new PaginationRequestDto<ContactSearchDto, ContactSortEnum> { Search = new ContactSearchDto { Code = contact.Code, Name = "سارا نوری" } });
        Assert.Equal(contact.Id, Assert.Single(found.Items).Id);

        Assert.Equal(HttpStatusCode.OK, (await contacts.Update(new UpdateContactDto { Id = contact.Id, Code = contact.Code, FirstName = "زهرا", LastName = "نوری" })).HttpStatusCode);
        Assert.Equal("زهرا", (await contacts.GetItemById(contact.Id)).Data!.FirstName);
        // The DTO sets only an unknown Id and leaves Code and names empty. The test still requires
        // NotFound rather than BadRequest for it.
        Assert.Equal(HttpStatusCode.NotFound, (await contacts.Update(new UpdateContactDto { Id = Guid.NewGuid() })).HttpStatusCode);

        Assert.Equal(HttpStatusCode.OK, (await contacts.Delete(contact.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await contacts.GetItemById(contact.Id)).HttpStatusCode);
    }

    public static async Task<KeepingLocationDto> NewKeepingLocation()
    {
        // Keeping locations are read with GetItem rather than GetItemById, unlike the other
        // services here.
        var locations = new KeepingLocationService(await Url);
        var title = Unique("shelf");
        await locations.Insert(new InsertKeepingLocationDto { Title = title });
        return (await locations.GetList(new PaginationRequestDto<KeepingLocationSearchDto> { Search = new KeepingLocationSearchDto { Title = title } })).Items.Single();
    }

    [Fact]
    public async Task ManageAndFindKeepingLocations()
    {
        var locations = new KeepingLocationService(await Url);
        var location = await NewKeepingLocation();

        Assert.Equal(location.Title, (await locations.GetItem(location.Id)).Data!.Title);
        await locations.Update(new UpdateKeepingLocationDto { Id = location.Id, Title = location.Title + "-b" });
        Assert.Equal(location.Title + "-b", (await locations.GetItem(location.Id)).Data!.Title);
        Assert.Equal(HttpStatusCode.OK, (await locations.Delete(location.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await locations.GetItem(location.Id)).HttpStatusCode);
        // A second delete of the same id must give NotFound, so the test requires that deleting a
        // missing location is not reported as a success.
        Assert.Equal(HttpStatusCode.NotFound, (await locations.Delete(location.Id)).HttpStatusCode);
    }

    /// <summary>
    /// Gives a valid insert for the photographer tests. PhotographerErrors changes only
    /// NationalCode to "0012345678" and expects BadRequest, so this value must pass validation and
    /// that one must fail. A contactId that names no contact must give NotFound. The one-byte image
    /// is what later makes Photo non-empty.
    /// </summary>
    public static InsertPhotographerDto NewPhotographerDto(Guid? contactId = null) => new()
    {
        ContactId = contactId,
        Code = Unique("p"),
        FirstName = "رضا",
        LastName = "کریمی",
        NationalCode = "0012345679",
        ArtLevel = 2,
        IsDead = false,
        EducationRecords = [new InsertEducationRecordDto { EducationField = "عکاسی" }],
        CareerRecords = [new InsertCareerRecordDto { Title = "خبرنگار" }],
        CurrentCareerRecord = new InsertCareerRecordDto { Title = "دبیر" },
        InsertContentDto = new InsertContentDto { Src = [1], FileName = "face", FileExtension = ".png", ContentType = "image/png", FileSize = 1 },
    };

    /// <summary>
    /// Single throws unless exactly one photographer carries the code, as in NewContact.
    /// </summary>
    public static async Task<PhotographerDto> FindPhotographer(string code) =>
        (await new PhotographerService(await Url).GetList(new PaginationRequestDto<PhotographerSearchDto, PhotographerSortEnum> { Search = new PhotographerSearchDto { Code = code } })).Items.Single();

    [Fact]
    public async Task ManageAndFindPhotographers()
    {
        // The token from SignedIn goes with the insert, and InsertUserId is later compared with
        // user.Id. This requires the gateway to record the caller behind the token as the
        // inserting user.
        var (user, _, token) = await SignedIn();
        var contact = await NewContact();
        var photographers = new PhotographerService(await Url);
        var dto = NewPhotographerDto(contact.Id);

        Assert.Equal(HttpStatusCode.OK, (await photographers.Insert(dto, token)).HttpStatusCode);
        // Every search field is set at once, so the single result shows that all of them match the
        // inserted values together.
        var search = new PhotographerSearchDto { Code = dto.Code, Name = "رضا کریمی", NationalCode = "0012345679", ArtLevel = 2, IsDead = false };
        var photographer = Assert.Single((await photographers.GetList(new PaginationRequestDto<PhotographerSearchDto, PhotographerSortEnum> { Search = search })).Items);
        // The contact property is lower-case in the DTO and is used as it stands.
        Assert.Equal(contact.Id, photographer.contact!.Id);
        Assert.Equal(user.Id, photographer.InsertUserId);
        Assert.NotEqual(Guid.Empty, Assert.Single(photographer.EducationRecords!).Id);
        Assert.Equal("خبرنگار", Assert.Single(photographer.CareerRecords!).Title);
        Assert.Equal("دبیر", photographer.CurrentCareerRecord!.Title);
        Assert.False(string.IsNullOrEmpty(photographer.Photo));

        // The update carries no InsertContentDto. The check against Photo below requires the
        // stored photo to be kept rather than cleared.
        var update = new UpdatePhotographerDto { Id = photographer.Id, Code = dto.Code, FirstName = "رضا", LastName = "محمدی", IsDead = true };
        Assert.Equal(HttpStatusCode.OK, (await photographers.Update(update)).HttpStatusCode);
        var updated = (await photographers.GetItemById(photographer.Id)).Data!;
        Assert.Equal("محمدی", updated.LastName);
        Assert.NotNull(updated.LastUpdateTime);
        Assert.Equal(photographer.Photo, updated.Photo);

        Assert.Equal(HttpStatusCode.OK, (await photographers.Delete(photographer.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await photographers.GetItemById(photographer.Id)).HttpStatusCode);
    }

    [Fact]
    public async Task PhotographerErrors()
    {
        var photographers = new PhotographerService(await Url);
        var dto = NewPhotographerDto();
        dto.NationalCode = "0012345678";
        // These inserts are sent without a token: they test validation (BadRequest) and an unknown
        // contact (NotFound).
        Assert.Equal(HttpStatusCode.BadRequest, (await photographers.Insert(dto)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await photographers.Insert(NewPhotographerDto(Guid.NewGuid()))).HttpStatusCode);

        dto = NewPhotographerDto();
        await photographers.Insert(dto);
        var held = await FindPhotographer(dto.Code);
        // An update with only LastName set must be refused with BadRequest. With both names set
        // but an unknown Id, the next line expects NotFound instead.
        Assert.Equal(HttpStatusCode.BadRequest, (await photographers.Update(new UpdatePhotographerDto { Id = held.Id, LastName = "کریمی" })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await photographers.Update(new UpdatePhotographerDto { Id = Guid.NewGuid(), FirstName = "رضا", LastName = "کریمی" })).HttpStatusCode);
    }

    [Fact]
    public async Task ManageAndFindOrganizationsWithChangeTrack()
    {
        var organizations = new OrganizationService(await Url);
        var contact = await NewContact();
        var parentCode = Unique("o");
        // The parent is inserted first because the child refers to the parent's server-assigned
        // Id.
        await organizations.Insert(new InsertOrganizationDto { Title = "مادر", Code = parentCode });
        var parent = await FindOrganization(organizations, new OrganizationSearchDto { Code = parentCode });
        var code = Unique("o");
        await organizations.Insert(new InsertOrganizationDto { Title = "شعبه", Code = code, ParentId = parent.Id, ContactIds = [contact.Id] });

        // The child is found by Title and ParentId rather than by its code. Only this test's child
        // can carry the parent's Id, which was just created.
        var child = await FindOrganization(organizations, new OrganizationSearchDto { Title = "شعبه", ParentId = parent.Id });
        Assert.Equal(code, child.Code);
        Assert.Equal(parent.Id, child.Parent!.Id);
        Assert.Equal(contact.Id, Assert.Single(child.Contacts!).Id);

        await organizations.Update(new UpdateOrganizationDto { Id = child.Id, Title = "شعبه دو", Code = code, ParentId = parent.Id });
        // The token here is a fresh string that was never issued. The test still reads Data, so
        // GetItemById must succeed with it.
        var edited = (await organizations.GetItemById(child.Id, "Bearer " + Unique("t"))).Data!;
        Assert.Equal("شعبه دو", edited.Title);
        Assert.NotNull(edited.LastUpdateTime);
        // One update must give exactly one change track, holding the state before the update. That
        // state is the old title, the parent, and the contact, even though the update sent no
        // ContactIds.
        var track = Assert.Single(edited.OrganizationChangeTracks!);
        Assert.Equal("شعبه", track.Title);
        Assert.Equal(parent.Id, track.Parent!.Id);
        Assert.Equal(contact.Id, Assert.Single(track.Contacts).Id);
        Assert.Equal("شعبه", track.Organization!.Title);

        Assert.Equal(HttpStatusCode.OK, (await organizations.Delete(child.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await organizations.GetItemById(child.Id)).HttpStatusCode);
    }

    private static async Task<OrganizationDto> FindOrganization(OrganizationService organizations, OrganizationSearchDto search) =>
        (await organizations.GetList(new PaginationRequestDto<OrganizationSearchDto, OrganizationSortEnum> { Search = search })).Items.Single();

    [Fact]
    public async Task OrganizationErrors()
    {
        var organizations = new OrganizationService(await Url);

        // The four calls are, in order: a missing Code gives BadRequest; an unknown ParentId, an
        // unknown contact id, and an update of an unknown Id each give NotFound.
        Assert.Equal(HttpStatusCode.BadRequest, (await organizations.Insert(new InsertOrganizationDto { Title = "سازمان" })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await organizations.Insert(new InsertOrganizationDto { Title = "سازمان", Code = Unique("o"), ParentId = Guid.NewGuid() })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await organizations.Insert(new InsertOrganizationDto { Title = "سازمان", Code = Unique("o"), ContactIds = [Guid.NewGuid()] })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await organizations.Update(new UpdateOrganizationDto { Id = Guid.NewGuid(), Title = "سازمان", Code = "O" })).HttpStatusCode);
    }

    [Fact]
    public async Task InsertGetAndListSettings()
    {
        var settings = new SystemConfigurationService(await Url);
        var key = Unique("key");

        // A second insert under the same key replaces the value rather than adding a second
        // setting. GetItem returns "2", and the list below must hold the key only once.
        await settings.Insert(new InsertSystemConfigurationDto { Key = key, Value = "1" });
        Assert.Equal("1", (await settings.GetItem(key)).Data!.Value);
        await settings.Insert(new InsertSystemConfigurationDto { Key = key, Value = "2" });
        Assert.Equal("2", (await settings.GetItem(key)).Data!.Value);
        var logo = Unique("logo");
        await settings.Insert(new InsertSystemConfigurationDto { Key = logo, InsertContentDto = new InsertContentDto { Src = [7], FileName = "logo", FileExtension = ".png", ContentType = "image/png", FileSize = 1 } });
        // The logo is inserted with a file and no Value. The test requires the stored Value to
        // become a 32-character string.
        Assert.Equal(32, (await settings.GetItem(logo)).Data!.Value.Length);

        var all = (await settings.GetList()).Data!;
        Assert.Single(all, s => s.Key == key);
        Assert.Single(all, s => s.Key == logo);
        // A key that was never inserted must give NotFound rather than an empty setting.
        Assert.Equal(HttpStatusCode.NotFound, (await settings.GetItem(Unique("missing"))).HttpStatusCode);
    }
}
