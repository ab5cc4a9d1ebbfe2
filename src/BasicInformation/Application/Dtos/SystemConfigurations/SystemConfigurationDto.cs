/*
 * Read-side view of one stored key-value setting, identified by its Id.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.SystemConfigurations
{
    public class SystemConfigurationDto
    {
        public Guid Id { get; set; }
        public string Key { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
