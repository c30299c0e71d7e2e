namespace Ixvera.IFace.Accountsettings
{
    /// <summary>
    /// Specifies method to invoke.
    /// </summary>
    public enum MethodId: int
    {
        /// <summary>
        /// Identifies Connect.
        /// </summary>
        DUMMYDONTUSE__CONNECT = 0,

        /// <summary>
        /// Identifies RemoveRef.
        /// </summary>
        DUMMYDONTUSE__REMOVE_REF = 1,

        /// <summary>
        /// Identifies AddRef.
        /// </summary>
        DUMMYDONTUSE__ADD_REF = 2,

        /// <summary>
        /// Identifies DummyDontUse.
        /// </summary>
        DUMMYDONTUSE_DUMMY_DONT_USE = 3,

    }
}
