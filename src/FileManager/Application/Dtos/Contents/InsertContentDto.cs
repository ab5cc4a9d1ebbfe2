/*
 * Carries one file upload and checks it before it is sent; Validate runs every rule and collects
 * all failing messages instead of stopping at the first.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Library.Tools.Tokens;
using System.Net;

namespace Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents
{
    public class InsertContentDto
    {
        /// <summary>
        /// Json.NET writes this byte array as a base64 string when the DTO is serialised for
        /// upload.
        /// </summary>
        public byte[] Src { get; set; } = Array.Empty<byte>();
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public string ContentType { get; set; } = string.Empty;
        public string? Alt { get; set; }
        public bool IsWorkItem { get; set; }
        public long FileSize { get; set; }

        /// <summary>
        /// Each failed rule appends a Persian message and sets BadRequest. With an empty FileName
        /// and a FileSize of 0, the result holds two messages and BadRequest. A DTO that passes
        /// keeps whatever status a new ResponseDto starts with.
        /// </summary>
        public ResponseDto Validate()
        {
            var result = new ResponseDto();
            if (Src.IsNullOrEmpty())
            {
                result.Messages.Add("فایل نباید خالی باشد");
                result.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            if (String.IsNullOrEmpty(FileName))
            {
                result.Messages.Add("نام فایل نباید خالی باشد");
                result.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            if (String.IsNullOrEmpty(FileExtension))
            {
                result.Messages.Add("فرمت فایل نمی‌تواند خالی باشد");
                result.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            if (String.IsNullOrEmpty(ContentType))
            {
                result.Messages.Add("نوع فایل نمی‌تواند خالی باشد");
                result.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            // Only exactly zero fails here, and FileSize is never compared with the length of Src.
            if (FileSize == 0)
            {
                result.Messages.Add("حجم فایل نمی‌تواند صفر باشد");
                result.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            return result;
        }
    }
}
