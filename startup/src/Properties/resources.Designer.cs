namespace startup.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("startup.Properties.resources", typeof(resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static System.Drawing.Bitmap ext_dwg {
            get {
                object obj = ResourceManager.GetObject("ext_dwg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        public static System.Drawing.Bitmap ext_dxf {
            get {
                object obj = ResourceManager.GetObject("ext_dxf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        public static System.Drawing.Bitmap ext_ifc {
            get {
                object obj = ResourceManager.GetObject("ext_ifc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        public static System.Drawing.Bitmap ext_saf {
            get {
                object obj = ResourceManager.GetObject("ext_saf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        public static System.Drawing.Bitmap ext_struxml {
            get {
                object obj = ResourceManager.GetObject("ext_struxml", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        public static string Lnk_GetStarted {
            get {
                return ResourceManager.GetString("Lnk_GetStarted", resourceCulture);
            }
        }
        
        
        public static string Lnk_ReleaseNotes {
            get {
                return ResourceManager.GetString("Lnk_ReleaseNotes", resourceCulture);
            }
        }
        
        
        public static string Lnk_Support {
            get {
                return ResourceManager.GetString("Lnk_Support", resourceCulture);
            }
        }
        
        
        public static string Lnk_WhatsNew {
            get {
                return ResourceManager.GetString("Lnk_WhatsNew", resourceCulture);
            }
        }
        
        
        public static string modulebutton_LaunchInDemoMode {
            get {
                return ResourceManager.GetString("modulebutton_LaunchInDemoMode", resourceCulture);
            }
        }
        
        
        public static string Msg_ERROR_DOWNLOADFDEDU {
            get {
                return ResourceManager.GetString("Msg_ERROR_DOWNLOADFDEDU", resourceCulture);
            }
        }
        
        
        public static string Msg_SteelJointError {
            get {
                return ResourceManager.GetString("Msg_SteelJointError", resourceCulture);
            }
        }
        
        
        public static string newsdefault {
            get {
                return ResourceManager.GetString("newsdefault", resourceCulture);
            }
        }
        
        
        public static string recentfile_OpenForEditing {
            get {
                return ResourceManager.GetString("recentfile_OpenForEditing", resourceCulture);
            }
        }
        
        
        public static string recentfile_OpenInViewerMode {
            get {
                return ResourceManager.GetString("recentfile_OpenInViewerMode", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning {
            get {
                return ResourceManager.GetString("Tab_Learning", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_DownloadCenter {
            get {
                return ResourceManager.GetString("Tab_Learning_DownloadCenter", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_Manual {
            get {
                return ResourceManager.GetString("Tab_Learning_Manual", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_PribedexPage {
            get {
                return ResourceManager.GetString("Tab_Learning_PribedexPage", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_Title {
            get {
                return ResourceManager.GetString("Tab_Learning_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_Video {
            get {
                return ResourceManager.GetString("Tab_Learning_Video", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_Webinars {
            get {
                return ResourceManager.GetString("Tab_Learning_Webinars", resourceCulture);
            }
        }
        
        
        public static string Tab_Learning_Wiki {
            get {
                return ResourceManager.GetString("Tab_Learning_Wiki", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject {
            get {
                return ResourceManager.GetString("Tab_NewProject", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_3dstruct_Comment {
            get {
                return ResourceManager.GetString("Tab_NewProject_3dstruct_Comment", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_3dstruct_Title {
            get {
                return ResourceManager.GetString("Tab_NewProject_3dstruct_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_Plate_Comment {
            get {
                return ResourceManager.GetString("Tab_NewProject_Plate_Comment", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_Plate_Title {
            get {
                return ResourceManager.GetString("Tab_NewProject_Plate_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_PM_Comment {
            get {
                return ResourceManager.GetString("Tab_NewProject_PM_Comment", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_PM_Title {
            get {
                return ResourceManager.GetString("Tab_NewProject_PM_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_SectionEditor_Comment {
            get {
                return ResourceManager.GetString("Tab_NewProject_SectionEditor_Comment", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_SectionEditor_Title {
            get {
                return ResourceManager.GetString("Tab_NewProject_SectionEditor_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_SJoint_Comment {
            get {
                return ResourceManager.GetString("Tab_NewProject_SJoint_Comment", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_SJoint_Title {
            get {
                return ResourceManager.GetString("Tab_NewProject_SJoint_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_NewProject_Title {
            get {
                return ResourceManager.GetString("Tab_NewProject_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_RecentProjects {
            get {
                return ResourceManager.GetString("Tab_RecentProjects", resourceCulture);
            }
        }
        
        
        public static string Tab_RecentProjects_Title {
            get {
                return ResourceManager.GetString("Tab_RecentProjects_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools {
            get {
                return ResourceManager.GetString("Tab_Tools", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_Allplan {
            get {
                return ResourceManager.GetString("Tab_Tools_Allplan", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_CompSettingsExport {
            get {
                return ResourceManager.GetString("Tab_Tools_CompSettingsExport", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_CompSettingsImport {
            get {
                return ResourceManager.GetString("Tab_Tools_CompSettingsImport", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_FDAPI {
            get {
                return ResourceManager.GetString("Tab_Tools_FDAPI", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_IdeaStatica {
            get {
                return ResourceManager.GetString("Tab_Tools_IdeaStatica", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_LicBorrow {
            get {
                return ResourceManager.GetString("Tab_Tools_LicBorrow", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_LicLogout {
            get {
                return ResourceManager.GetString("Tab_Tools_LicLogout", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_LicReturn {
            get {
                return ResourceManager.GetString("Tab_Tools_LicReturn", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_Prefab {
            get {
                return ResourceManager.GetString("Tab_Tools_Prefab", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_Revit {
            get {
                return ResourceManager.GetString("Tab_Tools_Revit", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_Tekla {
            get {
                return ResourceManager.GetString("Tab_Tools_Tekla", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_Title {
            get {
                return ResourceManager.GetString("Tab_Tools_Title", resourceCulture);
            }
        }
        
        
        public static string Tab_Tools_Title_PlugIns {
            get {
                return ResourceManager.GetString("Tab_Tools_Title_PlugIns", resourceCulture);
            }
        }
        
        
        public static string Title_product_commercial {
            get {
                return ResourceManager.GetString("Title_product_commercial", resourceCulture);
            }
        }
        
        
        public static string Title_product_educational {
            get {
                return ResourceManager.GetString("Title_product_educational", resourceCulture);
            }
        }
        
        
        public static string Title_product_night {
            get {
                return ResourceManager.GetString("Title_product_night", resourceCulture);
            }
        }
        
        
        public static string Title_product_silent {
            get {
                return ResourceManager.GetString("Title_product_silent", resourceCulture);
            }
        }
        
        
        public static string Title_product_student {
            get {
                return ResourceManager.GetString("Title_product_student", resourceCulture);
            }
        }
    }
}
