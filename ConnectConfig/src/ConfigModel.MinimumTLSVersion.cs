namespace ConnectConfig
{
    /// <summary>
    /// The implementation. This is the class which represents ALL the configuration data.
    /// </summary>
    public partial class ConfigModel
    {
        #region Enums
        /// <summary>
        /// The values for minimum TLS version
        /// </summary>
        public enum EMinimumTLSVersion
        {
            /// <summary>
            /// Each value holds the version digits without the dot, so TLS 1.2 is 12 and TLS 1.3 is
            /// 13.
            /// </summary>
            TLS_1_2 = 12,
            TLS_1_3 = 13
        }
        #endregion
    }
}
