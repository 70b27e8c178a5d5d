namespace NGSolutionGlobals
{
    /// <summary>
    /// Enumerations that are shared across the solution
    /// </summary>
    public static class GlobalEnumerations
    {
        /// <summary>
        /// The formats of an ADF buffer
        /// </summary>
        public enum ADFBufferType
        {
            /// <summary>
            /// Bytes written as "0x01 0x34 ..."
            /// </summary>
            Hex,

            /// <summary>
            /// Bytes written as "0134..."
            /// </summary>
            HexNoSpace,

            /// <summary>
            /// The setting code form of the rule library, which is the Hex form
            /// </summary>
            NGSettingCode = Hex
        }
    }
}
