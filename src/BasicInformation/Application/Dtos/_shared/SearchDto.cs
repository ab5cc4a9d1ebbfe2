/*
 * Holds optional filters for record searches: a list of ids, an insert-time range and a removed
 * flag.
 */
using System;
using System.Collections.Generic;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos._shared
{
    public class SearchDto
    {
        public List<Guid> Ids { get; set; }
        public DateTime? InsertTimeFrom { get; set; }
        public DateTime? InsertTimeTo { get; set; }
        public bool? IsRemoved { get; set; }
    }
}
