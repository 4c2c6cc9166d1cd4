using System;

namespace FT
{
    /// <summary>
    /// The signed-in user, kept in the session by SessionManager.
    /// </summary>
    [Serializable]
    public class LoggedinUser
    {
        #region Properties

        public string UserUniqueId { get; set; }

        public string UserMFExchangeId { get; set; }

        public bool IsInactive { get; set; }

        public string UserACLs { get; set; }

        public UserInfo UserInfo { get; set; }

        #endregion
    }
}
