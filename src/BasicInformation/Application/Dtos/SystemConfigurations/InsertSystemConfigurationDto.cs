/*
 * Carries a new key-value setting, with both strings defaulting to empty, plus attached content.
 * It has no validation.
 */
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.SystemConfigurations
{
    public class InsertSystemConfigurationDto
    {
        public string Key { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
        public InsertContentDto InsertContentDto { get; set; }
    }
}
