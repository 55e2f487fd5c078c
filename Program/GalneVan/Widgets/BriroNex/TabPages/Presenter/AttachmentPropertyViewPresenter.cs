/*
 * Turns an Attachment passed in as a plain object into an AttachmentPropertyDetails record of
 * display strings: creation time, last-modification time, file name and size in bytes. The
 * constructor records the runtime class name for logging. InitViewDetails overrides ViewPresenter;
 * if anything fails, it logs the error through MainUserControl.LogError and returns null instead
 * of throwing.
 */
using TORTEZA.SysMessagingItems;
using GalneVan.Widgets.BriroNex.TabPages.Model;
using System;


namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// Presenter class for showing the properties of an attachment.
    /// </summary>
    class AttachmentPropertyViewPresenter : ViewPresenter
    {
        // Class name
        private string CLASS_NAME;
        /// <summary>
        /// constructor
        /// </summary>
        public AttachmentPropertyViewPresenter()
        {
            // This is set before the try, so the catch below has a name to log under if reading
            // the type name fails.
            this.CLASS_NAME = "AttachmentPropertyViewPresenter";

            try
            {
                // The literal is replaced with the runtime type name, so a derived presenter logs
                // under its own name.
                CLASS_NAME = Convert.ToString(this.GetType().Name);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "Constructor", ex);
            }
        }

        /// <summary>
        /// Method used for showing the Attachment Properties.
        /// </summary>
        /// <param name="p_objectToView">Attahcment object</param>
        /// <returns>general attachment properties</returns>
        internal override Object InitViewDetails(Object p_objectToView)
        {
            // variable declaration
            AttachmentPropertyDetails l_objAttachmentDetails = null;
            Attachment l_objAttahcment = null;

            try
            {
                // An argument that is not an Attachment throws InvalidCastException here. A null
                // argument casts to null and is rejected by the check below. Both cases end in the
                // catch, so the caller receives null.
                l_objAttahcment = (Attachment)p_objectToView;

                // Validations
                if (l_objAttahcment == null)
                    throw new Exception("Attachment object is null.");

                // Instantiate the variables
                l_objAttachmentDetails = new AttachmentPropertyDetails();

                // The times and the size are converted to strings for display, while FileName is
                // copied as it is.
                l_objAttachmentDetails.CreationTime = Convert.ToString(l_objAttahcment.CreationTime);
                l_objAttachmentDetails.LastModificationTime = Convert.ToString(l_objAttahcment.LastModificationTime);
                l_objAttachmentDetails.Name = l_objAttahcment.FileName;
                l_objAttachmentDetails.SizeInBytes = Convert.ToString(l_objAttahcment.FileSize);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "InitViewDetails", ex);
            }
            finally
            {
                // Nulling the parameter clears only this method's copy, because it is passed by
                // value; the caller's reference is unaffected.
                l_objAttahcment = null;
                p_objectToView = null;
            }
            return l_objAttachmentDetails;
        }
    }
}
