/*
 * A project's review status, shown through ChangeStatusTranslator.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Projects;

public enum ProjectStatusEnum
{
    None,
    Accepted,
    Rejected
}
