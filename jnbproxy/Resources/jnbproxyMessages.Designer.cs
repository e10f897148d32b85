namespace jnbproxy {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class jnbproxyMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal jnbproxyMessages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("jnbproxy.jnbproxyMessages", typeof(jnbproxyMessages).Assembly);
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
        
        internal static string JNBPROXY_1 {
            get {
                return ResourceManager.GetString("JNBPROXY_1", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_10 {
            get {
                return ResourceManager.GetString("JNBPROXY_10", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_11 {
            get {
                return ResourceManager.GetString("JNBPROXY_11", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_12 {
            get {
                return ResourceManager.GetString("JNBPROXY_12", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_13 {
            get {
                return ResourceManager.GetString("JNBPROXY_13", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_14 {
            get {
                return ResourceManager.GetString("JNBPROXY_14", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_15 {
            get {
                return ResourceManager.GetString("JNBPROXY_15", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_16 {
            get {
                return ResourceManager.GetString("JNBPROXY_16", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_17 {
            get {
                return ResourceManager.GetString("JNBPROXY_17", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_18 {
            get {
                return ResourceManager.GetString("JNBPROXY_18", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_19 {
            get {
                return ResourceManager.GetString("JNBPROXY_19", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_2 {
            get {
                return ResourceManager.GetString("JNBPROXY_2", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_20 {
            get {
                return ResourceManager.GetString("JNBPROXY_20", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_21 {
            get {
                return ResourceManager.GetString("JNBPROXY_21", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_22 {
            get {
                return ResourceManager.GetString("JNBPROXY_22", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_23 {
            get {
                return ResourceManager.GetString("JNBPROXY_23", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_24 {
            get {
                return ResourceManager.GetString("JNBPROXY_24", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_25 {
            get {
                return ResourceManager.GetString("JNBPROXY_25", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_26 {
            get {
                return ResourceManager.GetString("JNBPROXY_26", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_27 {
            get {
                return ResourceManager.GetString("JNBPROXY_27", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_28 {
            get {
                return ResourceManager.GetString("JNBPROXY_28", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_29 {
            get {
                return ResourceManager.GetString("JNBPROXY_29", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_3 {
            get {
                return ResourceManager.GetString("JNBPROXY_3", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_30 {
            get {
                return ResourceManager.GetString("JNBPROXY_30", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_31 {
            get {
                return ResourceManager.GetString("JNBPROXY_31", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_32 {
            get {
                return ResourceManager.GetString("JNBPROXY_32", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_33 {
            get {
                return ResourceManager.GetString("JNBPROXY_33", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_35 {
            get {
                return ResourceManager.GetString("JNBPROXY_35", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_36 {
            get {
                return ResourceManager.GetString("JNBPROXY_36", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_37 {
            get {
                return ResourceManager.GetString("JNBPROXY_37", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_38 {
            get {
                return ResourceManager.GetString("JNBPROXY_38", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_39 {
            get {
                return ResourceManager.GetString("JNBPROXY_39", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_4 {
            get {
                return ResourceManager.GetString("JNBPROXY_4", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_40 {
            get {
                return ResourceManager.GetString("JNBPROXY_40", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_41 {
            get {
                return ResourceManager.GetString("JNBPROXY_41", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_42 {
            get {
                return ResourceManager.GetString("JNBPROXY_42", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_43 {
            get {
                return ResourceManager.GetString("JNBPROXY_43", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_44 {
            get {
                return ResourceManager.GetString("JNBPROXY_44", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_45 {
            get {
                return ResourceManager.GetString("JNBPROXY_45", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_46 {
            get {
                return ResourceManager.GetString("JNBPROXY_46", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_47 {
            get {
                return ResourceManager.GetString("JNBPROXY_47", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_48 {
            get {
                return ResourceManager.GetString("JNBPROXY_48", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_49 {
            get {
                return ResourceManager.GetString("JNBPROXY_49", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_5 {
            get {
                return ResourceManager.GetString("JNBPROXY_5", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_50 {
            get {
                return ResourceManager.GetString("JNBPROXY_50", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_51 {
            get {
                return ResourceManager.GetString("JNBPROXY_51", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_52 {
            get {
                return ResourceManager.GetString("JNBPROXY_52", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_53 {
            get {
                return ResourceManager.GetString("JNBPROXY_53", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_54 {
            get {
                return ResourceManager.GetString("JNBPROXY_54", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_55 {
            get {
                return ResourceManager.GetString("JNBPROXY_55", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_56 {
            get {
                return ResourceManager.GetString("JNBPROXY_56", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_57 {
            get {
                return ResourceManager.GetString("JNBPROXY_57", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_58 {
            get {
                return ResourceManager.GetString("JNBPROXY_58", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_59 {
            get {
                return ResourceManager.GetString("JNBPROXY_59", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_6 {
            get {
                return ResourceManager.GetString("JNBPROXY_6", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_60 {
            get {
                return ResourceManager.GetString("JNBPROXY_60", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_61 {
            get {
                return ResourceManager.GetString("JNBPROXY_61", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_62 {
            get {
                return ResourceManager.GetString("JNBPROXY_62", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_63 {
            get {
                return ResourceManager.GetString("JNBPROXY_63", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_7 {
            get {
                return ResourceManager.GetString("JNBPROXY_7", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_8 {
            get {
                return ResourceManager.GetString("JNBPROXY_8", resourceCulture);
            }
        }
        
        internal static string JNBPROXY_9 {
            get {
                return ResourceManager.GetString("JNBPROXY_9", resourceCulture);
            }
        }
    }
}
