// Stand-in for the outside framework's image libraries: blank placeholder bitmaps.
using System.Drawing;
using WelmeVio.BA.BackupReporting;

namespace WelmeVio.BA.Images {
    public enum ResultImagesType {
        Success,
        Failed,
        Error,
        Cancel,
        Exclamation
    }

    public static class ResultImages {
        public static Image GetImage(ResultImagesType type) {
            return new Bitmap(16, 16);
        }

        public static Image GetImage(BackupStatus status) {
            return GetImage(status == BackupStatus.Successful ? ResultImagesType.Success : ResultImagesType.Failed);
        }
    }
}

namespace WelmeVio.Windows.Forms {
    public enum MenuImagesType16 {
        Refresh
    }

    public static class MenuImages {
        public static Image GetImage(MenuImagesType16 type) {
            return new Bitmap(16, 16);
        }
    }
}
