//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx: the images of the image search task pane.
//------------------------------------------------------------------------------

namespace WelteVan.Properties {
    using System;
    
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WelteVan.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap right1_16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("right1_16")));
            }
        }
        
        internal static System.Drawing.Bitmap left1_16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("left1_16")));
            }
        }
        
        internal static System.Drawing.Bitmap import1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("import1")));
            }
        }
        
        internal static System.Drawing.Bitmap search {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("search")));
            }
        }
        
        internal static System.Drawing.Bitmap lightbg {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("lightbg")));
            }
        }
        
        internal static System.Drawing.Bitmap Picture2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Picture2")));
            }
        }
    }
}
