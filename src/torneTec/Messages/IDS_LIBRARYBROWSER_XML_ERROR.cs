#region	Using Directives

using torneTec.Common.MessageHandler;

#endregion

namespace torneTec.Messages
{
    /// @cond __NO_MESSAGE_DOCUMENTATION
    /// <summary>
    /// MessageClass
    /// </summary>
    public class IDS_LIBRARYBROWSER_XML_ERROR : BaseMessage
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="IDS_LIBRARYBROWSER_XML_ERROR"/> class.
        /// </summary>
        public IDS_LIBRARYBROWSER_XML_ERROR(string Error)
            : base(Severity.Error)
        {
            ModuleName = "MotionDeskLibraryBrowser";
            MainModuleNumber = 31;
            SubModuleNumber = 3;
            // Code 3 under main module 31, submodule 3. The other library browser messages hold
            // codes 1, 2, 4 and 5.
            MessageCode = 3;
            DialogFormat = DialogFormat.ShowNotificationIcon | DialogFormat.ShowWindow | DialogFormat.OkButton | DialogFormat.Modal;
            // The caller's error text becomes this message's only parameter.
            AddParameter(Error);
        }
        #endregion
    }
    /// @endcond
}
