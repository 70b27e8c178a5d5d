namespace PelveMex.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class PelveMexRes
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PelveMexRes()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelveMex.Properties.PelveMexRes", typeof(PelveMexRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string AdfActionLibraryUnav_Message
        {
            get { return ResourceManager.GetString("AdfActionLibraryUnav_Message", resourceCulture); }
        }

        public static string AdfDefinitionFile
        {
            get { return ResourceManager.GetString("AdfDefinitionFile", resourceCulture); }
        }

        public static string AdfRuleLibraryAdf_Message
        {
            get { return ResourceManager.GetString("AdfRuleLibraryAdf_Message", resourceCulture); }
        }

        public static string Default
        {
            get { return ResourceManager.GetString("Default", resourceCulture); }
        }

        public static string DeletionOfRulesFromT_Message
        {
            get { return ResourceManager.GetString("DeletionOfRulesFromT_Message", resourceCulture); }
        }

        public static string DoesNotExistInTheLib_Message
        {
            get { return ResourceManager.GetString("DoesNotExistInTheLib_Message", resourceCulture); }
        }

        public static string DoesNotExistPleaseC_Message
        {
            get { return ResourceManager.GetString("DoesNotExistPleaseC_Message", resourceCulture); }
        }

        public static string ExportLibraryToFileF_Message
        {
            get { return ResourceManager.GetString("ExportLibraryToFileF_Message", resourceCulture); }
        }

        public static string ExportToFileFailed
        {
            get { return ResourceManager.GetString("ExportToFileFailed", resourceCulture); }
        }

        public static string File
        {
            get { return ResourceManager.GetString("File", resourceCulture); }
        }

        public static string HasDuplicateEntriesI_Message
        {
            get { return ResourceManager.GetString("HasDuplicateEntriesI_Message", resourceCulture); }
        }

        public static string ImportFromFileFailed_Message
        {
            get { return ResourceManager.GetString("ImportFromFileFailed_Message", resourceCulture); }
        }

        public static string ImportFromTheFileFai_Message
        {
            get { return ResourceManager.GetString("ImportFromTheFileFai_Message", resourceCulture); }
        }

        public static string InvalidAdfActionBuff_Message
        {
            get { return ResourceManager.GetString("InvalidAdfActionBuff_Message", resourceCulture); }
        }

        public static string InvalidAdfBuffer
        {
            get { return ResourceManager.GetString("InvalidAdfBuffer", resourceCulture); }
        }

        public static string InvalidAdfbuffertype
        {
            get { return ResourceManager.GetString("InvalidAdfbuffertype", resourceCulture); }
        }

        public static string InvalidAdfglobaldata_Message
        {
            get { return ResourceManager.GetString("InvalidAdfglobaldata_Message", resourceCulture); }
        }

        public static string InvalidAdfRule
        {
            get { return ResourceManager.GetString("InvalidAdfRule", resourceCulture); }
        }

        public static string InvalidAdfRuleBuffer_Message
        {
            get { return ResourceManager.GetString("InvalidAdfRuleBuffer_Message", resourceCulture); }
        }

        public static string InvalidAdfrulelibrar_Message
        {
            get { return ResourceManager.GetString("InvalidAdfrulelibrar_Message", resourceCulture); }
        }

        public static string InvalidAdfVersion
        {
            get { return ResourceManager.GetString("InvalidAdfVersion", resourceCulture); }
        }

        public static string IsNotSupportedBy
        {
            get { return ResourceManager.GetString("IsNotSupportedBy", resourceCulture); }
        }

        public static string LibraryLoadingFailed_Message
        {
            get { return ResourceManager.GetString("LibraryLoadingFailed_Message", resourceCulture); }
        }

        public static string NewRule
        {
            get { return ResourceManager.GetString("NewRule", resourceCulture); }
        }

        public static string NotFound
        {
            get { return ResourceManager.GetString("NotFound", resourceCulture); }
        }

        public static string SavingRulesToLibrary_Message
        {
            get { return ResourceManager.GetString("SavingRulesToLibrary_Message", resourceCulture); }
        }

        public static string SavingRulesToTheLibr_Message
        {
            get { return ResourceManager.GetString("SavingRulesToTheLibr_Message", resourceCulture); }
        }

        public static string SavingRuleToTheLibra_Message
        {
            get { return ResourceManager.GetString("SavingRuleToTheLibra_Message", resourceCulture); }
        }

        public static string The
        {
            get { return ResourceManager.GetString("The", resourceCulture); }
        }

        public static string TheAdfVersion
        {
            get { return ResourceManager.GetString("TheAdfVersion", resourceCulture); }
        }

        public static string TheFile
        {
            get { return ResourceManager.GetString("TheFile", resourceCulture); }
        }

        public static string UnknownExceptionOccu_Message
        {
            get { return ResourceManager.GetString("UnknownExceptionOccu_Message", resourceCulture); }
        }

        public static string Untitled
        {
            get { return ResourceManager.GetString("Untitled", resourceCulture); }
        }

        public static string VersionMismatch
        {
            get { return ResourceManager.GetString("VersionMismatch", resourceCulture); }
        }

        public static string WasNotFound
        {
            get { return ResourceManager.GetString("WasNotFound", resourceCulture); }
        }

        public static string ZeroRulesEnteredToDe_Message
        {
            get { return ResourceManager.GetString("ZeroRulesEnteredToDe_Message", resourceCulture); }
        }
    }
}
