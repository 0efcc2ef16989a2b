namespace GW_Model.Properties {
    using System;

    /// <summary>
    /// 强类型资源类（Resources.resx）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GW_Model.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap open {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("open")));
            }
        }

        internal static System.Drawing.Bitmap save {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save")));
            }
        }

        internal static System.Drawing.Bitmap delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete")));
            }
        }
    }
}
