/*
 * Unit tests that pin the input rules of request objects from several application areas: each
 * object's Validate result must carry no messages (or an OK status) when every field is
 * acceptable. It must carry exactly one expected message with a BadRequest status when one field
 * is broken. Most tests build a fresh valid object through a local factory, break one field with
 * With, and check the result through Refused. A case that breaks one field passes only if every
 * other field still validates, so each valid baseline also documents which values are accepted.
 */
using System.Net;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.Core.Application.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Application.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;

namespace Pelrovio.PS.Auto.Tests;

public class ValidationTests
{
    /// <summary>
    /// Applies the change to the same instance and returns it, so a test can break one field
    /// inline. Each call site passes a fresh Valid() object, which keeps one case's change from
    /// leaking into the next.
    /// </summary>
    private static T With<T>(T dto, Action<T> change)
    {
        change(dto);
        return dto;
    }

    /// <summary>
    /// Compares the whole message list against a one-element list, so a second message would also
    /// fail the test. It also checks the status code, not just the text.
    /// </summary>
    private static void Refused(ResponseDto result, string message)
    {
        Assert.Equal([message], result.Messages);
        Assert.Equal(HttpStatusCode.BadRequest, result.HttpStatusCode);
    }

    [Fact]
    public void InsertUser()
    {
        // The phone number in this baseline contains dashes and is still accepted, while "12345"
        // is refused.
        InsertUserDto Valid() => new() { FirstName = "علی", LastName = "رضایی", UserName = "ali123", PhoneNumber = "0912-123-4567" };
        Assert.Empty(Valid().Validate().Messages);
        // A single space counts as empty, not just the empty string. "Ali" passes the emptiness
        // check but fails the Persian-letters rule.
        Refused(With(Valid(), d => d.FirstName = " ").Validate(), "نام نباید خالی باشد");
        Refused(With(Valid(), d => d.FirstName = "Ali").Validate(), "نام باید فقط شامل حروف فارسی باشد");
        Refused(With(Valid(), d => d.LastName = "").Validate(), "نام خانوادگی نباید خالی باشد");
        Refused(With(Valid(), d => d.LastName = "Rezaei").Validate(), "نام خانوادگی باید فقط شامل حروف فارسی باشد");
        Refused(With(Valid(), d => d.UserName = "").Validate(), "نام کاربری نباید خالی باشد");
        // The underscore alone makes "user_1" fail, since only English letters and digits are
        // allowed.
        Refused(With(Valid(), d => d.UserName = "user_1").Validate(), "نام کاربری باید فقط شامل حروف انگلیسی و یا عدد باشد");
        Refused(With(Valid(), d => d.PhoneNumber = "12345").Validate(), "شماره موبایل وارد شده معتبر نمی‌باشد");
    }

    [Fact]
    public void UpdateUserSkipsEmptyValues()
    {
        // An update object with no fields set yields no messages, so empty fields are skipped. A
        // field is checked only when it has a value, as the next three cases show.
        Assert.Empty(new UpdateUserDto().Validate().Messages);
        Refused(new UpdateUserDto { FirstName = "Ali" }.Validate(), "نام باید فقط شامل حروف فارسی باشد");
        Refused(new UpdateUserDto { LastName = "Rezaei" }.Validate(), "نام خانوادگی باید فقط شامل حروف فارسی باشد");
        Refused(new UpdateUserDto { PhoneNumber = "12345" }.Validate(), "شماره موبایل وارد شده معتبر نمی‌باشد");
    }

    [Fact]
    public void Roles()
    {
        // Insert accepts the Latin name "Admin" that the update rule below refuses, so only the
        // update checks for Persian letters.
        Assert.Empty(new InsertRoleDto { Name = "Admin" }.Validate().Messages);
        Refused(new InsertRoleDto { Name = " " }.Validate(), "نام نقش نباید خالی باشد");

        Assert.Empty(new UpdateRoleDto { Name = "مدیر", AccessCode = "A1" }.Validate().Messages);
        // Only the name message is expected here, so leaving AccessCode unset adds no second
        // message. "A1" is accepted as a code and "AB" is not.
        Refused(new UpdateRoleDto { Name = "" }.Validate(), "نام نقش نباید خالی باشد");
        Refused(new UpdateRoleDto { Name = "Admin" }.Validate(), "نام نقش باید فقط شامل حروف فارسی باشد");
        Refused(new UpdateRoleDto { Name = "مدیر", AccessCode = "AB" }.Validate(), "کد دسترسی نقش معتبر نمی‌باشد");
    }

    [Fact]
    public void Organizations()
    {
        // Runs the same cases against both the insert and update objects, which keeps their rules
        // in step.
        Func<string, string, string?, ResponseDto>[] validators =
        [
            (title, code, email) => new InsertOrganizationDto { Title = title, Code = code, Email = email }.Validate(),
            (title, code, email) => new UpdateOrganizationDto { Title = title, Code = code, Email = email }.Validate(),
        ];
        foreach (var validate in validators)
        {
            Assert.Empty(validate("سازمان", "O1", "info@example.com").Messages);
            // A null email is passed in these cases and adds no message. Only a non-null address
            // is checked.
            Refused(validate(" ", "O1", null), "نام سازمان اجباری است");
            Refused(validate("سازمان", "", null), "کد سازمان اجباری است");
            Refused(validate("سازمان", "O1", "info@example.company"), "ایمیل سازمان معتبر نمی‌باشد");
        }
    }

    [Fact]
    public void InsertPhotographer()
    {
        InsertPhotographerDto Valid() => new() { FirstName = "رضا", LastName = "کریمی", NationalCode = "0012345679", PhoneNumber = "09121234567", TelNumber = "02112345678" };
        Assert.Empty(Valid().Validate().Messages);
        Refused(With(Valid(), d => d.FirstName = "").Validate(), "نام عکاس الزامی است");
        Refused(With(Valid(), d => d.LastName = "").Validate(), "نام خانوادگی عکاس الزامی است");
        // The two national codes differ only in their last digit, yet one is valid and the other
        // is not.
        Refused(With(Valid(), d => d.NationalCode = "0012345678").Validate(), "کد ملی عکاس معتبر نمی‌باشد");
        Refused(With(Valid(), d => d.PhoneNumber = "12").Validate(), "شماره تماس عکاس معتبر نمی‌باشد");
        // The insert object accepts the undashed landline "02112345678" and refuses the dashed
        // form.
        Refused(With(Valid(), d => d.TelNumber = "021-12345678").Validate(), "شماره ثابت عکاس معتبر نمی‌باشد");
    }

    [Fact]
    public void UpdatePhotographerAndCareerRecordRefuseWithBadRequest()
    {
        // For the update object the landline rule runs the other way: the dashed "021-12345678" is
        // the valid baseline.
        UpdatePhotographerDto Valid() => new() { FirstName = "رضا", LastName = "کریمی", NationalCode = "0012345679", PhoneNumber = "09121234567", TelNumber = "021-12345678" };
        Assert.Empty(Valid().Validate().Messages);
        Refused(With(Valid(), d => d.FirstName = "").Validate(), "نام عکاس الزامی است");
        Refused(With(Valid(), d => d.LastName = "").Validate(), "نام خانوادگی عکاس الزامی است");
        Refused(With(Valid(), d => d.NationalCode = "0012345678").Validate(), "کد ملی عکاس معتبر نمی‌باشد");
        Refused(With(Valid(), d => d.PhoneNumber = "12").Validate(), "شماره تماس عکاس معتبر نمی‌باشد");
        Refused(With(Valid(), d => d.TelNumber = "02112345678").Validate(), "شماره ثابت عکاس معتبر نمی‌باشد");
        // A career record with no fields set yields exactly one message, about the missing job
        // title.
        Refused(new InsertCareerRecordDto().Validate(), "عنوان شغلی اجباری است");
    }

    [Fact]
    public void Collections()
    {
        Assert.Empty(new InsertCollectionDto { Code = "C1" }.Validate().Messages);
        // A code made only of whitespace is refused, as for users and roles.
        Refused(new InsertCollectionDto { Code = " " }.Validate(), "کد مجموعه نمی‌تواند خالی باشد");
        Assert.Empty(new UpdateCollectionDto { Code = "C1" }.Validate().Messages);
        Refused(new UpdateCollectionDto { Code = " " }.Validate(), "کد مجموعه نمی‌تواند خالی باشد");
    }

    [Fact]
    public void Projects()
    {
        List<Guid> works = [Guid.NewGuid()];
        Assert.Empty(new InsertProjectDto { Title = "P", WorkIds = works }.Validate().Messages);
        Refused(new InsertProjectDto { Title = " ", WorkIds = works }.Validate(), "عنوان نمی‌تواند خالی باشد");
        // Leaving WorkIds unset is refused with the "work" message, so a project needs at least
        // the works list given.
        Refused(new InsertProjectDto { Title = "P" }.Validate(), "اثر نمی‌تواند خالی باشد");
        Assert.Empty(new UpdateProjectDto { Title = "P", WorkIds = works }.Validate().Messages);
        Refused(new UpdateProjectDto { Title = " ", WorkIds = works }.Validate(), "عنوان نمی‌تواند خالی باشد");
        Refused(new UpdateProjectDto { Title = "P" }.Validate(), "اثر نمی‌تواند خالی باشد");
        Assert.Empty(new ProjectReferralDto { RoleId = Guid.NewGuid() }.Validate().Messages);
        // A referral created without a RoleId is refused.
        Refused(new ProjectReferralDto().Validate(), "لطفا یک نقش را جهت ارجاع انتخاب کنید");
    }

    [Fact]
    public void Works()
    {
        var collectionId = Guid.NewGuid();
        var content = new InsertContentDto { FileName = "a.jpg" };
        Assert.Empty(new InsertWorkDto { CollectionId = collectionId, InsertContentDto = content }.Validate().Messages);
        // An insert needs both the content object and the collection id. Each missing one gives
        // its own single message.
        Refused(new InsertWorkDto { CollectionId = collectionId }.Validate(), "اثر نمی‌تواند خالی باشد");
        Refused(new InsertWorkDto { InsertContentDto = content }.Validate(), "مجموعه آثار نمی‌تواند خالی باشد");
        // The update form checks a code and the collection id, with no content object.
        Assert.Empty(new UpdateWorkDto { Code = "W1", CollectionId = collectionId }.Validate().Messages);
        Refused(new UpdateWorkDto { Code = " ", CollectionId = collectionId }.Validate(), "کد اثر نمی‌تواند خالی باشد");
        Refused(new UpdateWorkDto { Code = "W1" }.Validate(), "مجموعه آثار نمی‌تواند خالی باشد");
    }

    [Fact]
    public void Contents()
    {
        InsertContentDto Valid() => new() { Src = [1, 2], FileName = "a", FileExtension = ".jpg", ContentType = "image/jpeg", FileSize = 2 };
        // Success is checked by status code here rather than by an empty message list. FileSize 2
        // matches the two bytes in Src.
        Assert.Equal(HttpStatusCode.OK, Valid().Validate().HttpStatusCode);
        Refused(With(Valid(), d => d.Src = []).Validate(), "فایل نباید خالی باشد");
        Refused(With(Valid(), d => d.FileName = "").Validate(), "نام فایل نباید خالی باشد");
        Refused(With(Valid(), d => d.FileExtension = "").Validate(), "فرمت فایل نمی‌تواند خالی باشد");
        Refused(With(Valid(), d => d.ContentType = "").Validate(), "نوع فایل نمی‌تواند خالی باشد");
        // A size of zero is refused even though Src still holds bytes.
        Refused(With(Valid(), d => d.FileSize = 0).Validate(), "حجم فایل نمی‌تواند صفر باشد");
    }

    [Fact]
    public void Documents()
    {
        // Unlike content, the document baseline sets no FileSize and still passes, so only the id
        // and the file fields are required.
        InsertDocumentDto Valid() => new() { Id = Guid.NewGuid(), Src = [1], FileName = "a", FileExtension = ".pdf", ContentType = "application/pdf" };
        Assert.Equal(HttpStatusCode.OK, Valid().Validate().HttpStatusCode);
        // Guid.Empty counts as a missing id.
        Refused(With(Valid(), d => d.Id = Guid.Empty).Validate(), "شناسه عکس اجباری است");
        Refused(With(Valid(), d => d.Src = []).Validate(), "فایل نباید خالی باشد");
        Refused(With(Valid(), d => d.FileName = "").Validate(), "نام فایل نباید خالی باشد");
        Refused(With(Valid(), d => d.FileExtension = "").Validate(), "فرمت فایل نمی‌تواند خالی باشد");
        Refused(With(Valid(), d => d.ContentType = "").Validate(), "نوع فایل نمی‌تواند خالی باشد");
    }

    [Fact]
    public void Messages()
    {
        Assert.Empty(new SendMessageRequestDto { PhoneNumbers = ["09121234567"], Value = "سلام" }.Validate().Messages);
        // Leaving PhoneNumbers unset is refused, and so is leaving the text Value unset below.
        Refused(new SendMessageRequestDto { Value = "سلام" }.Validate(), "دریافت کننده پیام نباید خالی باشد");
        Refused(new SendMessageRequestDto { PhoneNumbers = ["09121234567"] }.Validate(), "متن پیام نباید خالی باشد");
    }
}
