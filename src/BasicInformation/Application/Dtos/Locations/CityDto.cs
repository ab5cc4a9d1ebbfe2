/*
 * Read-side view of a city: its Id, its title and its province. Province starts as a new
 * ProvinceDto, so it is not null by default.
 */
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations;
using System;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations
{
    public class CityDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
        public ProvinceDto Province { get; set; } = new();
    }
}
