using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// A DTO that contains information specific to a <see cref="UserDto"/>
    /// </summary>
    public class SystemUserPageDto
    {
        /// <summary>
        /// The user dto to be populated with data from the page.
        /// </summary>
        public UserDto UserDto { get; set; }

        /// <summary>
        /// The list of available titles a user can be.
        /// </summary>
        public List<TitleDto> Titles { get; set; }

        /// <summary>
        /// The notification type options
        /// </summary>
        public List<SelectOptionDto<NotificationTypeEnum>> NotificationTypes { get; set; }
    }
}
