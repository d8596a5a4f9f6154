#region	Using Directives

using torneTec.Common.MessageHandler;

#endregion

namespace torneTec.Messages
{
	/// @cond __NO_MESSAGE_DOCUMENTATION
	/// <summary>
	/// MessageClass
	/// </summary>
	public class IDS_COMPONENT_INITIALIZED : BaseMessage
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="IDS_COMPONENT_INITIALIZED"/> class.
		/// </summary>
		public IDS_COMPONENT_INITIALIZED() : base(Severity.Information)
		{
			ModuleName = "MotionDeskLibraryBrowser";
			MainModuleNumber = 31;
			SubModuleNumber = 3;
			// Main module 31, submodule 3 and code 1 identify this message. The other library
			// browser messages share 31/3, so codes must stay distinct.
			MessageCode = 1;
			DialogFormat = DialogFormat.ShowNotificationIcon | DialogFormat.ShowWindow | DialogFormat.OkButton | DialogFormat.Modal;
		    
		}
		#endregion

    }
	/// @endcond
}
