namespace GALNONIX.Common.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALNONIX.Common.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string MsgBox_PromptDeleteFile_Message {
            get {
                return ResourceManager.GetString("MsgBox_PromptDeleteFile_Message", resourceCulture);
            }
        }

        internal static string MsgBox_PromptDeleteFile_Title {
            get {
                return ResourceManager.GetString("MsgBox_PromptDeleteFile_Title", resourceCulture);
            }
        }

        internal static string MsgBox_PromptOverwriteFile_Message {
            get {
                return ResourceManager.GetString("MsgBox_PromptOverwriteFile_Message", resourceCulture);
            }
        }

        internal static string MsgBox_PromptOverwriteFile_Title {
            get {
                return ResourceManager.GetString("MsgBox_PromptOverwriteFile_Title", resourceCulture);
            }
        }

        internal static string MsgBox_ReadFileFail_Message {
            get {
                return ResourceManager.GetString("MsgBox_ReadFileFail_Message", resourceCulture);
            }
        }

        internal static string MsgBox_ReadFileFail_Title {
            get {
                return ResourceManager.GetString("MsgBox_ReadFileFail_Title", resourceCulture);
            }
        }

        internal static string MsgBox_SaveFileFail_Message {
            get {
                return ResourceManager.GetString("MsgBox_SaveFileFail_Message", resourceCulture);
            }
        }

        internal static string MsgBox_SaveFileFail_Title {
            get {
                return ResourceManager.GetString("MsgBox_SaveFileFail_Title", resourceCulture);
            }
        }

        internal static string MsgBox_ThreadExceptionDialog_Message {
            get {
                return ResourceManager.GetString("MsgBox_ThreadExceptionDialog_Message", resourceCulture);
            }
        }
    }
}
