using Foundation;
using AppKit;

namespace MacMBoxExport
{
	[Register("ActivateLicDlg")]
	partial class ActivateLicDlg
	{
		[Outlet]
		NSTextField EmailText { get; set; }

		[Outlet]
		NSTextField LicText { get; set; }

		[Outlet]
		NSTextField ProdNameLabelText { get; set; }

		[Action("ApplyButtonClick:")]
		partial void ApplyButtonClick(NSObject sender);

		[Action("OKButtonClick:")]
		partial void OKButtonClick(NSObject sender);

		void ReleaseDesignerOutlets()
		{
			if (EmailText != null)
			{
				EmailText.Dispose();
				EmailText = null;
			}

			if (LicText != null)
			{
				LicText.Dispose();
				LicText = null;
			}

			if (ProdNameLabelText != null)
			{
				ProdNameLabelText.Dispose();
				ProdNameLabelText = null;
			}
		}
	}
}
