/*
 * Part of the stand-in for the remote gateway (see Program.cs): treasury documents, kept in
 * memory, and text messages. It sends no SMS: it keeps each message and writes one line to its
 * console for each phone number.
 */
using Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;
using Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;

namespace Gateway;

public partial class Store
{
    private readonly Dictionary<Guid, DocumentDto> documents = [];
    private readonly List<SendMessageRequestDto> messages = [];

    private void MapTreasury()
    {
        const string path = "Treasury/Document/";
        Post<InsertDocumentDto>(path + "Insert", (dto, _) => Check(dto.Validate()) ?? AddDocumentFile(dto));
        Get(path + "GetItemById/{key}", (key, _) => GetOne(documents, key));
        Post<List<Guid>>(path + "GetList", (ids, _) => Ok(ids.Where(documents.ContainsKey).Select(id => documents[id]).ToList()));

        Post<SendMessageRequestDto>("NotificationCenter/Message/SendMessage", (dto, _) =>
        {
            if (Check(dto.Validate()) is { } refused) return refused;
            messages.Add(dto);
            foreach (var phoneNumber in dto.PhoneNumbers) Console.WriteLine($"SMS to {phoneNumber}: {dto.Value}");
            return Ok();
        });
    }

    /// <summary>
    /// Holds a new document under the posted Id, or adds the file to the one already held there.
    /// </summary>
    private IResult AddDocumentFile(InsertDocumentDto dto)
    {
        if (!documents.TryGetValue(dto.Id, out var document))
        {
            documents[dto.Id] = document = new DocumentDto { Id = dto.Id, Alt = dto.Alt, Description = dto.Description, URLs = [] };
        }
        document.URLs.Add(new URLDto
        {
            Id = Guid.NewGuid(),
            SrcURL = Keep(dto.Src),
            FileName = dto.FileName,
            FileExtension = dto.FileExtension,
            ContentType = dto.ContentType,
            DocumentType = dto.DocumentType,
            FileSize = dto.Src.Length,
            ProcessIsSuccussed = true,
        });
        return Ok(dto.Id.ToString());
    }
}
