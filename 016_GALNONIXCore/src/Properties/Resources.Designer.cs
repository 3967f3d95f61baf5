namespace GALNONIX.Core.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("HA.Core.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string javaBadCommandLineError {
            get {
                return ResourceManager.GetString("javaBadCommandLineError", resourceCulture);
            }
        }

        internal static string commandLine {
            get {
                return ResourceManager.GetString("commandLine", resourceCulture);
            }
        }

        internal static string missingPath {
            get {
                return ResourceManager.GetString("missingPath", resourceCulture);
            }
        }

        internal static string pathNotFoundCommandLine {
            get {
                return ResourceManager.GetString("pathNotFoundCommandLine", resourceCulture);
            }
        }

        internal static string javaFatalErrorCaption {
            get {
                return ResourceManager.GetString("javaFatalErrorCaption", resourceCulture);
            }
        }

        internal static string jExceptionCaption {
            get {
                return ResourceManager.GetString("jExceptionCaption", resourceCulture);
            }
        }

        internal static string ExceptionMessage {
            get {
                return ResourceManager.GetString("ExceptionMessage", resourceCulture);
            }
        }
    }
}
