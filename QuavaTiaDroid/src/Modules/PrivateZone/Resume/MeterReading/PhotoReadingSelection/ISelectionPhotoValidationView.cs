/*
 * Declares the reading validation view: submit button on or off, and the typed reading text.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.PhotoReadingSelection
{
    public interface ISelectionPhotoValidationView
    {
        void EnableSubmitButton();
        void DisableSubmitButton();
        string GetReadingText();
    }
}
