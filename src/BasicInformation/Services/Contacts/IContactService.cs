/*
 * The contact calls that ContactService carries out against the gateway.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.Enumeration.Contacts;

namespace Pelrovio.PS.Auto.BasicInformation.Services.Contacts
{
    public interface IContactService
    {
        Task<ResponseDto<ContactDto>> GetItemById(Guid id, string? token = null);
        /// <summary>
        /// PaginatedItemsDto derives from ResponseDto, so the page's items arrive together with the
        /// status and messages in a single object.
        /// </summary>
        Task<PaginatedItemsDto<ContactDto>> GetList(PaginationRequestDto<ContactSearchDto, ContactSortEnum> paginationRequestDto, string? token = null);
        /// <summary>
        /// Insert, Update and Delete return a ResponseDto with no Data, so Insert does not give
        /// back the new contact's Id.
        /// </summary>
        Task<ResponseDto> Insert(InsertContactDto insertContactDto, string? token = null);
        Task<ResponseDto> Update(UpdateContactDto updateContactDto, string? token = null);
        Task<ResponseDto> Delete(Guid id, string? token = null);
    }
}
