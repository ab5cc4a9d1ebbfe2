/*
 * An access right that a role can hold, shown through AccessTranslator.
 */
namespace Pelrovio.PS.Auto.Enumeration.Roles;

public enum AccessEnum
{
    Users,
    ManageUsers,
    ObserveUsers,
    ManageRoles,
    ObserveRoles,
    ManageSystemSettings,
    ManagePhotographers,
    ObservePhotographers,
    ManagePersons,
    ObservePersons,
    ManageOrganization,
    ObserveOrganization,
    ManageKeepingLocations,
    ObserveKeepingLocations,
    ManageWorksCollection,
    ObserveWorksCollection,
    ManageProjects,
    ObserveProjects,
    EditProjects,
    ObserveWorks
}
