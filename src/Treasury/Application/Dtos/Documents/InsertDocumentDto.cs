/*
 * Carries one file to store, with its bytes, name, extension, content type and document type, and
 * checks it before sending. Validate runs every check and adds one message for each missing field.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.Library.Tools.Tokens;
using System.Net;

namespace Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;

public class InsertDocumentDto
{
    public Guid Id { get; set; }
    public string? Alt { get; set; }
    public int MyProperty { get; set; }
    public DocumentTypeEnum DocumentType { get; set; }
    public string? Description { get; set; }
    public byte[] Src { get; set; } = Array.Empty<byte>();
    public string FileName { get; set; } = string.Empty;
    public string FileExtension { get; set; } = string.Empty;
    public string ContentType { get; set; } = string.Empty;

    /// <summary>
    /// Each failed check adds its message and sets BadRequest. An Id of Guid.Empty plus an empty
    /// FileName gives two messages. With no failures the status is never set here and keeps
    /// ResponseDto's default.
    /// </summary>
    public ResponseDto Validate()
    {
        ResponseDto response = new ResponseDto();

        // Id holds Guid.Empty when the caller never set it.
        if (Id == Guid.Empty)
        {
            response.Messages.Add("شناسه عکس اجباری است");
            response.HttpStatusCode = HttpStatusCode.BadRequest;
        }

        if (ArrayHelper.IsNullOrEmpty(Src))
        {
            response.Messages.Add("فایل نباید خالی باشد");
            response.HttpStatusCode = HttpStatusCode.BadRequest;
        }

        if (string.IsNullOrEmpty(FileName))
        {
            response.Messages.Add("نام فایل نباید خالی باشد");
            response.HttpStatusCode = HttpStatusCode.BadRequest;
        }
        if (string.IsNullOrEmpty(FileExtension))
        {
            response.Messages.Add("فرمت فایل نمی‌تواند خالی باشد");
            response.HttpStatusCode = HttpStatusCode.BadRequest;
        }
        if (string.IsNullOrEmpty(ContentType))
        {
            response.Messages.Add("نوع فایل نمی‌تواند خالی باشد");
            response.HttpStatusCode = HttpStatusCode.BadRequest;
        }

        return response;
    }
}
