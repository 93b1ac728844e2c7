/*
 * Enables the manual-entry confirm button whenever the typed reading is non-empty and disables it
 * otherwise, acting through the view interface. The view is released in OnDestroy.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.PhotoReadingSelection
{
    public class SelectionPhotoDialogPresenter : BasePresenter
    {
        private ISelectionPhotoValidationView view;
        public SelectionPhotoDialogPresenter(ISelectionPhotoValidationView view)
        {
            this.view = view;
        }

        internal void OnSupplyChanged()
        {
            if(IsReadingValid())
            {
                view?.EnableSubmitButton();
            }
            else
            {
                view?.DisableSubmitButton();
            }
        }

        /// <summary>
        /// Only emptiness is checked; whether the text is a number is decided when the confirm
        /// button is pressed.
        /// </summary>
        private bool IsReadingValid()
        {
            var reading = view?.GetReadingText();
            return !string.IsNullOrEmpty(reading);
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
