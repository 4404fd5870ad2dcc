using System;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities;


namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// DTO converter class for web logger user object
    /// </summary>
    class WebLoggerUserConverter : IEntityConverter<User, ALBEZO.BusinessLogic.Entities.User>
    {
        private ALBEZO.BusinessLogic.Entities.User AlbezoUser { get; set; }

        public WebLoggerUserConverter() { AlbezoUser = new ALBEZO.BusinessLogic.Entities.User(); }
        /// <summary>
        /// Works on a clone, so the cached user is left unchanged until the result is saved.
        /// </summary>
        public WebLoggerUserConverter(ALBEZO.BusinessLogic.Entities.User existingUser)
        {
            this.AlbezoUser = (ALBEZO.BusinessLogic.Entities.User)existingUser.Clone();
        }

        /// <summary>
        /// Performs the conversion from WebLoggerUser to User object
        /// </summary>
        /// <param name="fromObject">web logger object</param>
        public ALBEZO.BusinessLogic.Entities.User Convert(User fromObject)
        {
            // The remote name is used for both the login name and the display name, and every
            // converted user gets the plain User role.
            AlbezoUser.UserName = fromObject.InnerUser.User.Name;
            AlbezoUser.DisplayName = fromObject.InnerUser.User.Name;
            AlbezoUser.Password = fromObject.InnerUser.User.Password;
            AlbezoUser.RoleId = ALBEZO.BusinessLogic.Entities.Roles.User;
            return AlbezoUser;
        }
    }
}
