/*
 * Read-side view of a user returned to callers. Everything is plain data except PersianInsertTime,
 * which is derived from InsertTime each time it is read.
 */
using MD.PersianDateTime.Standard;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users
{
    public class UserDto
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string NationalCode { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string NormalizedUserName { get; set; } = string.Empty;
        public bool IsRemoved { get; set; }
        public string? ProfilePhoto { get; set; } = null;
        /// <summary>
        /// Starts as an empty list, so a user with no roles serializes as [] rather than null.
        /// </summary>
        public List<string> Roles { get; set; } = [];
        public bool PasswordChangeRequired { get; set; }
        public string? PhoneNumber { get; set; }
        public DateTime InsertTime { get; set; }
        public Guid? LastRoleId { get; set; }
        /// <summary>
        /// Converts InsertTime to the Persian calendar through PersianDateTime and formats it as a
        /// two-digit day, the month name and the year. It has no setter, so it always follows
        /// InsertTime.
        /// </summary>
        public string PersianInsertTime
        {
            get
            {
                return new PersianDateTime(InsertTime).ToString("dd MMMM yyyy");
            }
        }

        public bool TwoFactorEnabled { get; set; }
        public DateTimeOffset? LockoutEnd { get; set; }
        public bool LockoutEnabled { get; set; }
        public int AccessFailedCount { get; set; }
    }
}
