namespace AdifImport.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AdifImport.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string create_sql {
            get {
                return ResourceManager.GetString("create_sql", resourceCulture);
            }
        }

        internal static string pragma_sql {
            get {
                return ResourceManager.GetString("pragma_sql", resourceCulture);
            }
        }

        internal static string index_sql {
            get {
                return ResourceManager.GetString("index_sql", resourceCulture);
            }
        }

        internal static string insert_sql {
            get {
                return ResourceManager.GetString("insert_sql", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap collapse_png {
            get {
                object obj = ResourceManager.GetObject("collapse_png", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap expand_png {
            get {
                object obj = ResourceManager.GetObject("expand_png", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
