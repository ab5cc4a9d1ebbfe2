/*
 * Carries the edited fields of a photographic work and checks them before saving. Validate starts
 * from an OK response, and each failed check sets BadRequest and appends its own message, so a
 * caller sees every problem at once. URLDto describes one stored file of a work: where it is
 * served from and kept, its name, type and size, and whether its processing succeeded.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Works;

public class UpdateWorkDto
{
    public string Code { get; set; } = string.Empty;
    public Guid Id { get; set; }
    public WorkShareLevel WorkShareLevel { get; set; }
    public WorkStatus WorkStatus { get; set; }
    public string? Subject { get; set; }
    public string? PublicFigure { get; set; }
    public string? Location { get; set; }
    public string? Description { get; set; }
    public DateTime? PictureDate { get; set; }
    public DateTime? SecondPictureDate { get; set; }
    public DateEnum? Date { get; set; }
    public string? FileNumber { get; set; }
    public string? FrameNumber { get; set; }
    public string? Binder { get; set; }
    public Guid CollectionId { get; set; }
    public InsertContentDto InsertContentDto { get; set; } = new InsertContentDto();

    /// <summary>
    /// Only Code and CollectionId are checked, so Id and the other fields pass as given. A
    /// whitespace-only Code counts as empty, so Code "  " with CollectionId Guid.Empty gives
    /// BadRequest with two messages.
    /// </summary>
    public ResponseDto Validate()
    {
        var response = new ResponseDto() { HttpStatusCode = HttpStatusCode.OK };

        if (string.IsNullOrWhiteSpace(Code))
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("کد اثر نمی‌تواند خالی باشد");
        }

        if (CollectionId == Guid.Empty)
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("مجموعه آثار نمی‌تواند خالی باشد");
        }

        return response;
    }
}

public class URLDto
{
    public Guid Id { get; set; }
    public string SrcURL { get; set; } = string.Empty;
    public string PhysicalPath { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public string FileExtension { get; set; } = string.Empty;
    public string ContentType { get; set; } = string.Empty;
    public bool ProcessIsSuccussed { get; set; }
    public string? Messages { get; set; }
    public long FileSize { get; set; }
    public DocumentTypeEnum DocumentType { get; set; }
}
