/*
 * The result that every gateway call returns: the HTTP status and any messages, and for
 * ResponseDto<T> the payload that the gateway sends back. The status starts at OK and Messages
 * starts empty, so Validate() methods can add to a new one.
 */
using System.Net;

namespace Pelrovio.Library.Dtos.Response;

public class ResponseDto
{
    public HttpStatusCode HttpStatusCode { get; set; } = HttpStatusCode.OK;
    public List<string> Messages { get; set; } = new List<string>();
}

public class ResponseDto<T> : ResponseDto
{
    public T? Data { get; set; }
}
