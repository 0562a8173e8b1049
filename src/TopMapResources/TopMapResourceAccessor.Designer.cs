namespace TopMapResources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class TopMapResourceAccessor {
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal TopMapResourceAccessor() {
        }
        
        /// <summary>
        ///   Returns the culture used for resource lookups by this class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static void SetCulture(global::System.Globalization.CultureInfo value) {
            resourceCulture = value;
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager GetResourceManager() {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TopMapManager.Properties.Resources", typeof(TopMapResourceAccessor).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
}
