using System;

namespace FT
{
    /// <summary>
    /// Connection details of the signed-in user.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        #region Properties

        public string MFConString { get; set; }

        #endregion
    }
}
