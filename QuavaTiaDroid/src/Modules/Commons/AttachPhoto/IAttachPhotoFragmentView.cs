/*
 * Declares the two photo sources a view handles: camera clicks and gallery clicks.
 */
namespace QuavaTia.Droid.Modules.Commons.AttachPhoto
{
    public interface IAttachPhotoFragmentView
    {
        void OnCameraClicked();

        void OnGalleryClicked();
    }
}
