namespace PelveMex.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up the localized texts of the ADF codec definition by their "K_" + text-id names.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ADFCodecRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal ADFCodecRes()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelveMex.Properties.ADFCodecRes", typeof(ADFCodecRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
