/*
 * Tests document storage through DocumentService and message sending through MessageService
 * against the shared gateway. Documents are keyed by an id the caller chooses, so each test makes
 * fresh Guids; a second insert under the same id adds another file to that document.
 * MessageService takes the gateway address from configuration rather than a URL argument, and the
 * last two tests cover both the working setup and a missing address.
 */
using System.Net;
using Microsoft.Extensions.Configuration;
using Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;
using Pelrovio.PS.Auto.NotificationCenter.Services.Messages;
using Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;
using Pelrovio.PS.Auto.Treasury.Services.Documents;
using static Pelrovio.PS.Auto.Tests.TestGateway;

namespace Pelrovio.PS.Auto.Tests;

public class TreasuryTests
{
    /// <summary>
    /// Src is a zero-filled array of size bytes, and no FileSize is sent; the stored file size is
    /// expected to equal size, so it is taken from the content.
    /// </summary>
    private static InsertDocumentDto NewDocument(Guid id, int size = 3) => new()
    {
        Id = id,
        Alt = "سند",
        Description = "قرارداد",
        Src = new byte[size],
        FileName = "contract",
        FileExtension = ".pdf",
        ContentType = "application/pdf",
    };

    [Fact]
    public async Task InsertDocumentAndFetchIt()
    {
        var documents = new DocumentService(await Url);
        var id = Guid.NewGuid();

        // Insert returns the document id as a string.
        Assert.Equal(id.ToString(), (await documents.Insert(NewDocument(id))).Data);

        var document = (await documents.GetItemById(id)).Data!;
        Assert.Equal(("سند", "قرارداد"), (document.Alt, document.Description));
        var url = Assert.Single(document.URLs);
        Assert.Equal(("contract", ".pdf", "application/pdf", 3L), (url.FileName, url.FileExtension, url.ContentType, url.FileSize));
        Assert.True(url.ProcessIsSuccussed);
        Assert.False(string.IsNullOrEmpty(url.SrcURL));
    }

    [Fact]
    public async Task SecondFileJoinsTheDocument()
    {
        var documents = new DocumentService(await Url);
        var id = Guid.NewGuid();

        await documents.Insert(NewDocument(id, 3));
        await documents.Insert(NewDocument(id, 5));

        // Each insert under the same id adds one URL entry, kept in insert order: 3 bytes first,
        // then 5.
        Assert.Equal([3L, 5L], (await documents.GetItemById(id)).Data!.URLs.Select(u => u.FileSize));
    }

    [Fact]
    public async Task ListDocumentsByIds()
    {
        var documents = new DocumentService(await Url);
        var (first, second) = (Guid.NewGuid(), Guid.NewGuid());
        await documents.Insert(NewDocument(first));
        await documents.Insert(NewDocument(second));

        // An id with no document in the middle of the list is left out rather than failing the
        // whole request, and the order of the other ids is kept.
        var list = (await documents.GetList([first, Guid.NewGuid(), second])).Data!;

        Assert.Equal([first, second], list.Select(d => d.Id));
    }

    [Fact]
    public async Task DocumentErrors()
    {
        var documents = new DocumentService(await Url);

        // Guid.Empty is refused as an id, so callers must pick a real one.
        Assert.Equal(HttpStatusCode.BadRequest, (await documents.Insert(NewDocument(Guid.Empty))).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await documents.GetItemById(Guid.NewGuid())).HttpStatusCode);
    }

    [Fact]
    public async Task SendMessage()
    {
        var (_, _, token) = await SignedIn();
        // The only setting MessageService needs here is BaseURLs:Gateway, supplied in memory.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection([new("BaseURLs:Gateway", await Url)]).Build();
        IMessageService messages = new MessageService(configuration);

        var result = await messages.SendMessage(new SendMessageRequestDto { PhoneNumbers = ["09121234567", "09351234567"], Value = "سلام" }, token);

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        // A message with no phone numbers is refused as a bad request.
        Assert.Equal(HttpStatusCode.BadRequest, (await messages.SendMessage(new SendMessageRequestDto { Value = "سلام" })).HttpStatusCode);
    }

    [Fact]
    public void MessageServiceNeedsGatewayUrl()
    {
        var configuration = new ConfigurationBuilder().Build();

        // A configuration without BaseURLs:Gateway makes the constructor throw.
        var error = Assert.Throws<Exception>(() => new MessageService(configuration));

        Assert.Equal("Gateway URL Not Found", error.Message);
    }
}
