using Foundation;
using AppKit;

namespace MacMBoxExport
{
	[Register("ViewController")]
	partial class ViewController
	{
		[Outlet]
		NSButton ActivateButton { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (ActivateButton != null)
			{
				ActivateButton.Dispose();
				ActivateButton = null;
			}
		}
	}
}
