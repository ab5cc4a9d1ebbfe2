/*
 * Maps each access right to the Persian label shown for it. It is an extension method, so callers
 * write access.Translate(). Each known value has its own case that assigns a label and breaks. Any
 * value without a case falls to default and yields an empty string instead of throwing.
 */
using Pelrovio.PS.Auto.Enumeration.Roles;

namespace Pelrovio.PS.Auto.Translators;

public static class AccessTranslator
{
    /// <summary>
    /// Every branch assigns the one result variable, so the method has a single exit. Callers that
    /// display the label should expect an empty string for unmapped values, never null.
    /// </summary>
    public static string Translate(this AccessEnum access)
    {
        string result;

        switch (access)
        {
            case AccessEnum.Users:
                result = "لیست کاربران";
                break;
            case AccessEnum.ManageUsers:
                result = "مدیریت کاربران";
                break;
            case AccessEnum.ObserveUsers:
                result = "مشاهده کاربران";
                break;
            case AccessEnum.ManageRoles:
                result = "مدیریت نقش‌ها";
                break;
            case AccessEnum.ObserveRoles:
                result = "مشاهده نقش‌ها";
                break;
            case AccessEnum.ManageSystemSettings:
                result = "مدیریت تنظیمات سیستم";
                break;
            case AccessEnum.ManagePhotographers:
                result = "مدیریت عکاسان";
                break;
            case AccessEnum.ObservePhotographers:
                result = "مشاهده عکاسان";
                break;
            case AccessEnum.ManagePersons:
                result = "مدیریت اشخاص";
                break;
            case AccessEnum.ObservePersons:
                result = "مشاهده اشخاص";
                break;
            case AccessEnum.ManageOrganization:
                result = "مدیریت سازمان‌ها";
                break;
            case AccessEnum.ObserveOrganization:
                result = "مشاهده سازمان‌ها";
                break;
            case AccessEnum.ManageKeepingLocations:
                result = "مدیریت محل نگهداری آثار";
                break;
            case AccessEnum.ObserveKeepingLocations:
                result = "مشاهده محل نگهداری آثار";
                break;
            case AccessEnum.ManageWorksCollection:
                result = "مدیریت مجموعه آثار";
                break;
            case AccessEnum.ObserveWorksCollection:
                result = "مشاهده مجموعه آثار";
                break;
            case AccessEnum.ManageProjects:
                result = "مدیریت پروژه‌ها";
                break;
            case AccessEnum.ObserveProjects:
                result = "مشاهده پروژه‌ها";
                break;
            case AccessEnum.EditProjects:
                result = "دسترسی به ویرایش پروژه‌ها";
                break;
            case AccessEnum.ObserveWorks:
                result = "مشاهده آثار";
                break;
            // Reached by enum members that have no case above and by integers cast to AccessEnum
            // outside its defined values. Both give an empty label.
            default:
                result = string.Empty;
                break;
        }

        return result;
    }
}
