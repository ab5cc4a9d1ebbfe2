/*
 * Tests for pure helpers: national code validation, enum-to-Persian translators and Persian date
 * formatting, with one further test of how a client service reports a gateway it cannot reach.
 * Only that last test touches the network.
 */
using System.Net;
using System.Net.Sockets;
using Pelrovio.Library.Tools.Tokens;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.BasicInformation.Services.Users;
using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Translators;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using Pelrovio.PS.Auto.Enumeration.Roles;
using Pelrovio.PS.Auto.Enumeration.Users;
using Pelrovio.PS.Auto.Translators;

namespace Pelrovio.PS.Auto.Tests;

public class ToolsTests
{
    [Fact]
    public void NationalCode()
    {
        // Valid codes are ten digits; the cases below show that changing only the last digit,
        // dropping one digit, or putting a letter in the last place makes a code invalid.
        Assert.True(NationalCodeHelper.NationalCodeIsValid("0012345679"));
        Assert.True(NationalCodeHelper.NationalCodeIsValid("0000003001"));
        Assert.False(NationalCodeHelper.NationalCodeIsValid("0012345678"));
        Assert.False(NationalCodeHelper.NationalCodeIsValid("012345679"));
        Assert.False(NationalCodeHelper.NationalCodeIsValid("001234567x"));
    }

    [Fact]
    public void Translators()
    {
        Assert.Equal("مدیریت نقش‌ها", AccessEnum.ManageRoles.Translate());
        Assert.Equal("مشاهده آثار", AccessEnum.ObserveWorks.Translate());
        // Casting a number outside the enum gives an empty string instead of throwing; each enum
        // below is checked the same way.
        Assert.Equal("", ((AccessEnum)99).Translate());
        Assert.Equal("خانم", GenderEnum.Female.Translate());
        Assert.Equal("", ((GenderEnum)9).Translate());
        Assert.Equal("جانباز", SacrificeEnum.Veteran.Translate());
        Assert.Equal("", ((SacrificeEnum)9).Translate());
        Assert.Equal("135 سیاه و سفید", MaterialTypeEnum.BW135.Translate());
        Assert.Equal("دیجیتال", MaterialTypeEnum.Digital.Translate());
        Assert.Equal("", ((MaterialTypeEnum)99).Translate());
        Assert.Equal("رد شده", ProjectStatusEnum.Rejected.Translate());
        Assert.Equal("", ((ProjectStatusEnum)9).Translate());
    }

    [Fact]
    public void PersianInsertTime()
    {
        // The Gregorian insert time is expected to be shown as a day, a Persian month name and a
        // year in the Solar Hijri calendar.
        Assert.Equal("27 آذر 1405", new UserDto { InsertTime = new DateTime(2026, 12, 18) }.PersianInsertTime);
    }

    [Fact]
    public async Task UnreachableGatewayGives500WithOneMessage()
    {
        // Binding to port 0 lets the OS pick a free loopback port; stopping the listener right
        // away leaves that port with nothing listening, so the client's connection is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var result = await new UserService($"http://127.0.0.1:{port}/").GetUserById(Guid.NewGuid());

        Assert.Equal(HttpStatusCode.InternalServerError, result.HttpStatusCode);
        // The failure is expected to come back as a 500 result with exactly one message, not as an
        // exception.
        Assert.Single(result.Messages);
    }
}
